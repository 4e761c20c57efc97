/*
 * Turns a list of data exchange tasks into one set of read options: a bitmask of required device
 * characteristics and, for each archive kind and for events, a start date, end date and period
 * type. The constructor does all the work in one pass over the tasks. Properties for kinds that no
 * task names keep their defaults, so their dates stay DateTime.MinValue and their period types
 * stay All, the first enum member. Tasks whose value type matches none of the branches are
 * skipped.
 */
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using System;
using System.Collections.Generic;

namespace Welnolin.M2M.Base.ArchiveProtocols.Base
{
    public class OptionsDataExchange
    {
        /// <summary>
        /// A null list throws at the foreach. An empty list leaves RequiredCharacteristics at 0 and
        /// every date and period type at its default.
        /// </summary>
        public OptionsDataExchange(List<DataExchangeTask> tasks)
        {
            // RequiredCharacteristics combines the flags of all matching tasks. Two tasks of the
            // same type leave only the last one's dates.
            foreach (DataExchangeTask task in tasks)
            {
                if (task.MeterValueType.Value == MeterValueType.CURRENT.Value)
                {
                    // Current values carry no date range or period type, so only the flag is set.
                    RequiredCharacteristics |= DeviceCharacteristics.CURRENT;
                }
                else if (task.MeterValueType.Value == MeterValueType.HOUR.Value)
                {
                    StartHourDate = task.StartDate;
                    EndHourDate = task.EndDate;
                    RequiredCharacteristics |= DeviceCharacteristics.ARCHIVE_HOUR;
                    HourPeriodType = ExtractPeriodType(task);
                }
                else if (task.MeterValueType.Value == MeterValueType.DAY.Value)
                {
                    StartDayDate = task.StartDate;
                    EndDayDate = task.EndDate;
                    RequiredCharacteristics |= DeviceCharacteristics.ARCHIVE_DAY;
                    DayPeriodType = ExtractPeriodType(task);
                }
                else if (task.MeterValueType.Value == MeterValueType.MONTH.Value)
                {
                    StartMonthDate = task.StartDate;
                    EndMonthDate = task.EndDate;
                    RequiredCharacteristics |= DeviceCharacteristics.ARCHIVE_MONTH;
                    MonthPeriodType = ExtractPeriodType(task);
                }
                else if (task.MeterValueType.Value == MeterValueType.EVENT.Value)
                {
                    StartEventsDate = task.StartDate;
                    EndEventsDate = task.EndDate;
                    RequiredCharacteristics |= DeviceCharacteristics.EVENTS;
                    EventsPeriodType = ExtractPeriodType(task);
                }
                else if (task.MeterValueType.Value == MeterValueType.INTERVAL.Value)
                {
                    StartIntervalDate = task.StartDate;
                    EndIntervalDate = task.EndDate;
                    RequiredCharacteristics |= DeviceCharacteristics.ARCHIVE_INTERVAL;
                    IntervalPeriodType = ExtractPeriodType(task);
                }
                else if (task.MeterValueType.Value == MeterValueType.SETTINGS.Value)
                {
                    // As with current values, settings set only their flag and no dates.
                    RequiredCharacteristics |= DeviceCharacteristics.SETTINGS;
                }
            }
        }

        /// <summary>
        /// Maps the task's two booleans to a PeriodType. IsAllArchiveRequired wins when both are
        /// true, and StartAndEnd is the fallback when neither is. For example, IsAllArchiveRequired
        /// false and IsStartingFrom true gives OnlyStart.
        /// </summary>
        private static PeriodType ExtractPeriodType(DataExchangeTask task)
        {
            PeriodType result = PeriodType.StartAndEnd;
            if (task.IsAllArchiveRequired)
            {
                result = PeriodType.All;
            }
            else if (task.IsStartingFrom)
            {
                result = PeriodType.OnlyStart;
            }
            return result;
        }

        /// <summary>
        /// The DeviceCharacteristics flags of the constructor's tasks, OR-combined.
        /// </summary>
        public int RequiredCharacteristics { get; set; }

        /// <summary>
        /// Each kind's start date, end date and period type are written together in its matching
        /// branch, so the three always come from the same task.
        /// </summary>
        public DateTime StartDayDate { get; set; }
        public DateTime EndDayDate { get; set; }
        public PeriodType DayPeriodType { get; set; }

        public DateTime StartHourDate { get; set; }
        public DateTime EndHourDate { get; set; }
        public PeriodType HourPeriodType { get; set; }

        public DateTime StartIntervalDate { get; set; }
        public DateTime EndIntervalDate { get; set; }
        public PeriodType IntervalPeriodType { get; set; }

        public DateTime StartMonthDate { get; set; }
        public DateTime EndMonthDate { get; set; }
        public PeriodType MonthPeriodType { get; set; }

        public DateTime StartEventsDate { get; set; }
        public DateTime EndEventsDate { get; set; }
        public PeriodType EventsPeriodType { get; set; }

        /// <summary>
        /// The constructor never sets this, so it stays 0 unless a caller assigns it.
        /// </summary>
        public int EventsDeep { get; set; }
    }
}
