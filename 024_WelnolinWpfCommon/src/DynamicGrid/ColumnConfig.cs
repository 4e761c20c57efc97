using System.Collections.Generic;

namespace Welnolin.WpfCommon.DynamicGrid
{
    /// <summary>
    /// Columns of a grid whose columns are known only at run time.
    /// </summary>
    public class ColumnConfig
    {
        public List<Column> Columns { get; set; }
    }

    /// <summary>
    /// One column: its header, the binding path of its cells and its width.
    /// </summary>
    public class Column
    {
        public string Header { get; set; }

        public string DataField { get; set; }

        public int Width { get; set; }
    }
}
