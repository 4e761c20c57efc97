using System;
using System.Collections.Generic;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.IRepositories.Base;

namespace Welnolin.Base.Dispatcher.IRepositories
{
    public interface IMeterPeriodRepository : IBaseEntityRepository<MeterPeriod>
    {
        List<MeterPeriod> FindAllByMeterAndPeriod(Meter meter, DateTime? startDate, DateTime? endDate);

        List<MeterPeriod> FindAllByMeterAndPeriodsWithStartingPeriod(Meter meter, DateTime startDate, DateTime endDate);

        MeterPeriod FindFirstPeriodAfterGivenPeriod(Meter meter, DateTime dateRangeEnd);
    }
}
