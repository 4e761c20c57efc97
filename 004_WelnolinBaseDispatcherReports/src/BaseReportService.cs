/*
 * Builds tabular report data from an HTML template and a list of meter readings. CreateReport
 * stores the context, then FillReportRows gets columns from GetSimpleTable, which pairs each tbody
 * cell's content with a header title. For every context row it evaluates each #{...} expression in
 * a cell with NCalc against that row's meter value and additional values, keying the finished text
 * by the cell's template. CreateReportWithAllParameters skips the template and emits one formatted
 * value per configured parameter of a value type, read through cached property getters. The
 * remaining helpers read NSoup attributes and select or remove thead and tfoot group templates.
 */
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.Reports.Model;
using Welnolin.M2M.Tbk.ArchiveProtocols.Tbk.Configuration;
using Welnolin.Programs.Tbk.TbkDispatcher.Entities;
using Welnolin.Common.Enums;

using NSoup.Select;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using NCalc;
using NSoup.Nodes;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using Welnolin.Base.Dispatcher.Entities;

namespace Welnolin.Base.Dispatcher.Reports
{
    public class BaseReportService : IReportService
    {
        /// <summary>
        /// Numeric cells get at most three decimals with trailing zeros dropped, so 12.34567
        /// becomes "12.346" and 2.5 stays "2.5"; with no format provider the current culture's
        /// decimal separator is used.
        /// </summary>
        public static string DataFormat = "{0:0.###}";

        /// <summary>
        /// Set by each CreateReport overload before rows are built; FillReportRows and
        /// GetSimpleTable read its Values and HtmlTemplate, so GetSimpleTable needs a CreateReport
        /// call first.
        /// </summary>
        protected IReportContext ReportContext { get; set; }

        public List<ReportRow> ReportRows { get; set; } // Here are template-to-value mappings

        /// <summary>
        /// Columns come from the context's own HTML template; the rows land in ReportRows, and the
        /// return value is always true.
        /// </summary>
        public object CreateReport(IReportContext reportContext)
        {
            ReportContext = reportContext;
            FillReportRows();
            return true;
        }

        /// <summary>
        /// Same as the first overload, but the caller's columns are used and
        /// ReportContext.HtmlTemplate is not read.
        /// </summary>
        public object CreateReport(IReportContext reportContext, List<SimpleColumn> simpleColumns)
        {
            ReportContext = reportContext;
            FillReportRows(simpleColumns);
            return true;
        }

        /// <summary>
        /// Produces one row per context row, keyed "ReadTimestamp" plus the name of each
        /// configuration entry whose MeterValueType equals valueType. Every MeterValue must be a
        /// TbkValue, or the cast below throws InvalidCastException. Unlike the Create methods, this
        /// sets neither ReportContext nor ReportRows.
        /// </summary>
        public List<ReportRow> GetReportRowsWithAllParameters(ReportContext reportContext, TBK100ConfigurationList confList, MeterValueType valueType)
        {
            var paramInfoList = confList.TbkConfigurationList.Where(c => c.MeterValueType == valueType).ToList();
            var reportRows = new List<ReportRow>();

            foreach (var reportContextRow in reportContext.Values)
            {
                var reportRow = new ReportRow();
                // The timestamp goes in first, so a configured parameter that is also named
                // "ReadTimestamp" is skipped by the ContainsKey check below.
                reportRow.TemplateToValueMap.Add("ReadTimestamp", reportContextRow.MeterValue.ReadTimestamp.ToString("yyyy.MM.dd HH:mm:ss"));
                foreach (var paramInfo in paramInfoList)
                {
                    // Reads the TbkValue property named like the parameter; a null reading becomes
                    // an empty cell rather than "0", otherwise DataFormat applies, e.g. 4.10 gives
                    // "4.1".
                    double? rawValue = GetGetterFunc(paramInfo.Name).Invoke((TbkValue)reportContextRow.MeterValue);
                    var value = rawValue.HasValue ? string.Format(DataFormat, rawValue) : string.Empty;
                    // When two configuration entries share a name, the first one's value is kept.
                    if (!reportRow.TemplateToValueMap.ContainsKey(paramInfo.Name))
                    {
                        reportRow.TemplateToValueMap.Add(paramInfo.Name, value);
                    }
                }

                reportRows.Add(reportRow);
            }

            return reportRows;
        }

