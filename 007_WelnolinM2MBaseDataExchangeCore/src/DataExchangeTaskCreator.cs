/*
 * Builds DataExchangeTask objects that say which archive of a meter to read and over what time
 * window. Each Create*Task copies the meter, its device and its address into a new task and sets
 * the value type. For archive types it then calls a period setter, which takes the end of the
 * window from the meter's state and the start from the meter's last stored timestamp. Current and
 * settings tasks get a window at the current local time. SetAdditionalExchangePeriods recomputes
 * the window of an existing task from the meter's present state.
 */
using Welnolin.M2M.Base.ArchiveProtocols.Base;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using System;

namespace Welnolin.M2M.Base.DataExchangeCore
{
    /// <summary>
    /// Every member is static and the class keeps no state, so each call works only on the meter or
    /// task passed in.
    /// </summary>
    public class DataExchangeTaskCreator
    {
        public static DataExchangeTask CreateEventTask(Meter meter)
        {
            DataExchangeTask task = new DataExchangeTask()
            {
                Meter = meter,
                Device = meter.Device,
                Address = meter.Address,
                MeterValueType = MeterValueType.EVENT
            };

            // The setter reads task.Meter, so Meter must be assigned in the initializer before
            // this call.
            SetAdditionalExchangeEventPeriods(task);

            return task;
        }

        public static DataExchangeTask CreateMonthTask(Meter meter)
        {
            DataExchangeTask task = new DataExchangeTask()
            {
                Meter = meter,
                Device = meter.Device,
                Address = meter.Address,
                MeterValueType = MeterValueType.MONTH
            };

            SetAdditionalExchangeMonthPeriods(task);

            return task;
        }

        public static DataExchangeTask CreateHourTask(Meter meter)
        {
            DataExchangeTask task = new DataExchangeTask()
            {
                Meter = meter,
                Device = meter.Device,
                Address = meter.Address,
                MeterValueType = MeterValueType.HOUR
            };

            SetAdditionalExchangeHourPeriods(task);

            return task;
        }

        public static DataExchangeTask CreateDayTask(Meter meter)
        {
            DataExchangeTask task = new DataExchangeTask()
            {
                Meter = meter,
                Device = meter.Device,
                Address = meter.Address,
                MeterValueType = MeterValueType.DAY
            };

            SetAdditionalExchangeDayPeriods(task);

            return task;
        }
        
        public static DataExchangeTask CreateIntervalTask(Meter meter)
        {
            DataExchangeTask task = new DataExchangeTask()
            {
                Meter = meter,
                Device = meter.Device,
                Address = meter.Address,
                MeterValueType = MeterValueType.INTERVAL
            };

            SetAdditionalExchangeIntervalPeriods(task);

            return task;
        }

        public static void SetAdditionalExchangeHourPeriods(DataExchangeTask task)
        {
            var meter = task.Meter;
            // HourArchiveEndDate must have a value, because Value throws InvalidOperationException
            // on an empty nullable.
            var endDate = task.Meter.GetMeterState().HourArchiveEndDate.Value;
            // Truncates to the whole hour. An end of 14:37 gives 14:00, so the fallback start is
            // 14:00 seven days earlier.
            var EndDateOneHour = new DateTime(endDate.Year, endDate.Month, endDate.Day, endDate.Hour, 0, 0);
            // Resumes one hour after the last stored hour value so that hour is not requested
            // twice. With no stored value it takes the last seven days.
            task.StartDate = meter.LastHourValueTimestamp.HasValue ? meter.LastHourValueTimestamp.Value.AddHours(1) : EndDateOneHour.AddDays(-7);
            task.EndDate = endDate;
            task.IsStartingFrom = true;
            task.IsAllArchiveRequired = false;

            // If the last stored value is at or past the archive end, start+1h exceeds the end,
            // and the window collapses to the single instant StartDate.
            if (task.EndDate < task.StartDate)
            {
                task.EndDate = task.StartDate;
            }
        }

        public static void SetAdditionalExchangeIntervalPeriods(DataExchangeTask task)
        {
            var meter = task.Meter;
            var endDate = task.Meter.GetMeterState().IntervalArchiveEndDate.Value;
            // Unlike hours, days and months, the interval window starts at the last stored
            // timestamp itself, so that value is requested again. The fallback is one day before
            // the untruncated end date.
            task.StartDate = meter.LastIntervalValueTimestamp.HasValue ? meter.LastIntervalValueTimestamp.Value : endDate.AddDays(-1);
            task.EndDate = endDate;
            task.IsStartingFrom = true;
            task.IsAllArchiveRequired = false;

            if (task.EndDate < task.StartDate)
            {
                task.EndDate = task.StartDate;
            }
        }

