/*
 * Plain container for the result of one device read: a current value, lists of hour, interval, day
 * and month archive values, events, and device identity fields. It has no logic of its own.
 */
using System;
using System.Collections.Generic;

namespace Welnolin.M2M.Base.ArchiveProtocols.Base.Model
{
    public class ArchiveDeviceData
    {
        public Welnolin.Base.Dispatcher.Entities.MeterValue CurentMeterValue { get; set; }
        /// <summary>
        /// The lists start empty rather than null, so callers can add to them without a check; a
        /// setter can still replace one with null.
        /// </summary>
        public List<Welnolin.Base.Dispatcher.Entities.MeterValue> HourMeterValues { get; set; } = new List<Welnolin.Base.Dispatcher.Entities.MeterValue>();
        public List<Welnolin.Base.Dispatcher.Entities.MeterValue> IntervalMeterValues { get; set; } = new List<Welnolin.Base.Dispatcher.Entities.MeterValue>();
        public List<Welnolin.Base.Dispatcher.Entities.MeterValue> DayMeterValues { get; set; } = new List<Welnolin.Base.Dispatcher.Entities.MeterValue>();
        public List<Welnolin.Base.Dispatcher.Entities.MeterValue> MonthMeterValues { get; set; } = new List<Welnolin.Base.Dispatcher.Entities.MeterValue>();
        public List<Welnolin.Base.Dispatcher.Entities.MeterEvent> MeterEvents { get; set; } = new List<Welnolin.Base.Dispatcher.Entities.MeterEvent>();
        /// <summary>
        /// Both non-nullable timestamps default to the local time when the object is created, not
        /// when a read happens.
        /// </summary>
        public DateTime ReadCurrentDateTimeStamp { get; set; }  = DateTime.Now;
        /// <summary>
        /// Nullable, unlike the two timestamps around it; it stays null until something assigns it.
        /// </summary>
        public DateTime? MeterEventsLastReadTimeStamp { get; set; }

        public DateTime ReadedCurrentDate { get; set; } = DateTime.Now;

        public string SerialNumber { get; set; }
        public string ModelType { get; set; }
        public string Series { get; set; }
        public int CheckoutHour { get; set; }
        public int CheckoutDay { get; set; }
        
    }
}
