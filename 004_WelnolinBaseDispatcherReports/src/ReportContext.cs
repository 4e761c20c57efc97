/*
 * Holds the input for report building: ReportContext bundles the HTML template, the data rows and
 * a placeholder dictionary, and ReportContextGroupRow is a row standing for a group header or
 * footer around a list of child rows, with no meter value of its own.
 */
using System.Collections.Generic;
using Welnolin.Base.Dispatcher.Entities;

namespace Welnolin.Base.Dispatcher.Reports
{
    public class ReportContextGroupRow : ReportContextRow
    {
        /// <summary>
        /// "meter" is only the initial value; the constructor always overwrites it with groupBy.
        /// </summary>
        public string GroupBy { get; } = "meter";
        public List<ReportContextRow> Rows { get; set; } = new List<ReportContextRow>();

        /// <summary>
        /// Header and Footer are always opposite. rows must not be null; LastRow is its final
        /// element and stays null for an empty group, while PrevRow keeps whatever row the caller
        /// passes in.
        /// </summary>
        public ReportContextGroupRow(List<ReportContextRow> rows, bool isHead, string groupBy, ReportContextRow prevRow)
            : base((MeterValue)null)
        {
            Rows = rows;
            Header = isHead;
            Footer = !isHead;
            GroupBy = groupBy;
            PrevRow = prevRow;
            if (rows.Count > 0)
            {
                LastRow = rows[rows.Count - 1];
            }
        }

        public bool Header { get; }
        public bool Footer { get; }

        public ReportContextRow PrevRow { get; set; }
        public ReportContextRow LastRow { get; set; }

        private Meter Meter { get; set; }
        private Address Address { get; set; }
    }


    public class ReportContext : IReportContext
    {
        public ReportContext(string htmlTemplate, List<ReportContextRow> values, Dictionary<string, object> placeholders)
        {
            this.HtmlTemplate = htmlTemplate;
            this.Values = values;
            this.Placeholders = placeholders;
        }

        public string HtmlTemplate { get; set; }
        public List<ReportContextRow> Values { get; set; }
        public Dictionary<string, object> Placeholders { get; set; }
    }
}