        public static void SetAdditionalExchangeDayPeriods(DataExchangeTask task)
        {
            var meter = task.Meter;
            var endDate = task.Meter.GetMeterState().DayArchiveEndDate.Value;
            // Truncates to midnight. An end of 10:15 gives 00:00 of the same day, so the fallback
            // start is 00:00 thirty-one days earlier.
            var endDateOneHour = new DateTime(endDate.Year, endDate.Month, endDate.Day, 0, 0, 0);
            task.StartDate = meter.LastDayValueTimestamp.HasValue ? meter.LastDayValueTimestamp.Value.AddDays(1) : endDateOneHour.AddDays(-31);
            task.EndDate = endDate;
            task.IsStartingFrom = true;
            task.IsAllArchiveRequired = false;

            if (task.EndDate < task.StartDate)
            {
                task.EndDate = task.StartDate;
            }
        }

        public static void SetAdditionalExchangeMonthPeriods(DataExchangeTask task)
        {
            var meter = task.Meter;
            var endDate = task.Meter.GetMeterState().MonthArchiveEndDate.Value;
            // Truncates to midnight on the first of the end date's month. An end on the 20th gives
            // the 1st, and the fallback start is the 1st twelve months earlier.
            var endDateOneHour = new DateTime(endDate.Year, endDate.Month, 1, 0, 0, 0);
            // AddMonths clamps to the month's last day, so a last value on day 31 followed by a
            // 30-day month resumes on day 30.
            task.StartDate = meter.LastMonthValueTimestamp.HasValue ? meter.LastMonthValueTimestamp.Value.AddMonths(1) : endDateOneHour.AddMonths(-12);
            task.EndDate = endDate;
            task.IsStartingFrom = true;
            task.IsAllArchiveRequired = false;

            if (task.EndDate < task.StartDate)
            {
                task.EndDate = task.StartDate;
            }
        }

        public static void SetAdditionalExchangeEventPeriods(DataExchangeTask task)
        {
            var meter = task.Meter;
            // EventsArchiveEndDate is read directly, with no Value call as the other setters use.
            var endDate = task.Meter.GetMeterState().EventsArchiveEndDate;
            var endDateOneHour = new DateTime(endDate.Year, endDate.Month, endDate.Day, endDate.Hour, 0, 0);
            task.StartDate = meter.LastEventsTimestamp.HasValue ? meter.LastEventsTimestamp.Value : endDateOneHour.AddDays(-7);
            // The end is pushed one hour past the archive end. Unlike the other setters, this one
            // also clears IsStartingFrom and sets IsAllArchiveRequired.
            task.EndDate = endDate.AddHours(1);
            task.IsStartingFrom = false;
            task.IsAllArchiveRequired = true;

            if (task.EndDate < task.StartDate)
            {
                task.EndDate = task.StartDate;
            }
        }

        public static DataExchangeTask CreateCurrentTask(Meter meter)
        {
            var dataTransfer = new DataExchangeTask()
            {
                Meter = meter,
                Device = meter.Device,
                Address = meter.Address,
                StartDate = DateTime.Now,
                EndDate = DateTime.Now,
                MeterValueType = MeterValueType.CURRENT
            };

            return dataTransfer;
        }

        public static DataExchangeTask CreateSettingsTask(Meter meter)
        {
            var dataTransfer = new DataExchangeTask()
            {
                Meter = meter,
                Device = meter.Device,
                Address = meter.Address,
                StartDate = DateTime.Now,
                EndDate = DateTime.Now,
                MeterValueType = MeterValueType.SETTINGS
            };

            return dataTransfer;
        }

        /// <summary>
        /// Only HOUR, DAY, MONTH and EVENT are matched. Interval, current and settings tasks pass
        /// through with their dates unchanged.
        /// </summary>
        public static void SetAdditionalExchangePeriods(DataExchangeTask dataExchangeTask)
        {
            if (dataExchangeTask.MeterValueType == MeterValueType.HOUR)
                SetAdditionalExchangeHourPeriods(dataExchangeTask);
            if (dataExchangeTask.MeterValueType == MeterValueType.DAY)
                SetAdditionalExchangeDayPeriods(dataExchangeTask);
            if (dataExchangeTask.MeterValueType == MeterValueType.MONTH)
                SetAdditionalExchangeMonthPeriods(dataExchangeTask);
            if (dataExchangeTask.MeterValueType == MeterValueType.EVENT)
                SetAdditionalExchangeEventPeriods(dataExchangeTask);
        }
    }
}
