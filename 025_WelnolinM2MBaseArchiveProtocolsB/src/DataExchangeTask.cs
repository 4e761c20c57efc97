/*
 * A property bag describing one data-exchange job: the meter, device and address, the date range
 * with its start-only and whole-archive flags, the value type and events depth, and status and
 * success or fail outcome fields. It holds no logic.
 */
using System;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;

namespace Welnolin.M2M.Base.ArchiveProtocols.Base
{
    public class DataExchangeTask
    {
        public Meter Meter { get; set; }
        public Device Device { get; set; }
        public Address Address { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool IsStartingFrom { get; set; }
        public bool IsAllArchiveRequired { get; set; }
        public MeterValueType MeterValueType { get; set; }
        public int EventsDeep { get; set; }
        public String Status { get; set; }
        public bool Success { get; set; }
        public bool Fail { get; set; }
    }
}
