/*
 * Holds what is known about one device between exchanges: a work/pause state string whose every
 * assignment raises a matching event, archive start dates, checkout hour and day, serial number
 * and flags. The device clock is stored once together with the local time of storing, then
 * projected forward on each read. The four archive end dates are derived from that projected time
 * and fall back to DateTime.MaxValue when no device time is stored. Clean returns to the unknown
 * state and clears dates and checkout settings, but keeps the serial number, interval and flags.
 */
using System;
using System.Collections.Generic;
using Welnolin.M2M.Base.Protocols.Base;

namespace Welnolin.M2M.Tbk.TbkProtocol
{
	public class TbkDeviceState : IDeviceState
	{

		public event EventHandler DeviceStatusPauseEventHandler;
        public event EventHandler DeviceStatusWorkEventHandler;
        public event EventHandler DeviceStatusUnknownEventHandler;

		public const String Unknown = "Unknown";
		public const String Pause = "Pause";
        public const String Work = "Work";

		/// <summary>
		/// These two fields are set and cleared together by the CurrentDateTime setter, so the
		/// stamp has a value whenever the device time has one.
		/// </summary>
		private DateTime? _readCurrentDateTimeStamp;
		private DateTime? _readedCurrentDate;

		private String _state;

		public String State
		{
			get { return _state; }
			// The matching event is raised on every assignment, even when the value is unchanged.
			// Each event gets null event arguments. Strings other than the three constants
			// (compared case-sensitively) raise nothing.
			set
			{
				_state = value;
				if (_state == TbkDeviceState.Pause)
				{
					if (DeviceStatusPauseEventHandler != null)
					{
						DeviceStatusPauseEventHandler(this, null);
					}
				}
				else if (_state == TbkDeviceState.Work)
				{
					if (DeviceStatusWorkEventHandler != null)
					{
						DeviceStatusWorkEventHandler(this, null);
					}
				}
				else if (_state == TbkDeviceState.Unknown)
				{
					if (DeviceStatusUnknownEventHandler != null)
					{
						DeviceStatusUnknownEventHandler(this, null);
					}
				}
			}
		}
        /// <summary>
        /// Интервал архивизации
        /// </summary>
        public Int32 Interval
        {
            get;
            set;
        }
        /// <summary>
        /// Дата начала архивизации за интервалы
        /// </summary>
        public DateTime? IntervalArchiveStartDate
        {
            get;
            set;
        }
        /// <summary>
        /// Дата начала архивизации за часы
        /// </summary>
        public DateTime? HourArchiveStartDate
        {
            get;
            set;
        }
        /// <summary>
        /// Дата начала архивизации за сутки
        /// </summary>
        public DateTime? DayArchiveStartDate
        {
            get;
            set;
        }
        /// <summary>
        /// Дата начала архивизации за месяца
        /// </summary>
        public DateTime? MonthArchiveStartDate
        {
            get;
            set;
        }
        /// <summary>
        /// Час снятия архивов
        /// </summary>
        public Int32? CheckoutHour
        {
            get;
            set;
        }
        /// <summary>
        /// День снятия архивов
        /// </summary>
        public Int32? CheckoutDay
        {
            get;
            set;
        }

