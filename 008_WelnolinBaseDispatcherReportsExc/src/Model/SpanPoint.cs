namespace Welnolin.Base.Dispatcher.Reports.Excel.Model
{
    /// <summary>
    /// A merged range of cells, both ends included.
    /// </summary>
    public class SpanPoint
    {
        public SpanPoint(int rowFrom, int columnFrom, int rowTo, int columnTo)
        {
            RowFrom = rowFrom;
            ColumnFrom = columnFrom;
            RowTo = rowTo;
            ColumnTo = columnTo;
        }

        public int RowFrom { get; }
        public int ColumnFrom { get; }
        public int RowTo { get; }
        public int ColumnTo { get; }
    }
}
