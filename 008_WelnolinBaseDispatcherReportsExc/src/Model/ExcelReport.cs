using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Welnolin.Base.Dispatcher.Reports.Excel.Model
{
    /// <summary>
    /// The workbook a report is written into, opened from the blank.
    /// </summary>
    public class ExcelReport
    {
        public ExcelReport(HSSFWorkbook document)
        {
            Document = document;
        }

        public IWorkbook Document { get; }
    }
}
