/*
 * Fills an HTML template for one meter reading. Each #{...} placeholder is read as an NCalc
 * formula, evaluated with the MeterValue added as context, and replaced by the value as formatted
 * by the base class FormatValue. A placeholder whose formula throws, yields null or yields a
 * MeterValue itself is removed from the text. Each evaluation step is timed, and the elapsed ticks
 * are written to the debug log.
 */
using Welnolin.Common;
using Welnolin.Base.Dispatcher.Entities.Enums;
using NCalc;
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Welnolin.Base.Dispatcher.Entities;

namespace Welnolin.Base.Dispatcher.Reports.Html
{
    public class HtmlCurrentService:BaseReportService
    {
        public string CreateHtmlCurrent(string htmlTemplate, MeterValue meterValue)
        {
            return fillHtmlTable(htmlTemplate, meterValue);
            
        }

        private string fillHtmlTable(string htmlTemplate, MeterValue meterValue)
        {
            var result = htmlTemplate;
            // The lazy ".+?" ends each placeholder at its own "}", so two on one line stay apart.
            var regexPlaceholder = @"#{(.+?)}";
            // Matches are taken from the template string as it was before the loop, so the
            // replacements made inside the loop do not shift them. A placeholder that appears
            // twice is evaluated twice, but its first Replace already rewrites every copy.
            foreach (Match match in Regex.Matches(result, regexPlaceholder))
            {
                var valueFromFormula = getValueFromFormula(match.Groups[1].Value, meterValue);
                if (valueFromFormula != null)
                {
                    string formattedValue = FormatValue(valueFromFormula);
                    // Escape makes the placeholder match as literal text, so formula characters
                    // such as ( or + are not read as regex syntax.
                    result = Regex.Replace(result, Regex.Escape(match.Value), formattedValue);
                }else
                {
                    result = Regex.Replace(result, Regex.Escape(match.Value), "");
                }
            }
            return result;
        }

        /// <summary>
        /// The catch leaves value at null, so any exception from building, binding or evaluating
        /// the expression returns null.
        /// </summary>
        private object getValueFromFormula(string formula, MeterValue aDefault)
        {
            object value = null;
            try
            {
var queueStopwatch = Stopwatch.StartNew(); 
                Expression expression = new Expression(formula);                        
                queueStopwatch.Stop();
                NLogDebug.WriteLine(" new Expression Stopwatch : {0}", queueStopwatch.ElapsedTicks);
                
                queueStopwatch = Stopwatch.StartNew();
                expression.AddContext(aDefault);
                queueStopwatch.Stop();
                NLogDebug.WriteLine("AddContext Stopwatch : {0}", queueStopwatch.ElapsedTicks);
                
                queueStopwatch = Stopwatch.StartNew();
                value = expression.Evaluate();
                queueStopwatch.Stop();
                NLogDebug.WriteLine("Evaluate Stopwatch : {0}", queueStopwatch.ElapsedTicks);
            }
            catch (Exception e)
            {
            }
            // A formula that evaluates to the MeterValue object itself, not to a scalar taken from
            // it, counts as no value, so the caller removes the placeholder.
            if(value is MeterValue)
                value = null;
            return value;
        }
    }
}
