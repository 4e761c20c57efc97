/*
 * Treats MeterSettingsValue as one row per meter, found by MeterId. FindByMeterId reads that row.
 * SaveData first looks up any stored row for the same MeterId, copies its Id onto the incoming
 * object and then passes it to the base Save, so a caller can save settings knowing only the
 * meter.
 */
using System;
using System.Linq;
using Welnolin.Base.Dispatcher.DB.Repositories.Base;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.IRepositories;
using Microsoft.EntityFrameworkCore;

namespace Welnolin.Base.Dispatcher.DB.Repositories
{
    public class MeterSettingsValueRepositore : BaseEntityRepository<MeterSettingsValue>, IMeterSettingsValueRepository
    {
        public MeterSettingsValueRepositore(MetersDispatcherContextFactory metersDispatcherContextFactory) : base(metersDispatcherContextFactory)
        {
        }

        public MeterSettingsValue FindByMeterId(long meterId)
        {
            using (MetersDispatcherContext context = _metersDispatcherContextFactory.CreateInstance())
            {
                // SingleOrDefault returns null when the meter has no settings and throws if more
                // than one row carries this MeterId.
                return context.MeterSettingsValue.SingleOrDefault(x => x.MeterId == meterId);
            }
        }

        public void SaveData(MeterSettingsValue meterSettingsValue)
        {
            using (MetersDispatcherContext context = _metersDispatcherContextFactory.CreateInstance())
            {
                try
                {
                    // AsNoTracking reads the stored row without attaching it to this context, and
                    // only its Id is used.
                    MeterSettingsValue dbSettings = context.MeterSettingsValue.AsNoTracking().Where(x => x.MeterId == meterSettingsValue.MeterId).FirstOrDefault();
                    // A stored row whose Id is 0 is ignored, which leaves the incoming object's Id
                    // unchanged.
                    if (dbSettings != null && dbSettings.Id != 0)
                    {
                        meterSettingsValue.Id = dbSettings.Id;
                    }
                    base.Save(meterSettingsValue);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }
    }
}
