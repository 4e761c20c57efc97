using System;

namespace Welnolin.M2M.Base.Protocols.Base
{
	/// <summary>
	/// Device mode, clock, archive bounds and serial as last read from the device.
	/// </summary>
	public interface IDeviceState
	{
		string State { get; set; }

		int Interval { get; set; }

		bool IsHaveInterval { get; set; }

		DateTime? CurrentDateTime { get; set; }

		DateTime? IntervalArchiveStartDate { get; set; }

		DateTime? HourArchiveStartDate { get; set; }

		DateTime? DayArchiveStartDate { get; set; }

		DateTime? MonthArchiveStartDate { get; set; }

		DateTime? IntervalArchiveEndDate { get; }

		DateTime? HourArchiveEndDate { get; }

		DateTime? DayArchiveEndDate { get; }

		DateTime? MonthArchiveEndDate { get; }

		bool IsDefaultIntervalStartDateSet { get; set; }

		bool IsDefaultHourStartDateSet { get; set; }

		bool IsDefaultDayStartDateSet { get; set; }

		bool IsDefaultMonthStartDateSet { get; set; }

		int? CheckoutHour { get; set; }

		int? CheckoutDay { get; set; }

		string Serial { get; set; }

		DateTime? ReadCurrentDateTimeStamp { get; }

		DateTime? ReadedCurrentDate { get; }

		void Clean();
	}
}
