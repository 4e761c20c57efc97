/*
 * Reads and writes meter values identified by meter, value type and read time. The queries return
 * a time range or the latest value. The upsert methods find stored rows with the same three fields
 * and copy the stored Id onto the incoming value, so the base save updates that row instead of
 * inserting. The save-only-new methods drop values already stored. The archive variants load every
 * stored row in the incoming time span with one query, match in memory, then write everything with
 * one SaveChanges through SaveAll2 on the same context.
 */
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.DB.Repositories.Base;
using Welnolin.Base.Dispatcher.IRepositories;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Diagnostics;
using Microsoft.EntityFrameworkCore;


namespace Welnolin.Base.Dispatcher.DB.Repositories
{
    public class MeterValueRepository : BaseEntityRepository<MeterValue>, IMeterValueRepository
    {
        public MeterValueRepository(MetersDispatcherContextFactory metersDispatcherContextFactory) : base(metersDispatcherContextFactory)
        {
        }

        /// <summary>
        /// Both bounds are inclusive, results come oldest first, and the value type is compared by
        /// its Value.
        /// </summary>
        public List<MeterValue> Find(long meterId, MeterValueType meterValueType, System.DateTime startDate, System.DateTime endDate)
        {
            using var db = _metersDispatcherContextFactory.CreateInstance();
            return db.MeterValue.Where(x => x.MeterId == meterId && x.ValueType == meterValueType.Value && x.ReadTimestamp >= startDate && x.ReadTimestamp <= endDate).OrderBy(x => x.ReadTimestamp).ToList();
        }

        public MeterValue FindLastByMeterValueType(Meter meter, MeterValueType meterValueType)
        {
            // Null input gives null; with no stored value for this meter and type, FirstOrDefault
            // also gives null.
            if (meter == null || meterValueType == null) return null;
            using var db = _metersDispatcherContextFactory.CreateInstance();
            return db.MeterValue.Where(x => x.MeterId == meter.Id && x.ValueType == meterValueType.Value).OrderByDescending(x => x.ReadTimestamp).FirstOrDefault();
        }

        public List<MeterValue> FindAllByMeterAndTypeReadingDateBetweenDescending(Meter meter, MeterValueType type, DateTime start, DateTime end)
        {
            // Null input returns null, not an empty list; otherwise both bounds are inclusive and
            // the newest reading comes first.
            if (meter == null || type == null) return null;
            using var db = _metersDispatcherContextFactory.CreateInstance();
            return db.MeterValue.Where(x => x.MeterId == meter.Id && x.ValueType == type.Value && x.ReadTimestamp >= start && x.ReadTimestamp <= end).OrderByDescending(x => x.ReadTimestamp).ToList();
        }

