using System.Collections.Generic;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.IRepositories.Base;

namespace Welnolin.Base.Dispatcher.IRepositories
{
    public interface IMeterRepository : IBaseEntityRepository<Meter>
    {
        List<Meter> FindAllBySerialNumberWithAddressAndDevice(string serialNumber);

        Meter FindBySerialNumberAndModuleAndSeries(string serialNumber, string moduleHex, string series);
    }
}
