/*
 * Holds an editable start/end period for WPF binding, storing each end's calendar day apart from
 * separate hour, minute and second fields. The StartDate and EndDate getters rebuild a full
 * DateTime from the stored day plus those fields. The setters and the Full… and …AndHour variants
 * decide which parts of an incoming value are kept. Preset methods such as SetToLastWeek fill both
 * ends from DateTime.Now, capping the end at MaxDate through GetCorrectMaxDate. Every property
 * setter raises PropertyChanged only under its own name.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Welnolin.WpfCommon.MVVM
{
    public class BasePeriodViewModel : INotifyPropertyChanged
    {
        private DateTime? _endDate;
        private int _endHour;
        private int _endMinute;
        private int _endSecond;
        private DateTime? _startDate;
        private int _startHour;
        private int _startMinute;
        private int _startSecond;
        private int _interval;
        private int _minutesIncrement;
        private int _secondsIncrement;
        private DateTime? _maxDate;

        public BasePeriodViewModel(DateTime startDate, DateTime endDate)
        {
            // These defaults are overwritten by the parameters below. Interval stays 0.
            _endDate = DateTime.Now.AddHours(-1);
            _endHour = DateTime.Now.AddHours(-1).Hour;
            _endMinute = DateTime.Now.AddMinutes(-1).Minute;
            _endSecond = DateTime.Now.AddSeconds(-1).Second;
            _startDate = DateTime.Now.AddDays(-7);
            _minutesIncrement = 1;
            _secondsIncrement = 1;

            _startDate = startDate;
            _endDate = endDate;
            _startHour = startDate.Hour;
            _endHour = endDate.Hour;
            _startMinute = startDate.Minute;
            _endMinute = endDate.Minute;
            _startSecond = startDate.Second;
            _endSecond = endDate.Second;
        }

        public BasePeriodViewModel()
        {
            // End fields come from separate clock reads. At 10:30:15 the end is today at 09:29:14.
            // Start is seven days ago, and because the start time fields are 0 it reads as
            // midnight.
            _endDate = DateTime.Now.AddHours(-1);
            _endHour = DateTime.Now.AddHours(-1).Hour;
            _endMinute = DateTime.Now.AddMinutes(-1).Minute;
            _endSecond = DateTime.Now.AddSeconds(-1).Second;
            _startDate = DateTime.Now.AddDays(-7);
            _minutesIncrement = 1;
            _secondsIncrement = 1;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public DateTime? StartDate
        {
            // The stored value's time of day is ignored. DateTime's constructor throws
            // ArgumentOutOfRangeException if a time field is outside its range, for example
            // StartHour 24.
            get => _startDate.HasValue
                ? new DateTime(_startDate.Value.Year, _startDate.Value.Month, _startDate.Value.Day, StartHour,
                    StartMinute, StartSecond)
                : default(DateTime?);
            set
            {
                // Only the day of value is kept. Its time is replaced by the current StartHour,
                // StartMinute and StartSecond, which are not changed here.
                if(value != null)
                    _startDate = new DateTime(value.Value.Year, value.Value.Month,
                        value.Value.Day, StartHour, StartMinute, StartSecond);
                else
                    _startDate = null;
                OnPropertyChanged();
            }
        }

        public DateTime? StartDateAndHour
        {
            get => StartDate;

            set
            {
                // StartHour is set before StartDate so that the new hour is used when the day is
                // stored.
                if(value != null)
                    StartHour = value.Value.Hour;
                StartDate = value;
            }
        }

        public DateTime? FullStartDate
        {
            get => StartDate;
            set
            {
                if (value != null)
                {
                    StartHour = value.Value.Hour;
                    StartMinute = value.Value.Minute;
                    StartSecond = value.Value.Second;
                }
                StartDate = value;
            }
        }

        /// <summary>
        /// Unlike StartDate, the setter copies the incoming time of day into EndHour, EndMinute and
        /// EndSecond. The sub-second part is dropped.
        /// </summary>
        public DateTime? EndDate
        {
            get => _endDate.HasValue
                ? new DateTime(_endDate.Value.Year, _endDate.Value.Month, _endDate.Value.Day, EndHour, EndMinute,
                    EndSecond)
                : default(DateTime?);
            set
            {
                if(value != null)
                {
                    _endDate = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day,
                        value.Value.Hour,
                        value.Value.Minute, value.Value.Second);
                    EndHour = value.Value.Hour;
                    EndMinute = value.Value.Minute;
                    EndSecond = value.Value.Second;
                }
                else
                    _endDate = null;
                OnPropertyChanged();
            }
        }

        public DateTime? EndDateAndHour
        {
            get => EndDate;
            set
            {
                if (value != null)
                    EndHour = value.Value.Hour;
                EndDate = value;
            }
        }

        public DateTime? FullEndDate
        {
            get => EndDate;
            set
            {
                if (value != null)
                {
                    EndHour = value.Value.Hour;
                    EndMinute = value.Value.Minute;
                    EndSecond = value.Value.Second;
                }
                EndDate = value;
            }
        }

        public int StartHour
        {
            get => _startHour;
            set
            {
                _startHour = value;
                // Only "StartHour" is announced. Bindings on StartDate are not told that its
                // rebuilt value has changed.
                OnPropertyChanged();
            }
        }

        public int Interval
        {
            get => _interval;
            set
            {
                _interval = value;
                OnPropertyChanged();
            }
        }

        public int MinutesIncrement
        {
            get => _minutesIncrement;
            set
            {
                _minutesIncrement = value;
                OnPropertyChanged();
            }
        }

        public int SecondsIncrement
        {
            get => _secondsIncrement;
            set
            {
                _secondsIncrement = value;
                OnPropertyChanged();
            }
        }

        public int EndHour
        {
            get => _endHour;
            set
            {
                _endHour = value;
                OnPropertyChanged();
            }
        }

        public int StartMinute
        {
            get => _startMinute;
            set
            {
                _startMinute = value;
                OnPropertyChanged();
            }
        }

        public int EndMinute
        {
            get => _endMinute;
            set
            {
                _endMinute = value;
                OnPropertyChanged();
            }
        }

        public int StartSecond
        {
            get => _startSecond;
            set
            {
                _startSecond = value;
                OnPropertyChanged();
            }
        }

        public int EndSecond
        {
            get => _endSecond;
            set
            {
                _endSecond = value;
                OnPropertyChanged();
            }
        }

        public DateTime MaxDate
        {
            // When never set, each read returns a fresh DateTime.Now. The setter raises no
            // PropertyChanged.
            get => _maxDate == null ? DateTime.Now : _maxDate.Value;
            set => _maxDate = value;
        }

        public void SetToToday()
        {
            // The day is stored with the old start time of day, and GetCorrectMaxDate compares
            // against that value. The start time fields are zeroed only afterwards, so StartDate's
            // change notice is raised before the zeroing.
            StartDate = DateTime.Now;
            var endTime = GetCorrectMaxDate(StartDate.Value);
            // EndDate also sets EndHour from endTime, so both lines leave the same hour.
            EndHour = endTime.Hour;
            EndDate = endTime;
            StartHour = 0;
            StartMinute = 0;
            StartSecond = 0;
        }

        public void SetToTwoLastDays()
        {
            StartDate = DateTime.Now.AddDays(-2);
            var endTime = GetCorrectMaxDate(StartDate.Value);
            EndHour = endTime.Hour;
            EndDate = endTime;
            StartHour = 0;
            StartMinute = 0;
            StartSecond = 0;
        }

        public void SetToLastWeek()
        {
            StartDate = DateTime.Now.AddDays(-7);
            var endTime = GetCorrectMaxDate(StartDate.Value);
            EndHour = endTime.Hour;
            EndDate = endTime;
            StartHour = 0;
            StartMinute = 0;
            StartSecond = 0;
        }

        public void SetToTwoLastWeeks()
        {
            StartDate = DateTime.Now.AddDays(-14);
            var endTime = GetCorrectMaxDate(StartDate.Value);
            EndHour = endTime.Hour;
            EndDate = endTime;
            StartHour = 0;
            StartMinute = 0;
            StartSecond = 0;
        }

        public void SetToLast30Days()
        {
            StartDate = DateTime.Now.AddDays(-30);
            var endTime = GetCorrectMaxDate(StartDate.Value);
            EndHour = endTime.Hour;
            EndDate = endTime;
            StartHour = 0;
            StartMinute = 0;
            StartSecond = 0;
        }
        public void SetToLast31Days()
        {
            StartDate = DateTime.Now.AddDays(-31);
            var endTime = GetCorrectMaxDate(StartDate.Value);
            EndHour = endTime.Hour;
            EndDate = endTime;
            StartHour = 0;
            StartMinute = 0;
            StartSecond = 0;
        }

        public void SetToMonthBegining()
        {
            // The first of the current month. The constructor's 00:00 is replaced by the start
            // time fields until they are zeroed below.
            StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            var endTime = GetCorrectMaxDate(StartDate.Value);
            EndHour = endTime.Hour;
            EndDate = endTime;
            StartHour = 0;
            StartMinute = 0;
            StartSecond = 0;
        }

        public void SetToHalfYear()
        {
            // Counts back six months to the first of that month. Run on 15 August, the start is 1
            // February.
            DateTime actual = DateTime.Now.AddMonths(-6);
            StartDate = new DateTime(actual.Year, actual.Month, 1);
            var endTime = GetCorrectMaxDate(StartDate.Value);
            EndHour = endTime.Hour;
            EndDate = endTime;
            StartHour = 0;
            StartMinute = 0;
            StartSecond = 0;
        }

        public void SetToYear()
        {
            DateTime actual = DateTime.Now.AddYears(-1);
            StartDate = new DateTime(actual.Year, actual.Month, 1);
            var endTime = GetCorrectMaxDate(StartDate.Value);
            EndHour = endTime.Hour;
            EndDate = endTime;
            StartHour = 0;
            StartMinute = 0;
            StartSecond = 0;
        }

        public void SetToLastMonth()
        {
            DateTime actual = DateTime.Now.AddMonths(-1);
            StartDate = new DateTime(actual.Year, actual.Month, 1);
            // The first of the next month minus one tick is the last instant of the previous
            // month. In March this gives 28 or 29 February at 23:59:59 once the setter drops the
            // fraction. StartMinute and StartSecond are not reset here, and MaxDate is not
            // applied.
            EndDate = new DateTime(actual.Year, actual.Month, 1).AddMonths(1).AddTicks(-1);
            StartHour = 0;
            EndHour = 23;
            EndMinute = 59;
            EndSecond = 59;
        }

        public void CopyValues(BasePeriodViewModel period)
        {
            // Setting StartDate first stores the copied day with this instance's time fields. The
            // field copies that follow make StartDate read exactly as the source's. A null period
            // throws NullReferenceException.
            StartDate = period.StartDate;
            StartHour = period.StartHour;
            StartMinute = period.StartMinute;
            StartSecond = period.StartSecond;

            EndDate = period.EndDate;
            EndHour = period.EndHour;
            EndMinute = period.EndMinute;
            EndSecond = period.EndSecond;
        }

        public DateTime GetCorrectMaxDate(DateTime startDate)
        {
            // When MaxDate lies before the start, for example a MaxDate set yesterday while the
            // start is today, the end falls back to the current time. Otherwise MaxDate is
            // returned, which is itself DateTime.Now when unset.
            if (MaxDate < startDate) 
                return DateTime.Now;

            return MaxDate;
        }
    }
}
