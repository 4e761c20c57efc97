/*
 * Wraps a Meter as a checkable tree node and derives status flags and display dates from its
 * last-poll timestamps. Each value kind (hour, day, month, current, interval, events) has Old,
 * NotOld and NoDone flags plus a date string, all recomputed on every read from Meter and
 * DateTime.Now, with nothing cached. UpdatePollingInfo raises change notifications for them, so
 * bound views re-read after timestamps change or time passes. Aggregate flags combine the per-kind
 * flags, considering only the kinds the meter marks as required. IsChecked is the only value
 * stored here.
 */
using System;
using System.ComponentModel;
using Welnolin.Base.Dispatcher.Entities;

namespace Welnolin.Base.Dispatcher.ViewModels.DTO
{
    [Serializable]
    public class TreeMeterDto : INotifyPropertyChanged
    {
        private bool _isChecked;

        public TreeMeterDto(Meter m)
        {
            Meter = m;
        }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// The derived properties have no setters and never notify on their own, so call this after
        /// changing Meter timestamps or when staleness may have shifted with time.
        /// IsAllPollingsOld, IsAllPolingNotOld, IsSomePollingDone and IsSomePollingsOld get no
        /// notification from here.
        /// </summary>
        public void UpdatePollingInfo()
        {
            OnPropertyChanged(nameof(IsAllPolingNotOldWithoutEvents));
            OnPropertyChanged(nameof(IsAllPollingsOldWithoutEvents));
            OnPropertyChanged(nameof(IsNoPollingDone));
            OnPropertyChanged(nameof(IsDayPollingNotOld));
            OnPropertyChanged(nameof(IsDayPollingOld));
            OnPropertyChanged(nameof(IsNoDayPollingDone));
            OnPropertyChanged(nameof(IsHourPollingNotOld));
            OnPropertyChanged(nameof(IsHourPollingOld));
            OnPropertyChanged(nameof(IsNoHourPollingDone));
            OnPropertyChanged(nameof(IsIntervalPollingNotOld));
            OnPropertyChanged(nameof(IsIntervalPollingOld));
            OnPropertyChanged(nameof(IsNoIntervalPollingDone));
            OnPropertyChanged(nameof(IsMonthPollingNotOld));
            OnPropertyChanged(nameof(IsMonthPollingOld));
            OnPropertyChanged(nameof(IsNoMonthPollingDone));
            OnPropertyChanged(nameof(IsCurrentPollingNotOld));
            OnPropertyChanged(nameof(IsCurrentPollingOld));
            OnPropertyChanged(nameof(IsNoCurrentPollingDone));
            OnPropertyChanged(nameof(IsEventPollingNotOld));
            OnPropertyChanged(nameof(IsEventPollingOld));
            OnPropertyChanged(nameof(IsNoEventPollingDone));
            OnPropertyChanged(nameof(GetCurrentPollingDate));
            OnPropertyChanged(nameof(GetHourPollingDate));
            OnPropertyChanged(nameof(GetIntervalPollingDate));
            OnPropertyChanged(nameof(GetDayPollingDate));
            OnPropertyChanged(nameof(GetMonthPollingDate));
            OnPropertyChanged(nameof(GetEventPollingDate));
            OnPropertyChanged(nameof(GetEventsPollingDate));
        }

        public bool IsNoPollingDone
        {
            get
            {
                // True only when all six timestamps are null, whatever kinds are required.
                return Meter.LastHourValueTimestamp == null &&
                       Meter.LastDayValueTimestamp == null &&
                       Meter.LastMonthValueTimestamp == null &&
                       Meter.LastCurrentValueTimestamp == null &&
                       Meter.LastEventsTimestamp == null &&
                       Meter.LastIntervalValueTimestamp == null;
            }
        }

        public bool IsAllPollingsOld
        {
            // True when at least one poll exists and IsAllPolingNotOld is false, which already
            // holds when a single required kind is stale or has never been polled.
            get { return IsSomePollingDone && IsSomePollingsOld; }
        }

        public bool IsAllPollingsOldWithoutEvents
        {
            // Same as IsAllPollingsOld, but built on the variant that ignores current and event
            // values.
            get { return IsSomePollingDone && !IsAllPolingNotOldWithoutEvents; }
        }

        public bool IsSomePollingDone
        {
            get { return !IsNoPollingDone; }
        }

        public bool IsSomePollingsOld
        {
            get { return !IsAllPolingNotOld; }
        }