        /// <summary>
        /// Same rows as GetReportRowsWithAllParameters, but the context and the rows are also
        /// stored on the instance, as CreateReport does.
        /// </summary>
        public List<ReportRow> CreateReportWithAllParameters(ReportContext reportContext, TBK100ConfigurationList confList, MeterValueType valueType)
        {
            ReportContext = reportContext;
            List<ReportRow> reportRows = GetReportRowsWithAllParameters(reportContext, confList, valueType);
            ReportRows = reportRows;
            return reportRows;
        }

        /// <summary>
        /// Per-instance cache of getters keyed by property name; a name that could not be bound is
        /// stored with a null delegate.
        /// </summary>
        readonly Dictionary<string, Func<TbkValue, double?>> _propertyToFunc = new Dictionary<string, Func<TbkValue, double?>>();

        /// <summary>
        /// Returns a delegate that reads the named double? property of whatever TbkValue it is
        /// given, building it by reflection on the first request for each name.
        /// </summary>
        private Func<TbkValue, double?> GetGetterFunc(string propertyName)
        {
            if (_propertyToFunc.ContainsKey(propertyName))
            {
                return _propertyToFunc[propertyName];
            }

            Func<TbkValue, double?> func = null;

            try
            {
                var funcType = typeof(Func<TbkValue, double?>);
                // An unknown property name yields null here and ends in the catch below.
                MethodInfo mi = typeof(TbkValue).GetProperty(propertyName)?.GetGetMethod();

                if (mi == null)
                {
                    throw new InvalidOperationException();
                }

                // With a null target and an instance getter, CreateDelegate returns an open
                // delegate whose single argument is the TbkValue to read; it throws when it cannot
                // bind, for example when the property is not of type double?.
                func = (Func<TbkValue, double?>)Delegate.CreateDelegate(funcType, null, mi);
            }
            catch (Exception)
            {
            }

            // The null from a failed bind is cached as well, so reflection runs only once per
            // name.
            _propertyToFunc.Add(propertyName, func);
            return func;
        }

        /// <summary>
        /// For each context row and each template column, every #{...} in the column's template is
        /// replaced by its value for that row, and the finished text is stored under the unchanged
        /// template string.
        /// </summary>
        private void FillReportRows()
        {
            var reportRows = new List<ReportRow>();
            // Get simple table (table without any subtables)
            var simpleColumns = GetSimpleTable();

            // Generate table rows
            foreach (var reportContextRow in ReportContext.Values)
            {
                var reportRow = new ReportRow();

                foreach (var simpleColumn in simpleColumns)
                {
                    // For each simple column replace all expressions encoded in place with #{} with their values, based on report context
                    var exprValue = simpleColumn.ValueTemplate;

                    // Each replacement works on the result of the previous one, e.g. "#{A} / #{B}"
                    // with A=3 and B=4 gives "3 / 4"; once any expression comes back empty the
                    // cell becomes "" and later replacements leave it so.
                    foreach (var rawExpr in simpleColumn.RawToClearExpressionMap.Keys)
                    {
                        exprValue = EvaluateExpressionInTemplate(simpleColumn.RawToClearExpressionMap[rawExpr], rawExpr, reportContextRow.MeterValue, reportContextRow.AdditionalValues, exprValue);
                    }

                    // Columns with identical templates share one key, so only the first such
                    // column's value is kept for the row.
                    if (!reportRow.TemplateToValueMap.ContainsKey(simpleColumn.ValueTemplate))
                    {
                        reportRow.TemplateToValueMap.Add(simpleColumn.ValueTemplate, exprValue);
                    }
                }

                reportRows.Add(reportRow);
            }

            ReportRows = reportRows;
        }

