/*
 * Describes one report column as a title and a value template, and fills RawToClearExpressionMap
 * by scanning the template for #{...} expressions each time ValueTemplate is set.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Welnolin.Base.Dispatcher.Reports.Model
{
    public class SimpleColumn
    {
        string _valueTemplate;

        public Dictionary<string, string> RawToClearExpressionMap { get; } = new Dictionary<string, string>(); // #{expression} - expression

        public SimpleColumn(string title, string valueTemplate)
        {
            this.Title = title;
            this.ValueTemplate = valueTemplate;
        }

        public string Title { get; set; }
        public string ValueTemplate
        {
            get
            {
                return _valueTemplate;
            }
            set
            {
                _valueTemplate = value;
                this.InitExpressions();
            }
        }

        /// <summary>
        /// Entries are only added, so a new template keeps the previous template's entries. "#{A+B}
        /// kWh" adds the key "#{A+B}" with "A+B"; a match runs to the last "}" before the next "#",
        /// so "#{A} {x}" gives one key, "#{A} {x}". A null template adds nothing.
        /// </summary>
        private void InitExpressions()
        {
            if (_valueTemplate != null)
            {
                string pattern = @"#{([^#]*)}";
                MatchCollection mc = Regex.Matches(this.ValueTemplate, pattern, RegexOptions.IgnoreCase);
                foreach (Match m in mc)
                {
                    string match = m.Groups[0].Value;
                    string expr = m.Groups[1].Value;
                    // The same expression appearing twice in one template keeps a single entry.
                    this.RawToClearExpressionMap[match] = expr;
                }
            }
        }
    }
}
