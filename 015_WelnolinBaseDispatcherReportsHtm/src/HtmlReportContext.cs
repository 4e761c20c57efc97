/*
 * Holds the inputs HtmlReportService reads for one report: the HTML template text, the rows in
 * output order with group rows and body rows interleaved, and a placeholder dictionary. The
 * constructor stores the three references as given, without copying or null checks.
 */
using System;
using System.Collections.Generic;
using Welnolin.Base.Dispatcher.Entities;

namespace Welnolin.Base.Dispatcher.Reports.Html
{
    public class HtmlReportContext : IReportContext
    {
        private Dictionary<string, object> dictionary;
        private List<ReportContextRow> list;
        private string v;

        public HtmlReportContext(String htmlTemplate,
            List<ReportContextRow> values,
            Dictionary<string, object> placeholders)
        {
            this.HtmlTemplate = htmlTemplate;
            this.Values = values;
            this.Placeholders = placeholders;
        }

        public String HtmlTemplate { get; set; }
        public List<ReportContextRow> Values { get; set; }
        public Dictionary<string, object> Placeholders { get; set; }
    }
}