        /// <summary>
        /// Same row construction as the parameterless FillReportRows, over columns supplied by the
        /// caller.
        /// </summary>
        private void FillReportRows(List<SimpleColumn> simpleColumns)
        {
            var reportRows = new List<ReportRow>();

            // Generate table rows
            foreach (var reportContextRow in ReportContext.Values)
            {
                var reportRow = new ReportRow();

                foreach (var simpleColumn in simpleColumns)
                {
                    // For each simple column replace all expressions encoded in place with #{} with their values, based on report context
                    var exprValue = simpleColumn.ValueTemplate;

                    foreach (var rawExpr in simpleColumn.RawToClearExpressionMap.Keys)
                    {
                        exprValue = EvaluateExpressionInTemplate(simpleColumn.RawToClearExpressionMap[rawExpr], rawExpr, reportContextRow.MeterValue, reportContextRow.AdditionalValues, exprValue);
                    }

                    if (!reportRow.TemplateToValueMap.ContainsKey(simpleColumn.ValueTemplate))
                    {
                        reportRow.TemplateToValueMap.Add(simpleColumn.ValueTemplate, exprValue);
                    }

                }

                reportRows.Add(reportRow);
            }

            ReportRows = reportRows;
        }

        /// <summary>
        /// Evaluates exp for one row and puts the result in place of rawExp inside template. A
        /// numeric result is reformatted with DataFormat, so "#{A*2} kWh" with A=1.23456 becomes
        /// "2.469 kWh"; a non-numeric result such as "True" goes in as returned. An empty result
        /// blanks the whole template, not just this expression.
        /// </summary>
        public static string EvaluateExpressionInTemplate(string exp, string rawExp, MeterValue meterValue, Dictionary<string, double?> additionalValues, string template)
        {
            var exprValue = GetEvaluatedExpression(exp, meterValue, additionalValues);

            if (exprValue != string.Empty)
            {
                // The result string was made by ToString under the current culture, so parsing
                // with the current culture reads the number back.
                if (double.TryParse(exprValue, out var value))
                {
                    template = template.Replace(rawExp, string.Format(BaseReportService.DataFormat, value));
                }
                else
                {
                    template = template.Replace(rawExp, exprValue);
                }
            }
            else
            {
                template = "";
            }

            return template;
        }

        public static string GetEvaluatedExpression(string exp, MeterValue mv)
        {
            return GetEvaluatedExpression(exp, mv, new Dictionary<string, double?>());
        }


