using System.Collections.Generic;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.IRepositories.Base;

namespace Welnolin.Base.Dispatcher.IRepositories
{
    public interface IDeviceRepository : IBaseEntityRepository<Device>
    {
        List<Device> FindBySerialNumberAndModule(string serialNumber, string moduleType);
    }
}
