using Welnolin.Base.Dispatcher.Entities;
using System;
using System.Collections.Generic;

namespace Welnolin.Base.Dispatcher.Reports
{
    public class ReportContextRow : IComparable<ReportContextRow>
    {
        /// <summary>
        /// Passed to the NCalc evaluator together with the meter value for every expression
        /// evaluated on this row.
        /// </summary>
        public Dictionary<string, double?> AdditionalValues { get; set; } = new Dictionary<string, double?>();

        /// <summary>
        /// A row built from a meter reading; the other constructor leaves MeterValue null and holds
        /// a settings value instead.
        /// </summary>
        public ReportContextRow(MeterValue meterValue)
        {
            MeterValue = meterValue;
        }

        public ReportContextRow(MeterSettingsValue meterSettingsValue)
        {
            MeterSettingsValue = meterSettingsValue;
        }

        public MeterSettingsValue MeterSettingsValue { get; set; }

        public MeterValue MeterValue { get; set; }

        /// <summary>
        /// Orders rows by ReadTimestamp ascending, so List.Sort puts them in time order; both rows
        /// need a non-null MeterValue.
        /// </summary>
        public int CompareTo(ReportContextRow other)
        {
            if (MeterValue.ReadTimestamp > other.MeterValue.ReadTimestamp)
            {
                return 1;
            }
            else if (MeterValue.ReadTimestamp < other.MeterValue.ReadTimestamp)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }
}
