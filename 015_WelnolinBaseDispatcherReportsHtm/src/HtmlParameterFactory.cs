/*
 * Resolves the special $ parameters used in group-row cells to dates taken from the group's rows.
 * A formula such as "${startDate}" is stripped to its token. The token picks the read timestamp of
 * the first or last row that is not a group row, or a previous-period date derived from the first
 * one. Unknown tokens, and lists with no body rows, give null.
 */
using System;
using System.Collections.Generic;
using Welnolin.Common.Enums;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;

namespace Welnolin.Base.Dispatcher.Reports.Html
{
    public class HtmlParameterFactory
    {
        public const String START_DATE = "startDate";
        public const String END_DATE = "endDate";
        public const String PREV_DATE = "prevDate";

        private readonly List<ReportContextRow> rows = new List<ReportContextRow>();

        public HtmlParameterFactory()
        {
        }

        public HtmlParameterFactory(List<ReportContextRow> rows)
        {
            // The list is kept by reference, not copied. The parameterless constructor leaves an
            // empty list, for which every token resolves to null.
            this.rows = rows;
        }

        public object getValueFromFormula(String formula)
        {
            return getParameter(this.parse(formula));
        }

        public object getParameter(String token)
        {
            
            var firstBodyRow = getFirstBodyRow();
            var endBodyRow = getEndBodyRow();
            
            switch (token)
            {
                case START_DATE:
                    if (firstBodyRow != null)
                        return firstBodyRow.MeterValue.ReadTimestamp;
                    break;
                case END_DATE:
                    if (endBodyRow != null)
                        return endBodyRow.MeterValue.ReadTimestamp;
                    break;
                case PREV_DATE:
                    // The body-row check is needed here because getPrevDate reads the first body
                    // row without testing it for null.
                    if (firstBodyRow != null)
                        return getPrevDate();
                    break;
            }

            return null;
        }

        private ReportContextRow getFirstBodyRow()
        {
            foreach (var row in rows)
            {
                if (!(row is ReportContextGroupRow))
                {
                    return row;
                }
            }

            return null;
        }
        
        private ReportContextRow getEndBodyRow()
        {
            // Scans from the back, with i running from Count down to 1 and indexing i - 1. For an
            // empty list the loop body never runs.
            for (var i = rows.Count; i > 0; i--)
            {
                var row = rows[i - 1];
                if (!(row is ReportContextGroupRow))
                {
                    return row;
                }
            }

            return null;
        }
        
        /// <summary>
        /// Steps back one period from the first body row's timestamp. A DAY reading gives the same
        /// time one day earlier, an HOUR reading at 10:00 gives 09:00, and any other value type
        /// returns the timestamp unchanged.
        /// </summary>
        private DateTime getPrevDate()
        {
            var firstBodyRow = getFirstBodyRow();
            DateTime date = firstBodyRow.MeterValue.ReadTimestamp;
            if(firstBodyRow.MeterValue.ValueType == MeterValueType.DAY.Value)
                date = date.AddDays(-1);
            else if (firstBodyRow.MeterValue.ValueType == MeterValueType.HOUR.Value)
            {
                date = date.AddHours(-1);
            }
            return date;
        }

        String parse(String formula)
        {
            // Drops the first two characters and the last one, so "${endDate}" becomes "endDate".
            // A formula shorter than three characters makes Substring throw.
            String s = formula.Substring(2, formula.Length - 3);
            return s;
        }
    }
}
