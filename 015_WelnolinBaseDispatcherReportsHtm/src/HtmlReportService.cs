/*
 * Turns an HTML report template into a filled report. For every table not marked skip="true",
 * createReport parses the template with NSoup, lifts out the single body row and the group header
 * and footer templates, and then walks the context rows in order. Group rows get a group template
 * filled with aggregates over that group, and other rows get a copy of the body row filled from
 * that row's meter value. createProgramMap instead fills the first tbody from the first row's
 * meter settings. Both paths set the context field first, and compiled row expressions are cached
 * in a field kept across calls.
 */
using System;
using System.Collections.Generic;
using Welnolin.Common;
using Welnolin.Common.Enums;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.Reports.Calculate;
using NCalc;
using NSoup;
using NSoup.Nodes;
using NSoup.Select;
using System.Text.RegularExpressions;

namespace Welnolin.Base.Dispatcher.Reports.Html
{
    public class HtmlReportService : BaseReportService
    {
        /// <summary>
        /// createReport and createProgramMap set this before any table is filled. fillDataRows only
        /// checks whether it is null.
        /// </summary>
        private HtmlReportContext context;
        
        /// <summary>
        /// Compiled expressions keyed by extracted formula text. They are shared by all rows and
        /// kept for the service's lifetime, so each distinct cell formula is parsed once. Both
        /// convertToElement overloads use this map.
        /// </summary>
        private readonly Dictionary<string, Expression> _formulaToExpressionMap = new Dictionary<string, Expression>();

        /// <summary>
        /// Raised once for each context row that fillTable handles, group rows included.
        /// </summary>
        public event EventHandler ProgressBarUpdateHandler;

        public object createReport(HtmlReportContext reportContext)
        {
            this.context = reportContext;
            var table = prepareHtmlTable(reportContext);
            var doc = NSoupClient.Parse(table);
            fillBody(doc, reportContext.Values);
            return doc.OuterHtml();
        }

        public object createProgramMap(HtmlReportContext reportContext)
        {
            this.context = reportContext;
            var table = prepareHtmlTable(reportContext);
            var doc = NSoupClient.Parse(table);
            // fillMapTable receives the whole document, so its "tbody" selector finds the first
            // tbody anywhere in it.
            fillMapTable(doc, reportContext.Values);
            return doc.OuterHtml();
        }

        private string prepareHtmlTable(HtmlReportContext reportContext)
        {
            return fillPlaceholders(reportContext.HtmlTemplate, reportContext.Placeholders);
        }

        private string fillPlaceholders(String htmlTable, Dictionary<string, object> placeholders)
        {
            return htmlTable;
        }

        private void fillBody(Document doc, List<ReportContextRow> values)
        {
            // Tables with skip="true" are left as authored. Every other table is filled from the
            // same full row list.
            var elements = doc.Select("table:not([skip=true])");
            foreach (var element in elements)
            {
                fillTable(element, values);
            }
        }

        protected virtual void OnUpdateProgressBar(EventArgs e)
        {
            ProgressBarUpdateHandler?.Invoke(this, e);
        }