        public void Upsert(MeterValue meterValue)
        {
            using var db = _metersDispatcherContextFactory.CreateInstance();
            try
            {
                // This context serves only the lookup: Save opens another one, so the row tracked
                // here does not clash with the incoming value that takes its Id.
                var meterValueInBase = db.MeterValue
                    .Where(x => x.MeterId == meterValue.MeterId && x.ValueType == meterValue.ValueType && x.ReadTimestamp == meterValue.ReadTimestamp)
                    .FirstOrDefault();
                if (meterValueInBase != null && meterValueInBase.Id != 0)
                {
                    // Copying the stored Id turns the base save into an update of that row; with
                    // no match the Id stays as given, so 0 still means insert.
                    meterValue.Id = meterValueInBase.Id;
                }
                (this as BaseEntityRepository<MeterValue>).Save(meterValue);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void UpsertAll(List<MeterValue> meterValues)
        {
            if (meterValues.Count == 0) return;
            using var db = _metersDispatcherContextFactory.CreateInstance();
            try
            {
                var watch = new System.Diagnostics.Stopwatch();
                watch.Start();

                foreach (var meterValue in meterValues)
                {
                    // One query per value. AsNoTracking matters because SaveAll2 later attaches
                    // the incoming values to this same context, and EF refuses to attach an
                    // instance whose key is already tracked by another instance.
                    var meterValueInBase = db.MeterValue.AsNoTracking().Where(x => x.MeterId == meterValue.MeterId && x.ValueType == meterValue.ValueType && x.ReadTimestamp == meterValue.ReadTimestamp).FirstOrDefault();
                    if (meterValueInBase != null && meterValueInBase.Id != 0)
                    {
                        meterValue.Id = meterValueInBase.Id;
                    }
                }
                watch.Stop();
                LogElapsedTime(watch, "MVR UpsertAll Find Ids");
                
                watch.Restart();
                SaveAll2(db, meterValues);
                watch.Stop();
                LogElapsedTime(watch, "MVR UpsertAll SaveAll2");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Optimized archive upsert - pre-loads existing values in bulk
        /// </summary>
        public void UpsertArchive(Meter meter, int valueType, List<MeterValue> meterValues)
        {
            // Returning on an empty list also keeps Min and Max in the lookup from running on no
            // elements, which would throw.
            if (meterValues.Count == 0 || meter == null) return;
            using var db = _metersDispatcherContextFactory.CreateInstance();
            try
            {
                // The map holds only rows of meter.Id and valueType and is then matched by
                // timestamp alone, so the list is expected to hold values of that meter and type.
                Dictionary<DateTime, List<MeterValue>> existedMeterValues = FindReadtTineToExistedMeterValueMap(meter, valueType, meterValues, db);

                // Set IDs for updates
                SetIdsFromExistedValue(meterValues, existedMeterValues);

                // Save changes
                SaveAll2Wrapper(db, meterValues);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Worked example: if two stored rows share 02:00 with ids 7 and 8, the first incoming
        /// 02:00 value takes 7 and the second takes 8, while a third keeps its own Id. Rows are
        /// taken in the order the query returned them. RemoveAt empties the map's lists as it goes,
        /// so the map is used up afterwards.
        /// </summary>
        private static void SetIdsFromExistedValue(List<MeterValue> meterValues, Dictionary<DateTime, List<MeterValue>> readTimeToExistedMeterValueMap)
        {
            foreach (var meterValue in meterValues)
            {
                // Each stored row is taken once, so two incoming values with one timestamp (the
                // hour repeated at the clock change) update two rows instead of both taking one id.
                MeterValue meterValueInBase = null;
                if (readTimeToExistedMeterValueMap.ContainsKey(meterValue.ReadTimestamp) && readTimeToExistedMeterValueMap[meterValue.ReadTimestamp].Count > 0)
                {
                    meterValueInBase = readTimeToExistedMeterValueMap[meterValue.ReadTimestamp][0];
                    readTimeToExistedMeterValueMap[meterValue.ReadTimestamp].RemoveAt(0);
                }
                if (meterValueInBase != null && meterValueInBase.Id != 0)
                {
                    meterValue.Id = meterValueInBase.Id;
                }
            }
        }

        public void SaveOnlyNew(List<MeterValue> meterValues)
        {
            if (meterValues.Count == 0) return;
            using var db = _metersDispatcherContextFactory.CreateInstance();
            try
            {
                var newMeterValues = new List<MeterValue>();
                foreach (var meterValue in meterValues)
                {
                    // A value is kept only when no stored row shares its meter, type and
                    // timestamp; values repeated within the list are not compared with each other,
                    // so both copies are added.
                    var meterValueInBase = db.MeterValue.AsNoTracking().Where(x => x.MeterId == meterValue.MeterId && x.ValueType == meterValue.ValueType && x.ReadTimestamp == meterValue.ReadTimestamp).FirstOrDefault();
                    if (meterValueInBase == null)
                    {
                        newMeterValues.Add(meterValue);
                    }
                }
                SaveAll2(db, newMeterValues);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Optimized archive save for new values only
        /// </summary>
        public void SaveOnlyNewArchive(Meter meter, int valueType, List<MeterValue> meterValues)
        {
            // Unlike SaveOnlyNew, this makes one query for the whole list and does all matching in
            // memory.
            if (meterValues.Count == 0 || meter == null) return;
            using var db = _metersDispatcherContextFactory.CreateInstance();
            try
            {
                Dictionary<DateTime, List<MeterValue>> existedMeterValues = FindReadtTineToExistedMeterValueMap(meter, valueType, meterValues, db);

                // Filter only new values
                var newMeterValues = filterNewMeterValues(meterValues, existedMeterValues);

                // Save changes
                SaveAll2Wrapper(db, newMeterValues);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Times the single SaveAll2 call shared by both archive methods; the caller still owns and
        /// disposes db.
        /// </summary>
        private void SaveAll2Wrapper(MetersDispatcherContext db, List<MeterValue> meterValues)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            SaveAll2(db, meterValues);
            watch.Stop();
            LogElapsedTime(watch, "MVR SaveAll2Wrapper SaveAll2");
        }

        private Dictionary<DateTime, List<MeterValue>> FindReadtTineToExistedMeterValueMap(Meter meter, int valueType, List<MeterValue> meterValues, MetersDispatcherContext db)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();

            // One query covers the whole span: incoming values at 01:00, 02:00 and 05:00 load
            // stored rows from 01:00 through 05:00, including any at 03:00 or 04:00 that no
            // incoming value uses. AsEnumerable moves the grouping into memory.
            var minDateTime = meterValues.Min(mv => mv.ReadTimestamp);
            var maxDateTime = meterValues.Max(mv => mv.ReadTimestamp);
            // Stored rows sharing a timestamp for this meter and type are all kept.
            var existedMeterValues = db.MeterValue.AsNoTracking()
                          .Where(x =>
                                x.MeterId == meter.Id &&
                                x.ValueType == valueType &&
                                x.ReadTimestamp >= minDateTime &&
                                x.ReadTimestamp <= maxDateTime
                            )
                          .AsEnumerable()
                          .GroupBy(mv => mv.ReadTimestamp)
                          .ToDictionary(g => g.Key, g => g.ToList());
            watch.Stop();

            LogElapsedTime(watch, "MVR FindReadtTineToExistedMeterValueMap ");
            return existedMeterValues;
        }

        private static List<MeterValue> filterNewMeterValues(List<MeterValue> sourceMeterValues, Dictionary<DateTime, List<MeterValue>> readTimeToExistedMeterValueMap)
        {
            var newMeterValues = new List<MeterValue>();
            foreach (var meterValue in sourceMeterValues)
            {
                // Any stored row at the timestamp excludes the value; GroupBy never yields an
                // empty group, so a key in a freshly built map always means at least one stored
                // row.
                var meterValueInBase = readTimeToExistedMeterValueMap.ContainsKey(meterValue.ReadTimestamp) ?
                                     readTimeToExistedMeterValueMap[meterValue.ReadTimestamp] : null;
                if (meterValueInBase == null)
                {
                    newMeterValues.Add(meterValue);
                }
            }
            return newMeterValues;
        }

        /// <summary>
        /// The format gives hours, minutes, seconds and hundredths. For example, 1 minute 2.345
        /// seconds becomes "00:01:02.34", because 345 ms divided by 10 truncates to 34.
        /// </summary>
        private void LogElapsedTime(Stopwatch stopWatch, string timeDescription)
        {
            // Get the elapsed time as a TimeSpan value.
            var ts = stopWatch.Elapsed;

            // Format the TimeSpan value.
            var elapsedTime = string.Format("{0:00}:{1:00}:{2:00}.{3:00}",
                ts.Hours, ts.Minutes, ts.Seconds,
                ts.Milliseconds / 10);
        }
    }
}
