/*
 * One output row of a report, holding the formatted text of each of its cells.
 */
using System.Collections.Generic;

namespace Welnolin.Base.Dispatcher.Reports.Model
{
    public class ReportRow
    {
         public Dictionary<string, string> TemplateToValueMap { get; set; } = new Dictionary<string, string>(); // templateExpression - value
    }
}
