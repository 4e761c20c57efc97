using System;
using System.Collections.Generic;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.IRepositories.Base;

namespace Welnolin.Base.Dispatcher.IRepositories
{
    public interface IMeterValueRepository : IBaseEntityRepository<MeterValue>
    {
        List<MeterValue> Find(long meterId, MeterValueType meterValueType, DateTime startDate, DateTime endDate);

        MeterValue FindLastByMeterValueType(Meter meter, MeterValueType meterValueType);

        List<MeterValue> FindAllByMeterAndTypeReadingDateBetweenDescending(Meter meter, MeterValueType type, DateTime start, DateTime end);

        void SaveOnlyNew(List<MeterValue> meterValues);

        void UpsertAll(List<MeterValue> meterValues);

        void SaveOnlyNewArchive(Meter meter, int valueType, List<MeterValue> meterValues);

        void UpsertArchive(Meter meter, int valueType, List<MeterValue> meterValues);
    }
}
