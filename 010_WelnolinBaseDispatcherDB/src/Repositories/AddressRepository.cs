/*
 * Reads Address rows, each method opening its own context from the base repository's factory: one
 * loads every address with its meters and each meter's device, the other keeps addresses whose
 * City contains the given text.
 */
using System.Collections.Generic;
using System.Linq;
using Welnolin.Base.Dispatcher.DB.Repositories.Base;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.IRepositories;
using Microsoft.EntityFrameworkCore;

namespace Welnolin.Base.Dispatcher.DB.Repositories
{
    public class AddressRepository : BaseEntityRepository<Address>, IAddressRepository
    {
        public AddressRepository(MetersDispatcherContextFactory metersDispatcherContextFactory) : base(metersDispatcherContextFactory)
        {
        }

        public List<Address> FindAllWithMeters()
        {
            using (MetersDispatcherContext context = _metersDispatcherContextFactory.CreateInstance())
            {
                // ToList runs the query before the using block disposes the context, and Include
                // plus ThenInclude fill Meters and each Meter.Device in that same read.
                return context.Address.Select(x => x).Include(x => x.Meters).ThenInclude(meter => meter.Device).ToList();
            }
        }

        public List<Address> FindAllWithCityContains(string city)
        {
            using (MetersDispatcherContext context = _metersDispatcherContextFactory.CreateInstance())
            {
                // This is a plain substring test on City, and the argument is not upper-cased
                // first.
                return context.Address.Select(x => x).Where(a => a.City.Contains(city)).ToList();
            }
        }
    }
}
