/*
 * Estimates a meter's present clock time from one earlier reading of that clock and the local time
 * when it was taken. From that estimate it works out end dates for interval, hour, day, month and
 * event archive reads. The day and month end dates are pushed back by one extra period until the
 * checkout hour or day has passed. If there is no meter clock reading, every end date is computed
 * from local DateTime.Now instead. The estimate is worked out again on every property read.
 */
using Welnolin.Base.Dispatcher.Entities.Enums;
using System;

namespace Welnolin.Base.Dispatcher.Entities.Utils
{
    public class MeterStateHelper
    {
        /// <summary>
        /// Both timestamps start at local now, so CurrentDateTime starts roughly at the local
        /// clock. The defaults are checkout at hour 0 on day 1.
        /// </summary>
        public MeterStateHelper()
        {
            ReadCurrentDateTimeStamp = DateTime.Now;
            ReadedCurrentDate = DateTime.Now;
            CheckoutHour = 0;
            CheckoutDay = 1;
        }

        /// <summary>
        /// readCurrentDateTimeStamp must be non-null whenever readedCurrentDate is, because
        /// CurrentDateTime casts it to DateTime.
        /// </summary>
        public MeterStateHelper(DateTime? readCurrentDateTimeStamp, DateTime? readedCurrentDate, int? checkoutHour, int? checkoutDay)
        {
            ReadCurrentDateTimeStamp = readCurrentDateTimeStamp;
            ReadedCurrentDate = readedCurrentDate;
            CheckoutHour = checkoutHour;
            CheckoutDay = checkoutDay;
        }

        private DateTime? ReadCurrentDateTimeStamp;
        private DateTime? ReadedCurrentDate;

        public int? CheckoutHour { get; set; }
        public int? CheckoutDay { get; set; }

        /// <summary>
        /// Adds the local time elapsed since the reading to the meter's clock value. For example, a
        /// meter read as 10:00:00 at local 12:00:00 gives 10:05:00 at local 12:05:00.
        /// </summary>
        public DateTime? CurrentDateTime
        {
            get
            {
                if (ReadedCurrentDate != null)
                {
                    var passed = DateTime.Now - (DateTime)ReadCurrentDateTimeStamp;
                    return ((DateTime)ReadedCurrentDate).AddMilliseconds(passed.TotalMilliseconds);
                }
                return null;
            }
        }
        public DateTime? IntervalArchiveEndDate
        {
            get
            {
                if (CurrentDateTime != null)
                {
                    return ((DateTime)CurrentDateTime).AddSeconds(-1);
                }
                return ((DateTime)DateTime.Now).AddSeconds(-1);
            }
        }
        public DateTime? HourArchiveEndDate
        {
            get
            {
                if (CurrentDateTime != null)
                {
                    return ((DateTime)CurrentDateTime).AddHours(-1);
                }
                return ((DateTime)DateTime.Now).AddHours(-1);
            }
        }
        /// <summary>
        /// If the meter hour has reached CheckoutHour, the end is one day back; otherwise it is two
        /// days back. With CheckoutHour 3, a meter time of 02:30 gives two days back and 04:00
        /// gives one.
        /// </summary>
        public DateTime? DayArchiveEndDate
        {
            get
            {
                if (CurrentDateTime != null)
                {
                    if (CheckoutHour != null)
                    {
                        if (((DateTime)CurrentDateTime).Hour >= CheckoutHour)
                        {
                            return ((DateTime)CurrentDateTime).AddDays(-1);
                        }
                        return ((DateTime)CurrentDateTime).AddDays(-2);
                    }
                    return ((DateTime)CurrentDateTime).AddDays(-1);
                }
                return ((DateTime)DateTime.Now).AddDays(-1);
            }
        }
        public DateTime? MonthArchiveEndDate
        {
            get
            {
                if (CurrentDateTime != null)
                {
                    if (CheckoutHour != null)
                    {
                        if (CheckoutDay != null)
                        {
                            // The checkout counts as passed once the day is later than
                            // CheckoutDay, or on that same day once the hour reaches CheckoutHour.
                            // With day 5 and hour 3, the 5th at 02:00 gives two months back and
                            // the 6th gives one.
                            if (((DateTime)CurrentDateTime).Day > CheckoutDay ||
                                (((DateTime)CurrentDateTime).Day == CheckoutDay &&
                                ((DateTime)CurrentDateTime).Hour >= CheckoutHour))
                            {
                                return ((DateTime)CurrentDateTime).AddMonths(-1);
                            }
                            return ((DateTime)CurrentDateTime).AddMonths(-2);
                        }
                    }
                    // Reached when either checkout value is null. Then the end is always one month
                    // back.
                    return ((DateTime)CurrentDateTime).AddMonths(-1);
                }
                return ((DateTime)DateTime.Now).AddMonths(-1);
            }
        }
        public DateTime EventsArchiveEndDate
        {
            get
            {
                if (CurrentDateTime != null)
                {
                    return ((DateTime)CurrentDateTime);
                }
                return ((DateTime)DateTime.Now);
            }
        }

        /// <summary>
        /// Unlike CurrentDateTime, this never returns null. It falls back to local now when there
        /// is no meter clock reading.
        /// </summary>
        public DateTime SafeCurrentDateTime
        {
            get
            {
                if (CurrentDateTime != null)
                {
                    return ((DateTime)CurrentDateTime);
                }
                return (DateTime.Now);
            }
        }
    }
}