        private void fillTable(Element table, List<ReportContextRow> values)
        {
            int rowIndex = 0;
            //Считывание НЕГРУППОВЫХ строк
            var tbodyElements = table.Select("tbody");
            // Only the first tbody of the table is filled. A table without a tbody makes this
            // index throw.
            var tbodyElement = tbodyElements[0];
            var tbodyVisible = isVisible(tbodyElement);
            var allRowsSelector = tbodyElement.Select("tr");
            // The body must hold exactly one tr, which becomes the row template. Zero rows or more
            // than one row throw.
            if (allRowsSelector.Count == 0 || allRowsSelector.Count > 1)
            {
                throw new Exception("В шаблоне не может быть больше одной строки в теле!");
            }
            var rowTemplate = allRowsSelector[0];
            // The template row is taken out of the document, so only the generated copies end up
            // in tbody.
            allRowsSelector.Remove();

            //Считывание ВСЕХ заголовков групп
            var headerAllRowTemplate = getAllGroupRowTemplate(table,true);
            
            //Считывание заголовка ПО СЧЕТЧИКАМ
            var headerMeterRowTemplate = getGroupRowTemplate(table, "meter", true);
            // Each group template is read, and its element cleaned, before all thead[group]
            // sections are removed below. Doing it in that order keeps the templates from being
            // removed before they are captured.
            cleanGroupRowTemplate(table, "meter", true);

            //Считывание заголовка ПО МЕСЯЦАМ            
            var headerMonthRowTemplate = getGroupRowTemplate(table, "month", true);
            cleanGroupRowTemplate(table, "month", true);

            //Считывание заголовка ПО ДНЯМ
            var headerDayRowTemplate = getGroupRowTemplate(table, "day", true);
            cleanGroupRowTemplate(table, "day", true);

            //Считывание заголовка ПО ЧАСАМ
            var headerHourRowTemplate = getGroupRowTemplate(table, "hour", true);
            cleanGroupRowTemplate(table, "hour", true);

            //Удаление заголовков групп из шаблона
            String headerRowsExpression = "thead[group]";
            var theadElements = table.Select(headerRowsExpression);
            theadElements.Remove();


            //Считывание ВСЕХ конечных групп
            var footerAllRowTemplate = getAllGroupRowTemplate(table,false);
            
            //Считывание конечной группы ПО СЧЕТЧИКУ
            var footerMeterRowTemplate = getGroupRowTemplate(table, "meter", false);
            // Footer templates follow the same read-then-clean order, before the tfoot sections
            // with a group attribute are removed.
            cleanGroupRowTemplate(table, "meter", false);
            
            //Считывание конечной группы ПО МЕСЯЦУ
            var footerMonthRowTemplate = getGroupRowTemplate(table, "month", false);
            cleanGroupRowTemplate(table, "month", false);

            //Считывание конечной группы ПО ДНЯМ
            var footerDayRowTemplate = getGroupRowTemplate(table, "day", false);
            cleanGroupRowTemplate(table, "day", false);

            //Считывание конечной группы ПО ЧАСАМ
            var footerHourRowTemplate = getGroupRowTemplate(table, "hour", false);
            cleanGroupRowTemplate(table, "hour", false);
            
            //Удаление конечных групп из шаблона
            String footerRowsExpression = "tfoot[group]";
            var tfootElements = table.Select(footerRowsExpression);
            tfootElements.Remove();

            // Body rows are output only if both the row template and the tbody are visible.
            // Otherwise they are skipped, but they are still counted in rowIndex and reported to
            // the progress event.
            bool isBodyRepeat = isVisible(rowTemplate) && isVisible(tbodyElement);

            // Output follows the order of values exactly. Nothing is sorted or grouped here, so
            // group rows must already sit where their header or footer should appear.
            foreach (var row in values)
            {
                if (row is ReportContextGroupRow)
                {
                    ReportContextGroupRow contextGroupRow = (ReportContextGroupRow) row;
                    Element template = null;

                    //ПО СЧЕТЧИКАМ
                    if (contextGroupRow.GroupBy == "meter" && contextGroupRow.Header && headerMeterRowTemplate != null)
                    {
                        // Templates are cloned so the same group template can be filled again for
                        // the next group. The checks run meter, day, hour, month and then all, and
                        // the first match wins. A row flagged as both Header and Footer therefore
                        // gets the header template, and a group row with no matching template adds
                        // nothing.
                        template = (Element) headerMeterRowTemplate.Clone();
                    }
                    else if (contextGroupRow.GroupBy == "meter" && contextGroupRow.Footer && footerMeterRowTemplate != null)
                    {
                        template = (Element) footerMeterRowTemplate.Clone();
                    }
                    //ПО ДНЯМ
                    else if (contextGroupRow.GroupBy == "day" && contextGroupRow.Header && headerDayRowTemplate != null)
                    {
                        template = (Element) headerDayRowTemplate.Clone();
                    }
                    else if (contextGroupRow.GroupBy == "day" && contextGroupRow.Footer && footerDayRowTemplate != null)
                    {
                        template = (Element) footerDayRowTemplate.Clone();
                    }
                    //ПО ЧАСАМ
                    else if (contextGroupRow.GroupBy == "hour" && contextGroupRow.Header && headerHourRowTemplate != null)
                    {
                        template = (Element) headerHourRowTemplate.Clone();
                    }
                    else if (contextGroupRow.GroupBy == "hour" && contextGroupRow.Footer && footerHourRowTemplate != null)
                    {
                        template = (Element) footerHourRowTemplate.Clone();
                    }
                    //ПО МЕСЯЦАМ
                    else if (contextGroupRow.GroupBy == "month" && contextGroupRow.Header && headerMonthRowTemplate != null)
                    {
                        template = (Element) headerMonthRowTemplate.Clone();
                    }
                    else if (contextGroupRow.GroupBy == "month" && contextGroupRow.Footer && footerMonthRowTemplate != null)
                    {
                        template = (Element) footerMonthRowTemplate.Clone();
                    }
                    //ПО ВСЕМ
                    else if (contextGroupRow.GroupBy == "all" && contextGroupRow.Header && headerAllRowTemplate != null)
                    {
                        // The "all" templates are not cloned. They are filled in place, and by the
                        // check below their children are not appended to tbody.
                        template = (Element) headerAllRowTemplate;
                    }
                    else if (contextGroupRow.GroupBy == "all" && contextGroupRow.Footer && footerAllRowTemplate != null)
                    {
                        template = (Element) footerAllRowTemplate;
                    }

                    if (template != null)
                    {
                        fillDataRows(template, contextGroupRow);
                        if (contextGroupRow.GroupBy != "all")
                        {
                            // The filled template's children are appended, so the wrapper element
                            // itself never enters tbody.
                            foreach (var child in template.Children)
                            {
                                tbodyElement.AppendChild(child);
                            }
                        }
                    }
                }
                else
                {
                    // Вывод одной строки
                    if (isBodyRepeat)
                    {
                        // rowIndex also counts group rows, so the even class follows position in
                        // values. For [header, body, body] the bodies get indexes 1 and 2, and
                        // only the second one is marked even.
                        var element = convertToElement(row, (Element) rowTemplate.Clone(), rowIndex);
                        tbodyElement.AppendChild(element);
                    }
                }

                rowIndex++;
                OnUpdateProgressBar(new EventArgs());
            }
        }

