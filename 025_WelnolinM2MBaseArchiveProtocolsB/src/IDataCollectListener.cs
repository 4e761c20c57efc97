/*
 * Callback contract through which collected data is reported: meter values of one value type,
 * meter events, or a single meter setting value.
 */
using System.Collections.Generic;
using Welnolin.Base.Dispatcher.Entities;

namespace Welnolin.M2M.Base.ArchiveProtocols.Base
{
    public interface IDataCollectListener
    {
        void notifyMeterValue(Meter meter, int valueType, List<MeterValue> meterValues);
        void notifyMeterEvent(Meter meter, List<MeterEvent> meterEvents);
        void notifyMeterSettingValue(MeterSettingsValue settingsValue);
    }
}
