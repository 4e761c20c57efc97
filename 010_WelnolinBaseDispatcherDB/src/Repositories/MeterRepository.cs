/*
 * Looks up Meter rows in several ways, each method opening its own context from the factory,
 * running one query and disposing the context before returning. The lookups differ in whether
 * related Address and Device rows are loaded and in how serial numbers match: some compare
 * upper-cased values, others compare exactly and can add ModelType and Series filters.
 * Single-result methods return null when nothing matches, except the id lookup, which throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnolin.Base.Dispatcher.DB.Repositories.Base;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.IRepositories;
using Microsoft.EntityFrameworkCore;

namespace Welnolin.Base.Dispatcher.DB.Repositories
{
    public class MeterRepository : BaseEntityRepository<Meter>, IMeterRepository
    {
        public MeterRepository(MetersDispatcherContextFactory metersDispatcherContextFactory) : base(metersDispatcherContextFactory)
        {
        }

        public List<Meter> FindAllWithDevices()
        {
            using (MetersDispatcherContext context = _metersDispatcherContextFactory.CreateInstance())
            {
                // Device and Address are loaded with each meter, and ToList materializes the rows
                // while the context is still open.
                return context.Meter.Select(x => x)
                    .Include(x => x.Device)
                    .Include(x => x.Address)
                    .ToList();
            }
        }

        public Meter FindByIdWithDevice(long id)
        {
            using (MetersDispatcherContext context = _metersDispatcherContextFactory.CreateInstance())
            {
                // Single throws when no meter has this id, or when more than one does, so callers
                // should pass only ids known to exist.
                return context.Set<Meter>()
                    .Include(x => x.Device)
                    .Include(x => x.Address)
                    .Single(x => x.Id == id);
            }
        }

        public Meter FindBySerialNumberWithAddress(string serialNumber)
        {
            using (MetersDispatcherContext context = _metersDispatcherContextFactory.CreateInstance())
            {
                // Both sides are upper-cased, so "ab12" and "AB12" match, and FirstOrDefault gives
                // the first match or null when there is none.
                return context.Meter.Select(x => x)
                    .Include(x => x.Address)
                    .FirstOrDefault(x => x.Number.ToUpper() == serialNumber.ToUpper());
            }
        }

        public List<Meter> FindAllBySerialNumberWithAddressAndDevice(string serialNumber)
        {
            using (MetersDispatcherContext context = _metersDispatcherContextFactory.CreateInstance())
            {
                // Returns every meter whose number matches regardless of case, for when one serial
                // number appears on more than one row.
                return context.Meter.Select(x => x).Include(x => x.Address).Include(x => x.Device)
                    .Where(x => x.Number.ToUpper() == serialNumber.ToUpper()).ToList();
            }
        }
        
        public Meter FindBySerialNumberWithAddressAndDevice(string serialNumber)
        {
            using (MetersDispatcherContext context = _metersDispatcherContextFactory.CreateInstance())
            {
                // Uses the same case-insensitive match as the list version but keeps only the
                // first row, or null.
                return context.Meter.Select(x => x)
                    .Include(x => x.Address)
                    .Include(x => x.Device)
                    .FirstOrDefault(x => x.Number.ToUpper() == serialNumber.ToUpper());
            }
        }

        public Meter FindBySerialNumber(string serialNumber)
        {
            using (MetersDispatcherContext context = _metersDispatcherContextFactory.CreateInstance())
            {
                // Compares Number to the argument exactly, with no upper-casing, and loads no
                // related entities.
                return context.Set<Meter>().FirstOrDefault(x => serialNumber.Equals(x.Number));
            }
        }

        public Meter FindBySerialNumberAndModule(string serialNumber, string moduleHex)
        {
            using (MetersDispatcherContext context = _metersDispatcherContextFactory.CreateInstance())
            {
                // Narrows the exact serial-number match by also requiring ModelType to equal
                // moduleHex.
                return context.Set<Meter>().FirstOrDefault(x => serialNumber.Equals(x.Number) && moduleHex.Equals(x.ModelType));
            }
        }

        public Meter FindBySerialNumberAndModuleAndSeries(string serialNumber, string moduleHex, string series)
        {
            using (MetersDispatcherContext context = _metersDispatcherContextFactory.CreateInstance())
            {
                // Adds a third exact match on Series, and returns null when any of the three
                // values differs.
                return context.Set<Meter>().FirstOrDefault(x => serialNumber.Equals(x.Number) && moduleHex.Equals(x.ModelType) && series.Equals(x.Series));
            }
        }

        public List<Meter> FindAllById(List<long> ids)
        {
            using (MetersDispatcherContext context = _metersDispatcherContextFactory.CreateInstance())
            {
                // ids.Contains becomes a membership test on Id. Ids with no row are skipped, so
                // the result can be shorter than the list, and an empty list yields no meters.
                return context.Meter.Select(x => x).Where(x => ids.Contains(x.Id)).ToList();
            }
        }
    }
}