        private void fillMapTable(Element table, List<ReportContextRow> values)
        {
            // Every tr is filled from the meter settings of the first context row. An empty values
            // list makes values[0] throw.
            var elementMeterSettingsValues = table.Select("tbody")[0];
            var tbodyVisible = isVisible(elementMeterSettingsValues);
            var allRowsSelector = elementMeterSettingsValues.Select("tr");
            foreach (var row in allRowsSelector)
            {
                convertToElement(values[0], row);
            }
        }

        private void fillDataRows(Element element, ReportContextGroupRow contextGroupRow)
        {
            TotalCalcContext totalCalcContext;
            // createReport sets the context before filling, so on that path the aggregate context
            // also receives the group's previous and last rows.
            if (context != null)
            {
                totalCalcContext =
                    new TotalCalcContext(contextGroupRow.Rows, contextGroupRow.PrevRow, contextGroupRow.LastRow);
            }
            else
            {
                totalCalcContext = new TotalCalcContext(contextGroupRow.Rows);
            }

            var allRows = element.Select("tr");

            // Special $ parameters are resolved against this group's rows only, so startDate and
            // endDate cover just the group.
            HtmlParameterFactory parameterFactory = new HtmlParameterFactory(contextGroupRow.Rows);

            // Both td and th cells of every tr in the group template are filled.
            foreach (var row in allRows)
            {
                var tds = row.Select("td");

                fillCells(tds, parameterFactory, totalCalcContext, contextGroupRow);

                tds = row.Select("th");
                
                fillCells(tds, parameterFactory, totalCalcContext, contextGroupRow);
            }
        }

        private bool isSpecialParameter(string formula)
        {
            return formula.StartsWith("$");
        }
        
        private void fillCells(NSoup.Select.Elements tds, HtmlParameterFactory parameterFactory, TotalCalcContext totalCalcContext,
            ReportContextGroupRow contextGroupRow)
        {
            foreach (var td in tds)
            {
                string formula = GetFormulaAttr(td);
                string format = td.Attr("format");

                // Formulas starting with "$" go to the parameter factory and default to a date
                // format. All other formulas are evaluated as aggregate expressions.
                Object value = formula;
                if (!isSpecialParameter(formula))
                {
                    value = EvaluateValue(totalCalcContext, formula);
                }
                else
                {
                    value = parameterFactory.getValueFromFormula(formula);
                    if (String.IsNullOrEmpty(format))
                    {
                        format = "dd MMMM yyyy";
                    }
                }


                td.Text(Util.Format(format, value));
                string styleExpression = td.Attr("style");
                if (styleExpression != null && styleExpression != "")
                {
                    // The style attribute is itself an aggregate expression, and its result
                    // replaces the attribute. EvaluateValue returns the original text, an empty
                    // string or a non-null result, so the value here is never null.
                    Object valueStyle = EvaluateValue(totalCalcContext, styleExpression);
                    td.Attr("style", valueStyle.ToString());
                }
            }
        }

