using System.Collections.Generic;
using Welnolin.Common.Enums;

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
    /// One column: its header, the binding path of its cells, its width and the value type it
    /// belongs to.
    /// </summary>
    public class Column
    {
        public string Header { get; set; }

        public string DataField { get; set; }

        public int Width { get; set; }

        public EnumIntEntry ValueType { get; set; }
    }
}
