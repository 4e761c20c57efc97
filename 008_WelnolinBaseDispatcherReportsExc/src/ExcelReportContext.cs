/*
 * Adds the bytes of a blank Excel file and output settings to a report context; the template, rows
 * and placeholders are passed to the base constructor.
 */
using System.Collections.Generic;

namespace Welnolin.Base.Dispatcher.Reports.Excel
{
    public class ExcelReportContext : ReportContext
    {
        public ExcelReportContext(byte[] excelBlankData, string htmlTemplate, List<ReportContextRow> values, Dictionary<string, object> placeholders) : base(htmlTemplate, values, placeholders)
        {
            ExcelBlankData = excelBlankData;
        }
        public  byte[] ExcelBlankData { get; set; } 
        /// <summary>
        /// The constructor does not set this or Landscape, so they stay null and false until
        /// assigned.
        /// </summary>
        public string FileName { get; set; }
        public bool Landscape { get; set; }
    }
}