        public bool IsAllPolingNotOld
        {
            get
            {
                // Each required kind must have a timestamp that is not stale, and kinds that are
                // not required are skipped. Example: with day and hour required, a day value 1 day
                // ago and no hour value gives false, because IsHourPollingNotOld is false for a
                // null timestamp. If no kind is required but some timestamp exists, the result is
                // true.
                return !IsNoPollingDone &&
                       (!Meter.DayValueRequired || IsDayPollingNotOld) &&
                       (!Meter.HourValueRequired || IsHourPollingNotOld) &&
                       (!Meter.MonthValueRequired || IsMonthPollingNotOld) &&
                       (!Meter.CurrentValueRequired || IsCurrentPollingNotOld) &&
                       (!Meter.EventsRequired || IsEventPollingNotOld) &&
                       (!Meter.IntervalValueRequired || IsIntervalPollingNotOld);
            }
        }
        
        public bool IsAllPolingNotOldWithoutEvents
        {
            get
            {
                // Omits both the current and the events checks, not only events.
                return !IsNoPollingDone &&
                       (!Meter.DayValueRequired || IsDayPollingNotOld) &&
                       (!Meter.HourValueRequired || IsHourPollingNotOld) &&
                       (!Meter.MonthValueRequired || IsMonthPollingNotOld) &&
                       (!Meter.IntervalValueRequired || IsIntervalPollingNotOld);
            }
        }

        public bool IsDayPollingOld
        {
            get
            {
                // Not required or never polled both yield false, so a false here does not mean the
                // data is fresh.
                if (!Meter.DayValueRequired) return false;
                if (!Meter.LastDayValueTimestamp.HasValue) return false;
                // Stale after more than 3 days measured from local now. Example: 3 days 1 hour ago
                // gives TotalDays of about 3.04, which is greater than 3, so the value is old.
                return (DateTime.Now - Meter.LastDayValueTimestamp.Value).TotalDays > 3;
            }
        }

        public bool IsDayPollingNotOld
        {
            get
            {
                // A timestamp is enough when the kind is not required, because IsDayPollingOld is
                // then false and this returns true.
                if (Meter.LastDayValueTimestamp == null) return false;
                return !IsDayPollingOld;
            }
        }

        public bool IsNoDayPollingDone
        {
            get
            {
                // Only a required kind can count as never polled.
                if (!Meter.DayValueRequired) return false;
                return !Meter.LastDayValueTimestamp.HasValue;
            }
        }

        public string GetDayPollingDate
        {
            get
            {
                // Shows "-" when the kind is not required or has no timestamp. The date is
                // formatted without time.
                if (Meter.DayValueRequired == false
                    || !Meter.LastDayValueTimestamp.HasValue) return "-";
                return Meter.LastDayValueTimestamp.Value.ToString("yyyy.MM.dd");
            }
        }
        
        public string GetEventsPollingDate
        {
            get
            {
                // Produces the same text as GetEventPollingDate.
                if (Meter.EventsRequired == false
                    || !Meter.LastEventsTimestamp.HasValue) return "-";
                return Meter.LastEventsTimestamp.Value.ToString("yyyy.MM.dd HH:mm");
            }
        }

        public bool IsHourPollingOld
        {
            get
            {
                if (!Meter.HourValueRequired) return false;
                if (!Meter.LastHourValueTimestamp.HasValue) return false;
                // Hour values use the same 3-day threshold as day values, not an hourly one.
                return (DateTime.Now - Meter.LastHourValueTimestamp.Value).TotalDays > 3;
            }
        }

        public bool IsHourPollingNotOld
        {
            get
            {
                if (Meter.LastHourValueTimestamp == null) return false;
                return !IsHourPollingOld;
            }
        }

        public bool IsNoHourPollingDone
        {
            get
            {
                if (!Meter.HourValueRequired) return false;
                return !Meter.LastHourValueTimestamp.HasValue;
            }
        }

        public string GetHourPollingDate
        {
            get
            {
                if (Meter.HourValueRequired == false
                    || !Meter.LastHourValueTimestamp.HasValue) return "-";
                return Meter.LastHourValueTimestamp.Value.ToString("yyyy.MM.dd HH:mm");
            }
        }

        public bool IsIntervalPollingOld
        {
            get
            {
                if (!Meter.IntervalValueRequired) return false;
                if (!Meter.LastIntervalValueTimestamp.HasValue) return false;
                // Interval values go stale after 30 * 60 = 1800 seconds. Example: a value 31
                // minutes ago gives 1860 seconds, so it is old.
                return (DateTime.Now - Meter.LastIntervalValueTimestamp.Value).TotalSeconds > 30 * 60;
            }
        }

        public bool IsIntervalPollingNotOld
        {
            get
            {
                if (Meter.LastIntervalValueTimestamp == null) return false;
                return !IsIntervalPollingOld;
            }
        }

        public bool IsNoIntervalPollingDone
        {
            get
            {
                if (!Meter.IntervalValueRequired) return false;
                return !Meter.LastIntervalValueTimestamp.HasValue;
            }
        }

