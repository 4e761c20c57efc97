using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.IRepositories.Base;

namespace Welnolin.Base.Dispatcher.IRepositories
{
    public interface IMeterSettingsValueRepository : IBaseEntityRepository<MeterSettingsValue>
    {
        MeterSettingsValue FindByMeterId(long meterId);

        void SaveData(MeterSettingsValue meterSettingsValue);
    }
}
