namespace Welnolin.Base.Tool.ProjectTree.Models
{
    /// <summary>
    /// One element of an array parameter as a row: its text and the text last read from the
    /// device.
    /// </summary>
    public class IndexParamModel
    {
        public string Address { get; set; }

        public string Name { get; set; }

        public int Index { get; set; }

        public string ViewValue { get; set; }

        public string ReadedViewValue { get; set; }

        public bool CanWrite { get; set; }
    }
}
