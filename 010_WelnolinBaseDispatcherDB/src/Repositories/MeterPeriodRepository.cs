/*
 * Reads a meter's periods, ordered by their start time, from the dispatcher database. Each method
 * opens and disposes of its own context from the factory.
 */
using Welnolin.Base.Dispatcher.DB.Repositories.Base;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.IRepositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welnolin.Base.Dispatcher.DB.Repositories
{
    public class MeterPeriodRepository : BaseEntityRepository<MeterPeriod>, IMeterPeriodRepository
    {
        public MeterPeriodRepository(MetersDispatcherContextFactory metersDispatcherContextFactory) : base(metersDispatcherContextFactory)
        {
        }

        public List<MeterPeriod> FindAllByMeterAndPeriod(Meter meter, DateTime? startDate, DateTime? endDate)
        {
            using (var db = this._metersDispatcherContextFactory.CreateInstance())
            {
                // If startDate or endDate is null, the comparison is false, so the query returns
                // no rows.
                return db.MeterPeriod.Where(x => x.MeterId == meter.Id && x.PeriodStart >= startDate && x.PeriodStart <= endDate)
                    .OrderBy(x => x.PeriodStart)
                    .ToList();
            }
        }

        public List<MeterPeriod> FindAllByMeterAndPeriodsWithStartingPeriod(Meter meter, DateTime startDate, DateTime endDate)
        {
            using (var db = this._metersDispatcherContextFactory.CreateInstance())
            {
                // Takes the periods that start inside the range. Then, at index 0, it adds the
                // latest period that starts before startDate, which is the one still running when
                // the range opens. For example, with starts on days 1, 15 and 20 and a range from
                // day 10 to day 25, the result is day 1, then day 15, then day 20.
                var result = db.MeterPeriod.Where(x => x.MeterId == meter.Id && x.PeriodStart >= startDate && x.PeriodStart <= endDate)
                    .OrderBy(x => x.PeriodStart)
                    .ToList();
                var startingPeriod = db.MeterPeriod.Where(x => x.MeterId == meter.Id && x.PeriodStart < startDate)
                    .OrderByDescending(x => x.PeriodStart)
                    .FirstOrDefault();
                if (startingPeriod != null)
                {
                    result.Insert(0, startingPeriod);
                }
                return result;
                
            }
        }

        public MeterPeriod FindFirstPeriodAfterGivenPeriod(Meter meter, DateTime dateRangeEnd)
        {
            using (var db = this._metersDispatcherContextFactory.CreateInstance())
            {
                // Only periods starting strictly after dateRangeEnd count, so one that starts
                // exactly then is skipped. Returns null when no period follows.
                return db.MeterPeriod.Where(x => x.MeterId == meter.Id && x.PeriodStart > dateRangeEnd)
                    .OrderBy(x => x.PeriodStart)
                    .FirstOrDefault(x => x.MeterId == meter.Id);
            }
        }
    }
}
