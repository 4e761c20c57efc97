/*
 * Counts how many archive periods of a given kind lie between a start date and the end date held
 * by the base view model, counting both ends.
 */
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.WpfCommon.MVVM;
using System;

namespace Welnolin.Base.Tool.ProjectInterfaces.ViewModels
{
    public class PeriodViewModel : BasePeriodViewModel
    {
        public int GetIntervals(ArchiveType archiveType, int intervalFromDevice, DateTime startDate)
        {
            // Both the StartDate and EndDate properties must be set, or the count is 0. The span
            // itself is measured from the startDate argument, not from StartDate.
            if(!EndDate.HasValue || !StartDate.HasValue)
            {
                return 0;
            }
            TimeSpan fullSpan = EndDate.Value - startDate;
            int intervals = 0;
            switch (archiveType)
            {
                case ArchiveType.HOUR:
                    intervals = (int)fullSpan.TotalHours;
                    break;
                case ArchiveType.DAY:
                    intervals = (int)fullSpan.TotalDays;
                    break;
                case ArchiveType.MONTH:
                    // Counts calendar months only and ignores days: January to March gives 2,
                    // which becomes 3 after the increment.
                    intervals = (EndDate.Value.Year - startDate.Year) * 12 + EndDate.Value.Month - startDate.Month;
                    break;
                case ArchiveType.INTERVAL:
                    // The cast happens before the integer division; for example, 3600 s / 300
                    // gives 12. An intervalFromDevice of 0 throws DivideByZeroException.
                    intervals = (int)fullSpan.TotalSeconds / intervalFromDevice;
                    break;
                case ArchiveType.MINUTES_30:
                    intervals = (int)fullSpan.TotalMinutes / 30;
                    break;
            }
            // Whole periods are truncated and then one is added so both ends count. For example,
            // HOUR from 10:00 to 13:30 gives 3 + 1 = 4, and NONE, which matches no case, gives 1.
            intervals++;
            return intervals;
        }
    }
}
