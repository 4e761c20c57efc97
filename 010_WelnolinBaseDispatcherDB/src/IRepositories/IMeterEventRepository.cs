using System;
using System.Collections.Generic;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.IRepositories.Base;

namespace Welnolin.Base.Dispatcher.IRepositories
{
    public interface IMeterEventRepository : IBaseEntityRepository<MeterEvent>
    {
        List<MeterEvent> Find(long meterId, DateTime startDate, DateTime endDate);

        List<MeterEvent> FindAllSorted(long meterId);

        void SaveNew(List<MeterEvent> meterEvents);

        void SaveOnlyNew(Meter meter, List<MeterEvent> meterEvents);

        void UpsertAll(List<MeterEvent> meterEvents);

        void UpsertAllForMeter(Meter meter, List<MeterEvent> meterEvents);
    }
}