        /// <summary>
        /// The meter value and the additional-values dictionary are handed to the NCalc expression
        /// through AddContext before evaluation. A null expression, the literal text "null", an
        /// exception during evaluation and a null result all come back as an empty string, which
        /// callers treat as no value.
        /// </summary>
        public static string GetEvaluatedExpression(string exp, MeterValue mv, Dictionary<string, double?> additionalValues)
        {
            if (exp == null || exp == "null")
            {
                return string.Empty;
            }
            Expression expression = new Expression(exp);
            expression.AddContext(mv);
            expression.AddContext(additionalValues);
            object result = null;
            try
            {
                result = expression.Evaluate();

            }
            catch (Exception)
            {

            }

            if (result != null)
            {
                return result.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Nullable doubles get two decimals (3.14159 gives "3.14"), DateTimes the "yyyy.MM.dd
        /// HH:mm:ss" form, and anything else its ToString; a boxed plain double also passes the
        /// double? test.
        /// </summary>
        protected static string FormatValue(object obj)
        {
            string value = "";
            if (obj is double?)
            {
                value = ((double?)obj).Value.ToString("F2");
            }
            else if (obj is DateTime)
            {
                value = ((DateTime)obj).ToString("yyyy.MM.dd HH:mm:ss");
            }
            else
            {
                value = obj.ToString();
            }

            return value;
        }

        /// <summary>
        /// Parses the context's HTML template and pairs the i-th tbody cell with the i-th header
        /// title; when the counts differ, the extra columns get a null title or a null template.
        /// Cells from every tbody row are taken in document order, so a body with two rows of three
        /// cells yields six columns.
        /// </summary>
        public List<SimpleColumn> GetSimpleTable()
        {
            var columns = new List<SimpleColumn>();
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(ReportContext.HtmlTemplate);

            var expressions = ExtractExpressions(doc);

            var titles = ExtractTitles(doc);

            int numCols = Math.Max(expressions.Count, titles.Count);
            for (int i = 0;  i < numCols; i++)
            {
                var expr = (i < expressions.Count) ? expressions[i] : null;
                var title = (i < titles.Count) ? titles[i] : null;
                var column = new SimpleColumn(title, expr);
                columns.Add(column);
            }

            return columns;
        }


        /// <summary>
        /// Returns each tbody cell's inner HTML, markup included; a template with no tbody cells
        /// gives an empty list.
        /// </summary>
        private static List<string> ExtractExpressions(HtmlAgilityPack.HtmlDocument doc)
        {
            var tdNodes = doc.DocumentNode.SelectNodes("//tbody//td");

            if (tdNodes == null)
            {
                return new List<string>();
            }

            var expressions = new List<string>();
            foreach (var td in tdNodes)
            {
                expressions.Add(td.InnerHtml);
            }

            return expressions;
        }

        /// <summary>
        /// Flattens a multi-row thead into one title per column through a grid of grid-row to
        /// column to text. Example: a first tr with th rowspan=2 "Time" and th colspan=2 "Heat",
        /// then a tr with "Q1" and "Q2", fills grid row 0 as Time, Heat, Heat and grid row 1 as "",
        /// Q1, Q2, giving titles "Time", "Heat" newline "Q1" and "Heat" newline "Q2".
        /// </summary>
        private List<string> ExtractTitles(HtmlAgilityPack.HtmlDocument doc)
        {
            var tds = doc.DocumentNode.SelectNodes("//tbody//td");

            SortedDictionary<int, SortedDictionary<int, string>> rawTable = new SortedDictionary<int, SortedDictionary<int, string>>();

            var trs = doc.DocumentNode.SelectNodes("//thead//tr");

            if (trs == null)
            {
                return new List<string>();
            }
            var columnCount = 0;
            var row = 0;

            foreach (var tr in trs)
            {
                var ths = tr.SelectNodes(".//th");
                int maxRowSpanCur = 0;
                columnCount = 0;

                if (!rawTable.ContainsKey(row))
                {
                    rawTable.Add(row, new SortedDictionary<int, string>());
                }

                if (ths == null)
                {
                    continue;
                }

                foreach (var th in ths)
                {
                    string text = th.InnerHtml;
                    int rowSpan = 1;
                    int colSpan = 1;

                    if (th.Attributes.Contains("rowspan"))
                    {
                        // rowspan and colspan must hold integers; int.Parse throws FormatException
                        // otherwise.
                        rowSpan = int.Parse(th.Attributes["rowspan"].Value);
                    }

                    if (th.Attributes.Contains("colspan"))
                    {
                        colSpan = int.Parse(th.Attributes["colspan"].Value);
                    }

                    // Keeps the smallest rowspan seen in this tr, which decides how far row
                    // advances at the end of the tr.
                    if (maxRowSpanCur == 0 || rowSpan < maxRowSpanCur)
                    {
                        maxRowSpanCur = rowSpan;
                    }

                    // Each th starts at the first free column of the current grid row, so columns
                    // already taken by a rowspan from a tr above are skipped; in the example "Q1"
                    // lands in column 1.
                    int nextColIndex = GetCurrenColumnIndex(rawTable[row]);

                    // The th text goes into its top grid row across every spanned column, and ""
                    // into the lower grid rows its rowspan covers, so later trs see those columns
                    // as taken.
                    for (int i = 0; i < rowSpan; i++)
                    {
                        int jrow = row + i;
                        if (!rawTable.ContainsKey(jrow))
                        {
                            rawTable.Add(jrow, new SortedDictionary<int, string>());
                        }

                        for (int j = 0; j < colSpan; j++)
                        {
                            int jcol = nextColIndex + j;
                            // A grid cell that is already claimed is never overwritten.
                            if (!rawTable[jrow].ContainsKey(jcol))
                            {
                                if (i == 0)
                                {
                                    rawTable[jrow].Add(jcol, text);
                                }
                                else
                                {
                                    rawTable[jrow].Add(jcol, "");
                                }
                            }
                        }
                    }

                    columnCount += colSpan;
                }

                // In the example the first tr has rowspans 2 and 1, so row moves by 1 and the
                // second tr fills grid row 1.
                row = row + maxRowSpanCur;
            }

            var titles = new List<string>(rawTable.Keys.Count);

            // Grid rows and columns are read by position from 0 to Count-1, so their keys are
            // expected to run without gaps.
            for (int i = 0; i < rawTable.Keys.Count; i++)
            {
                var inRow = rawTable[i];
                for (int j = 0; j < inRow.Keys.Count; j++)
                {
                    if (j >= titles.Count)
                    {
                        titles.Add("");
                    }

                    // Stacks the texts of one column from top to bottom, adding a line break only
                    // between two non-blank parts, so "Time" above "" stays "Time".
                    titles[j] += (((!string.IsNullOrWhiteSpace(titles[j]) && !string.IsNullOrWhiteSpace(rawTable[i][j])) ? Environment.NewLine : "")  + rawTable[i][j]);
                }
            }

            return titles;
        }

        /// <summary>
        /// Returns the lowest column index missing from the row's sorted keys, e.g. 2 for keys 0,
        /// 1, 3 and 3 for keys 0, 1, 2.
        /// </summary>
        int GetCurrenColumnIndex(SortedDictionary<int,string> row)
        {
            if (row.Keys.Count == 0)
            {
                return 0;
            }

            var prev = -1;
            foreach (var k in row.Keys)
            {
                // Starting from -1 lets a free column 0 count as a gap.
                if (prev < k - 1)
                {
                    return prev + 1;
                }

                prev = k;
            }

            return prev + 1;
        }

        /// <summary>
        /// Builds NCalc expressions for an NSoup cell, keyed by their source strings: one from the
        /// formula attribute or, failing that, the cell text, and one from the style attribute when
        /// it is non-empty. Each holds only the first #{...} of its source, or "" if there is none.
        /// </summary>
        protected Dictionary<string, Expression> GetExpressionFromElement(NSoup.Nodes.Element td)
        {
            var tdExpressions = new Dictionary<string, Expression>();

            var exprStr = GetFormulaAttr(td);
            Expression expr = new Expression(ExtractExpression(exprStr));
            tdExpressions.Add(exprStr, expr);

            var exprVisStr = td.Attr("style");
            if (exprVisStr != null && exprVisStr.Length > 0)
            {
                expr = new Expression(ExtractExpression(exprVisStr));
                tdExpressions.Add(exprVisStr, expr);
            }

            return tdExpressions;
        }

        /// <summary>
        /// Returns the inside of the first #{...} match, e.g. "A+B" for "#{A+B} kWh", and "" for
        /// null or a string with no match.
        /// </summary>
        protected string ExtractExpression(string valueTemplate)
        {
            if (valueTemplate != null)
            {
                string pattern = @"#{([^#]*)}";
                MatchCollection mc = Regex.Matches(valueTemplate, pattern, RegexOptions.IgnoreCase);
                foreach (Match m in mc)
                {
                    string match = m.Groups[0].Value;
                    string expr = m.Groups[1].Value;
                    return expr;
                }
            }
            return "";
        }

        /// <summary>
        /// Falls back to the element's text when the formula attribute is missing or empty, and to
        /// "" as a last resort.
        /// </summary>
        protected string GetFormulaAttr(NSoup.Nodes.Element td)
        {
            string attr = td.Attr("formula");
            if (attr == null || attr.Length == 0)
            {
                attr = td.Text();
            }

            if (attr == null)
                attr = "";
            return attr;
        }

        /// <summary>
        /// Same fallback chain as GetFormulaAttr, for any attribute name.
        /// </summary>
        protected string GetAttr(NSoup.Nodes.Element td, string name)
        {
            string attr = td.Attr(name);
            if (attr == null || attr.Length == 0)
            {
                attr = td.Text();
            }

            if (attr == null)
                attr = "";
            return attr;
        }

        /// <summary>
        /// Unlike GetAttr, a missing or empty attribute gives null, with no fallback to the text.
        /// </summary>
        public static string GetAttrOrNull(NSoup.Nodes.Element td, string name)
        {
            string attr = ((NSoup.Nodes.Node)td).Attr(name);
            if (attr == null || attr.Length == 0)
            {
                return null;
            }

            return attr;
        }

        /// <summary>
        /// Only the exact lowercase value "false" hides an element; a missing attribute or "False"
        /// counts as visible.
        /// </summary>
        protected static bool isVisible(NSoup.Nodes.Element element)
        {
            string strvisible = GetAttrOrNull(element, "visible");
            bool isvisible = !("false".Equals(strvisible));
            return isvisible;
        }

        /// <summary>
        /// Returns the first thead, or tfoot when isHeader is false, that has no group attribute. A
        /// hidden one is removed from doc and null is returned, so this lookup changes the tree.
        /// </summary>
        protected static NSoup.Nodes.Element getAllGroupRowTemplate(NSoup.Nodes.Element doc, bool isHeader)
        {
            string selectorStr = String.Format("{0}:not([group])", isHeader ? "thead" : "tfoot");
            NSoup.Nodes.Element result = null;
            NSoup.Select.Elements all = doc.Select(selectorStr);
            if (!all.IsEmpty)
            {
                result = all[0];
                if (!isVisible(result))
                {
                    ((NSoup.Nodes.Node)result).Remove();
                    result = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Same lookup for a thead or tfoot whose group attribute equals groupName, e.g.
        /// thead[group=day].
        /// </summary>
        protected static NSoup.Nodes.Element getGroupRowTemplate(NSoup.Nodes.Element doc, string groupName, bool isHeader)
        {
            string selectorStr = String.Format("{0}[group={1}]", isHeader ? "thead" : "tfoot", groupName);
            NSoup.Nodes.Element result = null;
            NSoup.Select.Elements all = doc.Select(selectorStr);
            if (!all.IsEmpty)
            {
                result = all[0];
                if (!isVisible(result))
                {
                    ((NSoup.Nodes.Node)result).Remove();
                    result = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Removes every matching group template, not just the first.
        /// </summary>
        protected void cleanGroupRowTemplate(NSoup.Nodes.Element doc, string groupName, bool isHeader)
        {
            string selectorStr = String.Format("{0}[group={1}]", isHeader ? "thead" : "tfoot", groupName);
            doc.Select(selectorStr).Remove();
        }

        /// <summary>
        /// Removes every thead or tfoot that has no group attribute.
        /// </summary>
        protected void cleanAllGroupRowTemplate(NSoup.Nodes.Element doc, bool isHeader)
        {
            string selectorStr = String.Format("{0}:not([group])", isHeader ? "thead" : "tfoot");
            doc.Select(selectorStr).Remove();
        }
    }
}
