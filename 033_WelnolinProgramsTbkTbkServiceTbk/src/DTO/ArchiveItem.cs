using System.Collections.Generic;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;

namespace Welnolin.Programs.Tbk.TbkService.TbkProject.DTO
{
    /// <summary>
    /// One archive record (by date) or event (by index) with the values of its parameters by
    /// address.
    /// </summary>
    public class ArchiveItem : IArchiveItem
    {
        public string Index { get; set; }
        public string Date { get; set; }
        public string ModuleName { get; set; }

        public Dictionary<string, ArchiveItemValue> ParamAddressToValueMap { get; set; } = new Dictionary<string, ArchiveItemValue>();

        public IArchiveItemValue GetArchiveItemValue(string archiveItemAddress)
        {
            ParamAddressToValueMap.TryGetValue(archiveItemAddress, out ArchiveItemValue value);
            return value;
        }
    }
}
