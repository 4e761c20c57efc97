/*
 * Picks, from an NSoup table element, the header and footer templates for grouped report rows: one
 * thead and one tfoot per group name "meter", "month", "day" and "hour", plus one of each without
 * a group attribute for the "all" level. The constructor looks them all up once; templates marked
 * visible="false" are removed from the table and stored as null. getRowTemplate then maps a group
 * row to a stored template by its GroupBy value and its header or footer flag, and the getters and
 * setters expose the ten slots directly.
 */
using NSoup.Nodes;
using NSoup.Select;

namespace Welnolin.Base.Dispatcher.Reports
{
    public class GroupRowsTemplatesInfo
    {
        /// <summary>
        /// Each slot holds a visible template element or null; only the constructor and the setters
        /// fill them.
        /// </summary>
        NSoup.Nodes.Element allFooterTemplate;
        NSoup.Nodes.Element allHeaderTemplate;
        NSoup.Nodes.Element dayGroupFooterTemplate;
        NSoup.Nodes.Element dayGroupHeaderTemplate;
        NSoup.Nodes.Element hourGroupFooterTemplate;
        NSoup.Nodes.Element hourGroupHeaderTemplate;
        NSoup.Nodes.Element meterGroupFooterTemplate;
        NSoup.Nodes.Element meterGroupHeaderTemplate;
        NSoup.Nodes.Element monthGroupFooterTemplate;
        NSoup.Nodes.Element monthGroupHeaderTemplate;

        /// <summary>
        /// Headers are looked up before footers; each lookup takes the first match for its
        /// selector, and removing hidden templates changes the element passed in.
        /// </summary>
        public GroupRowsTemplatesInfo(NSoup.Nodes.Element htmlTable)
        {
            allHeaderTemplate = GetAllGroupRowTemplate(htmlTable, true);
            meterGroupHeaderTemplate = GetGroupRowTemplate(htmlTable, "meter", true);
            monthGroupHeaderTemplate = GetGroupRowTemplate(htmlTable, "month", true);
            dayGroupHeaderTemplate = GetGroupRowTemplate(htmlTable, "day", true);
            hourGroupHeaderTemplate = GetGroupRowTemplate(htmlTable, "hour", true);

            allFooterTemplate = GetAllGroupRowTemplate(htmlTable, false);
            meterGroupFooterTemplate = GetGroupRowTemplate(htmlTable, "meter", false);
            monthGroupFooterTemplate = GetGroupRowTemplate(htmlTable, "month", false);
            dayGroupFooterTemplate = GetGroupRowTemplate(htmlTable, "day", false);
            hourGroupFooterTemplate = GetGroupRowTemplate(htmlTable, "hour", false);
        }

        /// <summary>
        /// The row must be a ReportContextGroupRow, or the cast throws InvalidCastException. Since
        /// a group row has exactly one of Header and Footer set and a single GroupBy value, at most
        /// one branch below matches, e.g. GroupBy "day" with Header gives dayGroupHeaderTemplate;
        /// an unknown group or a missing or hidden template gives null.
        /// </summary>
        public NSoup.Nodes.Element getRowTemplate(ReportContextRow reportContextRow)
        {
            var grr = (ReportContextGroupRow)reportContextRow;
            NSoup.Nodes.Element template = null;

            if (grr.GroupBy == "meter" && grr.Header && meterGroupHeaderTemplate != null)
            {
                template = meterGroupHeaderTemplate;
            }
            else if (grr.GroupBy == "meter" && grr.Footer && meterGroupFooterTemplate != null)
            {
                template = meterGroupFooterTemplate;
            }

            if (grr.GroupBy == "month" && grr.Header && monthGroupHeaderTemplate != null)
            {
                template = monthGroupHeaderTemplate;
            }
            else if (grr.GroupBy == "month" && grr.Footer && monthGroupFooterTemplate != null)
            {
                template = monthGroupFooterTemplate;
            }

            if (grr.GroupBy == "day" && grr.Header && dayGroupHeaderTemplate != null)
            {
                template = dayGroupHeaderTemplate;
            }
            else if (grr.GroupBy == "day" && grr.Footer && dayGroupFooterTemplate != null)
            {
                template = dayGroupFooterTemplate;
            }

            if (grr.GroupBy == "hour" && grr.Header && hourGroupHeaderTemplate != null)
            {
                template = hourGroupHeaderTemplate;
            }
            else if (grr.GroupBy == "hour" && grr.Footer && hourGroupFooterTemplate != null)
            {
                template = hourGroupFooterTemplate;
            }
            else if (grr.GroupBy == "all" && grr.Header && allHeaderTemplate != null)
            {
                template = allHeaderTemplate;
            }
            else if (grr.GroupBy == "all" && grr.Footer && allFooterTemplate != null)
            {
                template = allFooterTemplate;
            }

            return template;
        }

