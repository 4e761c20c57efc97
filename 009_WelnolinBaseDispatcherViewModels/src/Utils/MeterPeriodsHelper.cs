using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.Reports;
using Welnolin.Base.Dispatcher.Reports.Model;

namespace Welnolin.Base.Dispatcher.ViewModels.Utils
{
    /// <summary>
    /// Splits readings by tariff periods (MeterPeriod). A template cell td[var][summer][winter]
    /// names a reading's parameter (var) and the two extra values its share goes to: the
    /// "winter" one for WINTER, LESSOREQUAL90 and SPECIAL periods, the "summer" one for the others.
    /// A period lasts from its PeriodStart to the next period's start.
    /// </summary>
    public static class MeterPeriodsHelper
    {
        /// <summary>
        /// Events keep to the half of the year their period names: a WINTER period keeps winter
        /// events, a SUMMER period summer ones; any other period, or none, keeps every event.
        /// </summary>
        public static List<MeterEvent> FilterMeterEventsByPeriod(List<MeterEvent> meterEvents, List<MeterPeriod> periods)
        {
            return meterEvents.Where(e =>
            {
                var period = GetPeriodAt(e.ReadTimestamp, periods);
                if (period?.PeriodType == MeterPeriodType.WINTER) return e.IsWinter;
                if (period?.PeriodType == MeterPeriodType.SUMMER) return !e.IsWinter;
                return true;
            }).ToList();
        }

        /// <summary>
        /// The time a reading covers: an hour from its timestamp, a day or a month from the
        /// checkout hour of its date; other types cover only their timestamp.
        /// </summary>
        public static void SetStartHourAndEndHour(MeterValueType meterValueType, MeterValue value, out DateTime start, out DateTime end, int checkoutHour)
        {
            var t = value.ReadTimestamp;
            if (meterValueType == MeterValueType.HOUR)
            {
                start = new DateTime(t.Year, t.Month, t.Day, t.Hour, 0, 0);
                end = start.AddHours(1);
            }
            else if (meterValueType == MeterValueType.DAY)
            {
                start = t.Date.AddHours(checkoutHour);
                end = start.AddDays(1);
            }
            else if (meterValueType == MeterValueType.MONTH)
            {
                start = new DateTime(t.Year, t.Month, 1).AddHours(checkoutHour);
                end = start.AddMonths(1);
            }
            else
            {
                start = t;
                end = t;
            }
        }

        /// <summary>
        /// The periods in force between start and end: the one in force at start and those that
        /// begin before end.
        /// </summary>
        public static List<MeterPeriod> GetPeriodsByValueBetweenDates(DateTime start, DateTime end, List<MeterPeriod> periods)
        {
            var result = new List<MeterPeriod>();
            var first = GetPeriodAt(start, periods);
            if (first != null) result.Add(first);
            result.AddRange(periods.Where(p => p.PeriodStart > start && p.PeriodStart < end).OrderBy(p => p.PeriodStart));
            return result;
        }

        public static ReportContextRow GetReportContextRowWithAdditionalValues(MeterValue value, MeterPeriodType periodType, Dictionary<string, AdditionalParametersInfo> additionalParametersInfo)
        {
            var row = new ReportContextRow(value);
            foreach (var item in additionalParametersInfo)
            {
                var paramValue = GetValue(value, item.Key);
                row.AdditionalValues[item.Value.SummerParamName] = IsWinterColumn(periodType) ? 0 : paramValue;
                row.AdditionalValues[item.Value.WinterParamName] = IsWinterColumn(periodType) ? paramValue : 0;
            }
            return row;
        }

        public static ReportContextRow GetReportContextRowWithEmptyAdditionalValues(MeterValue value, Dictionary<string, AdditionalParametersInfo> additionalParametersInfo)
        {
            var row = new ReportContextRow(value);
            foreach (var item in additionalParametersInfo)
            {
                row.AdditionalValues[item.Value.SummerParamName] = null;
                row.AdditionalValues[item.Value.WinterParamName] = null;
            }
            return row;
        }

        /// <summary>
        /// Sums (or averages, for AVG) each hour reading's parameter into the extra value of the
        /// period in force at that hour; hours before the first period take defaultPeriodType.
        /// </summary>
        public static Dictionary<string, double> GetHourAccumulatedValues(List<MeterValue> hourValues, Dictionary<string, AdditionalParametersInfo> additionalParametersInfo, List<MeterPeriod> periods, MeterPeriodType defaultPeriodType)
        {
            var result = new Dictionary<string, double>();
            var counts = new Dictionary<string, int>();
            foreach (var item in additionalParametersInfo)
            {
                result[item.Value.SummerParamName] = 0;
                result[item.Value.WinterParamName] = 0;
                counts[item.Value.SummerParamName] = 0;
                counts[item.Value.WinterParamName] = 0;
            }

            foreach (var hourValue in hourValues)
            {
                var periodType = GetPeriodAt(hourValue.ReadTimestamp, periods)?.PeriodType ?? defaultPeriodType;
                foreach (var item in additionalParametersInfo)
                {
                    var name = IsWinterColumn(periodType) ? item.Value.WinterParamName : item.Value.SummerParamName;
                    result[name] += GetValue(hourValue, item.Key) ?? 0;
                    counts[name]++;
                }
            }

            foreach (var item in additionalParametersInfo.Where(i => i.Value.AccumulationType == AdditionalParametersAccumulationType.AVG))
            {
                foreach (var name in new[] { item.Value.SummerParamName, item.Value.WinterParamName })
                {
                    if (counts[name] > 0) result[name] /= counts[name];
                }
            }
            return result;
        }

        public static ReportContextRow GetReportContextRow(MeterValue value, Dictionary<string, double> additionalValues)
        {
            var row = new ReportContextRow(value);
            foreach (var item in additionalValues)
            {
                row.AdditionalValues[item.Key] = item.Value;
            }
            return row;
        }

        private static bool IsWinterColumn(MeterPeriodType periodType)
        {
            return periodType == MeterPeriodType.WINTER || periodType == MeterPeriodType.LESSOREQUAL90 || periodType == MeterPeriodType.SPECIAL;
        }

        private static MeterPeriod GetPeriodAt(DateTime time, List<MeterPeriod> periods)
        {
            return periods.Where(p => p.PeriodStart <= time).OrderBy(p => p.PeriodStart).LastOrDefault();
        }

        /// <summary>
        /// A parameter is a named or a V-numbered property of the reading, as report expressions
        /// see it.
        /// </summary>
        private static double? GetValue(MeterValue value, string name)
        {
            var property = value.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            return property?.GetValue(value) as double?;
        }
    }
}