        private object EvaluateValue(TotalCalcContext totalCalcContext, String formula)
        {
            // Evaluation runs in two passes. First, each aggregate call is evaluated on its own
            // and its value is substituted into the text. Then the remaining arithmetic is
            // evaluated. For "max(v)+1" with a max of 7, the text becomes "7+1" and evaluates to
            // 8. Text from which no expression can be extracted is returned unchanged, so plain
            // cell text stays as written.
            Object result = formula;
            var extractExpression = ExtractExpression(formula);
            if (string.IsNullOrEmpty(extractExpression))
            {
                return result;
            }

            var operandsDict = GetOperandsDict(extractExpression, totalCalcContext);
            var q = FillExpression(extractExpression, operandsDict);
            if (q == string.Empty)
                return string.Empty;
            result = EvaluateSimpleExpression(totalCalcContext, q);

            return result;
        }

        /// <summary>
        /// Substitutes each aggregate call with its value, using 0 for null operands. The result is
        /// empty only if all operands are null. Commas in the values become dots so decimal values
        /// parse in NCalc; the commas between function arguments stay.
        /// </summary>
        private string FillExpression(string extractExpression, Dictionary<string, object> operandToValue)
        {
            bool valueIsEmpty = true;
            var result = extractExpression;
            // An empty dictionary leaves valueIsEmpty true, so an expression with no aggregate
            // calls comes back as an empty string.
            foreach (var operand in operandToValue)
            {
                if (operandToValue[operand.Key] != null)
                    valueIsEmpty = false;

                // For example, "sum(a)-prev(a)" with prev null and sum 12,5 becomes "12.5-0".
                var valueAsString = operandToValue[operand.Key] ?? "0";
                
                result = result.Replace(operand.Key, valueAsString.ToString().Replace(',', '.'));
            }

            if (!valueIsEmpty)
            {
                return result;
            }

            return string.Empty;
        }

        private static object EvaluateSimpleExpression(TotalCalcContext totalCalcContext, string extractExpression)
        {
            Object value = "";
            // The handler passes the unevaluated first argument to the matching TotalCalcContext
            // aggregate. Function names other than the six listed leave the result unset.
            Expression e = new Expression(extractExpression);
            e.EvaluateFunction += delegate(string name, FunctionArgs arg)
            {
                Expression exp = arg.Parameters[0];
                switch (name)
                {
                    case "sum":
                        arg.Result = totalCalcContext.sum(exp);
                        break;
                    case "avg":
                        arg.Result = totalCalcContext.avg(exp);
                        break;
                    case "min":
                        arg.Result = totalCalcContext.min(exp);
                        break;
                    case "max":
                        arg.Result = totalCalcContext.max(exp);
                        break;
                    case "last":
                        arg.Result = totalCalcContext.last(exp);
                        break;
                    case "prev":
                        arg.Result = totalCalcContext.prev(exp);
                        break;
                }
            };

            // An exception, a null result or an empty result all leave the value as the empty
            // string.
            try
            {
                var evaluate = e.Evaluate();
                if (evaluate != null && evaluate != "")
                    value = evaluate;
            }
            catch (Exception exception)
            {
            }

            return value;
        }

        private static Dictionary<string, object> GetOperandsDict(string expression, TotalCalcContext totalCalcContext)
        {
            // Matches only the six aggregate names with a single word argument, as in "sum(a)". A
            // call with a nested expression or spaces inside the parentheses is not matched, so it
            // is not pre-evaluated.
            String regexOperand = @"((?:sum|avg|max|min|last|prev)\(\w+\))";
            Dictionary<string, object> operands = new Dictionary<string, object>();
            foreach (Match match in Regex.Matches(expression, regexOperand))
            {
                // A call that appears more than once is evaluated only once. For example,
                // "sum(a)-prev(a)+sum(a)" gives two keys.
                if (!operands.ContainsKey(match.Value))
                {
                    object operandValue = EvaluateSimpleExpression(totalCalcContext, match.Value);
                    operands.Add(match.Value, operandValue);
                }
            }

            return operands;
        }

