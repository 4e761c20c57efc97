namespace Welnolin.Programs.Tbk.TbkService.TbkProject.DTO
{
    /// <summary>
    /// One element of an array parameter, edited on its own.
    /// </summary>
    public class IndexValueParam : ValueParam
    {
        public int Index { get; set; }
    }
}
