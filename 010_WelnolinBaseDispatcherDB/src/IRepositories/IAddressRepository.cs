using System.Collections.Generic;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.IRepositories.Base;

namespace Welnolin.Base.Dispatcher.IRepositories
{
    public interface IAddressRepository : IBaseEntityRepository<Address>
    {
        List<Address> FindAllWithCityContains(string city);

        List<Address> FindAllWithMeters();
    }
}
