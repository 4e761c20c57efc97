namespace Welnolin.Base.Dispatcher.Reports.Excel.Model
{
    /// <summary>
    /// A sheet position, or for a span the count of extra rows and columns it covers.
    /// </summary>
    public class Point
    {
        public Point(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; }
        public int Column { get; }
    }
}
