/*
 * Reads devices from the dispatcher database. Each query opens a context from the injected factory
 * and disposes of it before returning. For that reason, related meters and addresses are loaded
 * eagerly with Include, while the context is still alive.
 */
using Welnolin.Base.Dispatcher.DB.Repositories.Base;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.IRepositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welnolin.Base.Dispatcher.DB.Repositories
{
    public class DeviceRepository : BaseEntityRepository<Device>, IDeviceRepository
    {
        public DeviceRepository(MetersDispatcherContextFactory metersDispatcherContextFactory) : base(metersDispatcherContextFactory)
        {
        }

        public List<Device> FindAllWithMeters()
        {
            using (var db = this._metersDispatcherContextFactory.CreateInstance())
            {
                return db.Device.Select(x => x)
                    .Include(x => x.Meters)
                    .ToList();
            }
        }

        public Device FindByMeterId(long meterId)
        {
            using (var db = this._metersDispatcherContextFactory.CreateInstance())
            {
                // Single throws unless exactly one device has a meter with the given id.
                return db.Device.Single(x => x.Meters.Single(m => m.Id == meterId) != null);
            }
        }

        public List<Device> FindBySerialNumberAndModule(string serialNumber, string moduleType)
        {
            using (var db = this._metersDispatcherContextFactory.CreateInstance())
            {
                // Requires both serial number and module type to match. ThenInclude also loads
                // each meter's address, which FindAllWithMeters leaves out.
                return db.Device.Select(x => x)
                    .Where(x => x.SerialNumber == serialNumber && x.ModuleType == moduleType)
                    .Include(x => x.Meters)
                    .ThenInclude(x => x.Address)
                    .ToList();
            }
        }
    }
}