        public string GetIntervalPollingDate
        {
            get
            {
                if (Meter.IntervalValueRequired == false
                    || !Meter.LastIntervalValueTimestamp.HasValue) return "-";
                // Seconds are shown here, matching the 30-minute staleness window.
                return Meter.LastIntervalValueTimestamp.Value.ToString("yyyy.MM.dd HH:mm:ss");
            }
        }

        public bool IsCurrentPollingOld
        {
            get
            {
                if (!Meter.CurrentValueRequired) return false;
                if (!Meter.LastCurrentValueTimestamp.HasValue) return false;
                // Current values use the 3-day threshold.
                return (DateTime.Now - Meter.LastCurrentValueTimestamp.Value).TotalDays > 3;
            }
        }

        public bool IsCurrentPollingNotOld
        {
            get
            {
                if (Meter.LastCurrentValueTimestamp == null) return false;
                return !IsCurrentPollingOld;
            }
        }

        public bool IsNoCurrentPollingDone
        {
            get
            {
                if (!Meter.CurrentValueRequired) return false;
                return !Meter.LastCurrentValueTimestamp.HasValue;
            }
        }

        public string GetCurrentPollingDate
        {
            get
            {
                if (Meter.CurrentValueRequired == false
                    || !Meter.LastCurrentValueTimestamp.HasValue) return "-";
                return Meter.LastCurrentValueTimestamp.Value.ToString("yyyy.MM.dd HH:mm");
            }
        }

        public bool IsEventPollingOld
        {
            get
            {
                if (!Meter.EventsRequired) return false;
                if (!Meter.LastEventsTimestamp.HasValue) return false;
                // Events use the 3-day threshold.
                return (DateTime.Now - Meter.LastEventsTimestamp.Value).TotalDays > 3;
            }
        }

        public bool IsEventPollingNotOld
        {
            get
            {
                if (Meter.LastEventsTimestamp == null) return false;
                return !IsEventPollingOld;
            }
        }

        public bool IsNoEventPollingDone
        {
            get
            {
                if (!Meter.EventsRequired) return false;
                return !Meter.LastEventsTimestamp.HasValue;
            }
        }

        public string GetEventPollingDate
        {
            get
            {
                if (Meter.EventsRequired == false
                    || !Meter.LastEventsTimestamp.HasValue) return "-";
                return Meter.LastEventsTimestamp.Value.ToString("yyyy.MM.dd HH:mm");
            }
        }

        public bool IsMonthPollingOld
        {
            get
            {
                if (!Meter.MonthValueRequired) return false;
                if (!Meter.LastMonthValueTimestamp.HasValue) return false;
                var d = Meter.LastMonthValueTimestamp.Value;
                var now = DateTime.Now;
                // Counts calendar months and ignores days. Across a year end, a value from
                // December read in January gives 1*12 + (1 - 12) = 1.
                int monthsDiff = (now.Year - d.Year) * 12 + (now.Month - d.Month);

                // During the first three days of a month one extra month is tolerated. Example:
                // now in March with the last value in January gives monthsDiff 2, which is not old
                // on day 2 but old from day 4.
                if (now.Day < 4)
                    return monthsDiff > 2;
                return monthsDiff > 1;
            }
        }

        public bool IsMonthPollingNotOld
        {
            get
            {
                if (Meter.LastMonthValueTimestamp == null) return false;
                return !IsMonthPollingOld;
            }
        }

        public bool IsNoMonthPollingDone
        {
            get
            {
                if (!Meter.MonthValueRequired) return false;
                return !Meter.LastMonthValueTimestamp.HasValue;
            }
        }

        public string GetMonthPollingDate
        {
            get
            {
                if (Meter.MonthValueRequired == false
                    || !Meter.LastMonthValueTimestamp.HasValue) return "-";
                // Only year and month are shown.
                return Meter.LastMonthValueTimestamp.Value.ToString("yyyy.MM");
            }
        }

        /// <summary>
        /// All the polling properties dereference Meter without a null check; only Description
        /// tolerates a null Meter.
        /// </summary>
        public Meter Meter { get; set; }

        public string Description
        {
            get
            {
                // Joins the address full name and the meter description with " - ". Without an
                // address only the meter description appears, and with a null Meter the result is
                // an empty string.
                var desc = "";
                if (Meter != null && Meter.Address != null)
                {
                    desc += Meter.Address.FullName;
                }

                if (Meter != null)
                {
                    if (desc != "")
                        desc += " - ";
                    desc += Meter.Description;
                }

                return desc;
            }
        }

        /// <summary>
        /// Keeps event subscribers out of the serialized data of this [Serializable] class.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