		public DateTime? CurrentDateTime
		{
			get
			{
				if (_readedCurrentDate.HasValue)
				{
					// Adds the local time elapsed since the device time was stored. For example,
					// device time 10:00:00 stored when the local clock read 12:00:00 and read back
					// at 12:00:30 gives 10:00:30.
					TimeSpan currentSpan = DateTime.Now - _readCurrentDateTimeStamp.Value;
					return _readedCurrentDate.Value.AddMilliseconds(currentSpan.TotalMilliseconds);
				}

				return null;
			}
			set
			{
				// A null clears both the device time and its stamp; a value records DateTime.Now
				// as the stamp.
				if (!value.HasValue)
				{
					_readedCurrentDate = null;
					_readCurrentDateTimeStamp = null;
				}
				else
				{
					_readedCurrentDate = value.Value;
					_readCurrentDateTimeStamp = DateTime.Now;
				}
			}
		}
		/// <summary>
		/// Конец архива за интервалы
		/// </summary>
		public DateTime? IntervalArchiveEndDate
		{
			// Returns the projected device time one second earlier. With no device time it returns
			// DateTime.MaxValue rather than null, and setting this property throws.
			get
			{
				if (this.CurrentDateTime.HasValue)
				{
                    return this.CurrentDateTime.Value.AddSeconds(-1);
				}
				return DateTime.MaxValue;
			}
			set
			{
				throw new NotImplementedException();
			}
		}
		/// <summary>
		/// Конец архива за часы
		/// </summary>
		public DateTime? HourArchiveEndDate
		{
			// Returns the projected device time one hour earlier, or DateTime.MaxValue when no
			// device time is stored.
			get
			{
				if (this.CurrentDateTime.HasValue)
				{
                    return this.CurrentDateTime.Value.AddHours(-1);
				}
				return DateTime.MaxValue;
			}
			set
			{
				throw new NotImplementedException();
			}
		}
		/// <summary>
		/// Конец архива за сутки
		/// </summary>
		public DateTime? DayArchiveEndDate
		{
			// Before the checkout hour, the previous day is treated as not yet closed. With
			// CheckoutHour 2, a device time of 01:15 gives two days back, while 02:00 or later
			// gives one day back. With no checkout hour it always goes back one day.
			get
			{
				if (this.CurrentDateTime.HasValue)
				{
					if (this.CheckoutHour != null)
					{
						if (this.CurrentDateTime.Value.Hour >= this.CheckoutHour.GetValueOrDefault())
						{
							return CurrentDateTime.Value.AddDays(-1);
						}
						return CurrentDateTime.Value.AddDays(-2);
					}
					return CurrentDateTime.Value.AddDays(-1);
				}
				return DateTime.MaxValue;
			}
			set
			{
				throw new NotImplementedException();
			}
		}
		/// <summary>
		/// Конец архива за месяца
		/// </summary>
		public DateTime? MonthArchiveEndDate
		{
			// The two-month step applies only when both CheckoutHour and CheckoutDay are set.
			// Otherwise it goes back one month. With CheckoutDay 5 and CheckoutHour 2, day 5 at
			// 01:00 gives two months back, while day 5 at 02:00 or day 6 gives one.
			get
			{
				if (this.CurrentDateTime.HasValue)
				{
					if (CheckoutHour != null)
					{
						if (CheckoutDay != null)
						{
							if ((CurrentDateTime.Value.Day > CheckoutDay.GetValueOrDefault())
								|| (CurrentDateTime.Value.Day == CheckoutDay.GetValueOrDefault() 
									&& CurrentDateTime.Value.Hour >= CheckoutHour.GetValueOrDefault()))
							{
								// AddMonths clamps the day to the length of the target month, so
								// the 31st going back into a 30-day month lands on the 30th.
								return CurrentDateTime.Value.AddMonths(-1);
							}
							return CurrentDateTime.Value.AddMonths(-2);
						}
					}

					return CurrentDateTime.Value.AddMonths(-1);
				}
				return DateTime.MaxValue;
			}
			set
			{
				throw new NotImplementedException();
			}
		}
		/// <summary>
		/// Время на ПКЭ при чтении текущего времени
		/// </summary>
		public DateTime? ReadCurrentDateTimeStamp
		{
			// This is the local time at which CurrentDateTime was last set; only that setter
			// changes it.
			get { return this._readCurrentDateTimeStamp; }
			set { throw new NotImplementedException(); }
		}
		/// <summary>
		/// Считанно время с ПСЭ
		/// </summary>
		public DateTime? ReadedCurrentDate
		{
			// Returns the device time exactly as stored, without the forward projection that
			// CurrentDateTime applies.
			get { return this._readedCurrentDate; }
			set { throw new NotImplementedException(); }
		}
		
		/// <summary>
		/// These defaults are captured once when the type's static members are initialized and are
		/// not refreshed. They can be reassigned only from within this assembly, and nothing in
		/// this class reads them.
		/// </summary>
		public static DateTime? DefaultIntervalArchiveStartDate { get; internal set; } = DateTime.Now;
		public static DateTime? DefaultHourArchiveStartDate { get; internal set; } = DateTime.Now;
		public static DateTime? DefaultDayArchiveStartDate { get; internal set; } = DateTime.Now;
		public static DateTime? DefaultMonthArchiveStartDate { get; internal set; } = DateTime.Now;
		public static int? DefaultCheckoutHour { get; internal set; } = 0;
		public static int? DefaultCheckoutDay { get; internal set; } = 1;
		public static DateTime? DefaultCurrentDateTime { get; internal set; } = DateTime.Now;

		/// <summary>
		/// Серийный номер
		/// </summary>
		public String Serial
        {
            get;
            set;
		}
        /// <summary>
		/// Используется ли установленная по умолчанию дата начала архива
		/// </summary>
		public bool IsDefaultDayStartDateSet
		{
			get;
			set;
		}
		/// <summary>
		/// Используется ли установленная по умолчанию дата начала архива
		/// </summary>
		public bool IsDefaultMonthStartDateSet
		{
			get;
			set;
		}
		/// <summary>
		/// Используется ли установленная по умолчанию дата начала архива
		/// </summary>
		public bool IsDefaultHourStartDateSet
		{
			get;
			set;
		}
		/// <summary>
		/// Используется ли установленная по умолчанию дата начала архива
		/// </summary>
		public bool IsDefaultIntervalStartDateSet
		{
			get;
			set;
		}

        public bool IsHaveInterval
        {
            get;
            set;
        }
        
        /// <summary>
        /// Setting State raises the Unknown event before the fields are cleared. Once
        /// CurrentDateTime is null, all four end dates return DateTime.MaxValue. Interval, Serial,
        /// IsHaveInterval and the IsDefault flags keep their values.
        /// </summary>
        public void Clean()
        {
            this.State = TbkDeviceState.Unknown;
            this.IntervalArchiveStartDate = null;
            this.HourArchiveStartDate = null;
            this.DayArchiveStartDate = null;
            this.MonthArchiveStartDate = null;
            this.CheckoutHour = null;
            this.CheckoutDay = null;
            this.CurrentDateTime = null;
        }
    }
}
