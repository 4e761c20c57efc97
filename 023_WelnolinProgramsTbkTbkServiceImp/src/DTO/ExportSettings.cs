using System;
using System.Linq;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.Base.Tool.ProjectInterfaces.ViewModels;
using Welnolin.Programs.Tbk.TbkService.TbkProject.DTO;

namespace Welnolin.Programs.Tbk.TbkService.ImportExport.DTO
{
    /// <summary>
    /// What the export reads from the device into the project: parameters by access level as in
    /// ImportSettings (user level on by default), the archives and their periods, index arrays and
    /// the events to the given index depth.
    /// </summary>
    public class ExportSettings : ImportSettings
    {
        public ExportSettings(DateTime? deviceNow, Project project)
        {
            InUser = true;
            OutUser = true;
            IndexArray = true;
            DateTime now = deviceNow ?? DateTime.Now;
            HourPeriod = NowPeriod(now);
            DayPeriod = NowPeriod(now);
            MonthPeriod = NowPeriod(now);
            IntervalPeriod = NowPeriod(now);
            AvailableHourPeriod = NowPeriod(now);
            AvailableDayPeriod = NowPeriod(now);
            AvailableMonthPeriod = NowPeriod(now);
            AvailableIntervalPeriod = NowPeriod(now);

            var eventsGroup = project?.ParamGroups.FirstOrDefault(g => g.GroupType == GroupType.EVENTS);
            Events = eventsGroup != null;
            EventsIndexDepth = eventsGroup?.Parameters.Cast<ValueParam>().Max(p => p.Dimensions) ?? 0;
        }

        public bool ArchiveHour { get; set; }
        public bool ArchiveDay { get; set; }
        public bool ArchiveMonth { get; set; }
        public bool ArchiveInterval { get; set; }

        public bool HasHourArchive { get; set; }
        public bool HasDayArchive { get; set; }
        public bool HasMonthArchive { get; set; }
        public bool HasIntervalArchive { get; set; }

        public PeriodViewModel HourPeriod { get; set; }
        public PeriodViewModel DayPeriod { get; set; }
        public PeriodViewModel MonthPeriod { get; set; }
        public PeriodViewModel IntervalPeriod { get; set; }

        public PeriodViewModel AvailableHourPeriod { get; set; }
        public PeriodViewModel AvailableDayPeriod { get; set; }
        public PeriodViewModel AvailableMonthPeriod { get; set; }
        public PeriodViewModel AvailableIntervalPeriod { get; set; }

        /// <summary>
        /// Archives and events are read to their full depth on the device.
        /// </summary>
        public bool AllDeep { get; set; }

        public bool Events { get; set; }

        /// <summary>
        /// How many events are read, from the newest (index 0) on.
        /// </summary>
        public int EventsIndexDepth { get; set; }

        /// <summary>
        /// Events older than this date are not read; null reads them to EventsIndexDepth.
        /// </summary>
        public DateTime? EventsDateTimeDepth { get; set; }

        public bool IndexArray { get; set; }

        private static PeriodViewModel NowPeriod(DateTime now)
        {
            return new PeriodViewModel { FullStartDate = now, FullEndDate = now };
        }

        public DateTime? GetEventsDateTimeDepth()
        {
            return EventsDateTimeDepth;
        }
    }
}