        private Element convertToElement(ReportContextRow row, Element template, int rowIndex)
        {
            MeterValue meterValueData = row.MeterValue;

            if (rowIndex % 2 == 0)
            {
                template.AddClass("even");
            }

            foreach (var td in template.Select("td"))
            {
                // The style expressions are read from the cell up front and are looked up by their
                // attribute text further down.
                var dictionary = GetExpressionFromElement(td);

                string formula = GetFormulaAttr(td);
                Object value = null;

                try
                {
                    var extractExpression = ExtractExpression(formula);
                    // Each distinct formula is compiled once and reused. This row's meter value
                    // and additional values are bound to it with AddContext before each
                    // evaluation.
                    if (!_formulaToExpressionMap.ContainsKey(extractExpression))
                    {
                        Expression e = new Expression(extractExpression);
                        _formulaToExpressionMap[extractExpression] = e;
                    }

                    Expression e1 = _formulaToExpressionMap[extractExpression];
                    e1.AddContext(meterValueData);
                    e1.AddContext(row.AdditionalValues);
                    e1.Options = EvaluateOptions.NoCache;
                    value = e1.Evaluate();
                }
                catch (Exception e)
                {
                    // ignored
                }

                // A result that is the MeterValue object itself is shown as no value. So is any
                // exception from extraction, compilation or evaluation, which leaves value at
                // null.
                if (value is MeterValue)
                    value = null;

                string format = td.Attr("format");
                td.Text(Util.Format(format, value));

                string styleExpression = td.Attr("style");
                if (styleExpression != null && styleExpression != "")
                {
                    try
                    {
                        // A missing dictionary entry or a failing style evaluation is caught, and
                        // the style attribute keeps its authored text.
                        Expression e = dictionary[styleExpression];
                        e.AddContext(meterValueData);
                        e.AddContext(row.AdditionalValues);
                        Object valueStyle = dictionary[styleExpression].Evaluate();
                        td.Attr("style", valueStyle.ToString());
                    }
                    catch (Exception e)
                    {
                    }
                }
            }

            return template;
            
            
        }

        

        /// <summary>
        /// Fills one settings row. The first td is left as it is, the second td's formula is
        /// evaluated against the row's MeterSettingsValue, and any further tds are not touched. A
        /// row with a single td is returned unchanged.
        /// </summary>
        private Element convertToElement(ReportContextRow row, Element template)
        {
            MeterSettingsValue msValue = row.MeterSettingsValue;

            var allElementTd = template.Select("td");

            if (allElementTd.Count == 1)
            {
                return template;
            }

            var elementAdditional = allElementTd[1];
            var dictionary = GetExpressionFromElement(elementAdditional);

            string formulaAdditional = GetFormulaAttr(elementAdditional);

            Object value = null;

            try
            {
                var extractExpression = ExtractExpression(formulaAdditional);
                if (!_formulaToExpressionMap.ContainsKey(extractExpression))
                {
                    Expression e = new Expression(extractExpression);
                    _formulaToExpressionMap[extractExpression] = e;
                }

                Expression e1 = _formulaToExpressionMap[extractExpression];
                e1.AddContext(msValue);
                value = e1.Evaluate();
            }
            catch (Exception e)
            {
                // ignored
            }

            if (value is MeterSettingsValue)
                value = null;

            // With an index attribute, the value is read as a hexadecimal flag word, and the cell
            // shows whether that bit is set. For a word of 10 and index 1, 10 & (1 << 1) = 2,
            // which gives "Да". Index 0 gives 0, which gives "Нет".
            String index = elementAdditional.Attr("index");
            if (!string.IsNullOrEmpty(index) && value != null)
            {
                var intHexValue = Utils.HexToInt((string) value);
                // ReSharper disable once PossibleInvalidOperationException
                value = (intHexValue.Value & (1 << Int32.Parse(index))) == 0 ? "Нет" : "Да";
            }

            elementAdditional.Text(Util.Format(null, value));

            return template;
        }
    }
}
