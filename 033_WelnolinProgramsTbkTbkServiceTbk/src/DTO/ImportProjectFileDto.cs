namespace Welnolin.Programs.Tbk.TbkService.TbkProject.DTO
{
    /// <summary>
    /// A project file read for import, with the name of the file it came from.
    /// </summary>
    public class ImportProjectFileDto : ProjectFileDTO
    {
        public ImportProjectFileDto(ProjectFileDTO projectFile, string fileName)
        {
            ModuleName = projectFile.ModuleName;
            SerialNumber = projectFile.SerialNumber;
            Series = projectFile.Series;
            NetworkAddress = projectFile.NetworkAddress;
            ComSpeed = projectFile.ComSpeed;
            ParamAddressToSelectedMap = projectFile.ParamAddressToSelectedMap;
            ParamAddressToValueMap = projectFile.ParamAddressToValueMap;
            TypeToDateToArchiveItemsMap = projectFile.TypeToDateToArchiveItemsMap;
            ParamAccessFilter = projectFile.ParamAccessFilter;
            FileName = fileName;
        }

        public string FileName { get; set; }
    }
}