        public Element getMeterGroupHeaderTemplate()
        {
            return meterGroupHeaderTemplate;
        }

        public void setMeterGroupHeaderTemplate(Element meterGroupHeaderTemplate)
        {
            this.meterGroupHeaderTemplate = meterGroupHeaderTemplate;
        }

        public Element getMonthGroupHeaderTemplate()
        {
            return monthGroupHeaderTemplate;
        }

        public void setMonthGroupHeaderTemplate(Element monthGroupHeaderTemplate)
        {
            this.monthGroupHeaderTemplate = monthGroupHeaderTemplate;
        }

        public Element getDayGroupHeaderTemplate()
        {
            return dayGroupHeaderTemplate;
        }

        public void setDayGroupHeaderTemplate(Element dayGroupHeaderTemplate)
        {
            this.dayGroupHeaderTemplate = dayGroupHeaderTemplate;
        }

        public Element getHourGroupHeaderTemplate()
        {
            return hourGroupHeaderTemplate;
        }

        public void setHourGroupHeaderTemplate(Element hourGroupHeaderTemplate)
        {
            this.hourGroupHeaderTemplate = hourGroupHeaderTemplate;
        }

        public Element getAllFooterTemplate()
        {
            return allFooterTemplate;
        }

        public void setAllFooterTemplate(Element allFooterTemplate)
        {
            this.allFooterTemplate = allFooterTemplate;
        }

        public Element getMeterGroupFooterTemplate()
        {
            return meterGroupFooterTemplate;
        }

        public void setMeterGroupFooterTemplate(Element meterGroupFooterTemplate)
        {
            this.meterGroupFooterTemplate = meterGroupFooterTemplate;
        }

        public Element getMonthGroupFooterTemplate()
        {
            return monthGroupFooterTemplate;
        }

        public void setMonthGroupFooterTemplate(Element monthGroupFooterTemplate)
        {
            this.monthGroupFooterTemplate = monthGroupFooterTemplate;
        }

        public Element getDayGroupFooterTemplate()
        {
            return dayGroupFooterTemplate;
        }

        public void setDayGroupFooterTemplate(Element dayGroupFooterTemplate)
        {
            this.dayGroupFooterTemplate = dayGroupFooterTemplate;
        }

        public Element getHourGroupFooterTemplate()
        {
            return hourGroupFooterTemplate;
        }

        public void setHourGroupFooterTemplate(Element hourGroupFooterTemplate)
        {
            this.hourGroupFooterTemplate = hourGroupFooterTemplate;
        }

        public Element getAllHeaderTemplate()
        {
            return allHeaderTemplate;
        }

        public void setAllHeaderTemplate(Element allHeaderTemplate)
        {
            this.allHeaderTemplate = allHeaderTemplate;
        }


        /// <summary>
        /// Mirrors BaseReportService.getAllGroupRowTemplate: the first thead or tfoot without a
        /// group attribute, removed from doc and replaced by null when hidden.
        /// </summary>
        protected Element GetAllGroupRowTemplate(Element doc, bool isHeader)
        {
            string selectorStr = string.Format("{0}:not([group])", isHeader ? "thead" : "tfoot");
            Element result = null;
            Elements all = doc.Select(selectorStr);
            if (!all.IsEmpty)
            {
                result = all[0];
                if (!IsVisible(result))
                {
                    ((Node)result).Remove();
                    result = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Selects thead[group=name] or tfoot[group=name], with the group name put into the
        /// selector unquoted, and treats a hidden match as above.
        /// </summary>
        protected Element GetGroupRowTemplate(Element doc, string groupName, bool isHeader)
        {
            string selectorStr = string.Format("{0}[group={1}]", isHeader ? "thead" : "tfoot", groupName);
            Element result = null;
            Elements all = doc.Select(selectorStr);
            if (!all.IsEmpty)
            {
                result = all[0];
                if (!IsVisible(result))
                {
                    ((Node)result).Remove();
                    result = null;
                }
            }
            return result;
        }

        /// <summary>
        /// An element counts as hidden only when its visible attribute is exactly "false".
        /// </summary>
        protected static bool IsVisible(Element element)
        {
            var strvisible = BaseReportService.GetAttrOrNull(element, "visible");
            var isvisible = "false".Equals(strvisible) == false;
            return isvisible;
        }
    }
}
