/*
 * Reads and stores meter events, where an event is identified by meter, read timestamp and winter
 * flag. The upsert methods look up stored rows with the same identity, copy their ids onto the
 * incoming events and then save the whole batch. The save-new methods drop incoming events that
 * already have a stored match. The per-meter variants load the meter's stored events in one range
 * query and index them by a string key. The other variants query once per incoming event. Each
 * public method works on its own context from the factory, and the steps are timed with
 * stopwatches.
 */
using Welnolin.Base.Dispatcher.DB.Repositories.Base;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.IRepositories;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace Welnolin.Base.Dispatcher.DB.Repositories
{
    public class MeterEventRepository : BaseEntityRepository<MeterEvent>, IMeterEventRepository
    {
        public MeterEventRepository(MetersDispatcherContextFactory metersDispatcherContextFactory) : base(metersDispatcherContextFactory)
        {
        }

        /// <summary>
        /// Both bounds are inclusive, and results run oldest first.
        /// </summary>
        public List<MeterEvent> Find(long meterId, DateTime startDate, DateTime endDate)
        {
            using (var db = this._metersDispatcherContextFactory.CreateInstance())
            {
                return db.MeterEvent.Where(x => x.MeterId == meterId && x.ReadTimestamp >= startDate && x.ReadTimestamp <= endDate)
                    .OrderBy(x => x.ReadTimestamp)
                    .ToList();
            }
        }

        /// <summary>
        /// Orders newest first, the reverse of Find.
        /// </summary>
        public List<MeterEvent> FindAllSorted(long meterId)
        {
            using (var db = this._metersDispatcherContextFactory.CreateInstance())
            {
                return db.MeterEvent.Where(x => x.MeterId == meterId)
                    .OrderByDescending(x => x.ReadTimestamp)
                    .ToList();
            }
        }

        /// <summary>
        /// Returns null for a null meter and also when the meter has no stored events.
        /// </summary>
        public MeterEvent FindLastByMeter(Meter meter)
        {
            if (meter == null)
                return null;

            using (var db = this._metersDispatcherContextFactory.CreateInstance())
            {
                return db.MeterEvent.Where(x => x.MeterId == meter.Id)
                    .OrderByDescending(x => x.ReadTimestamp)
                    .FirstOrDefault();
            }
        }

        public void Upsert(MeterEvent meterEvent)
        {
            using (var db = this._metersDispatcherContextFactory.CreateInstance())
            {
                try
                {
                    // Matches on meter, timestamp and winter flag, like the other methods.
                    var savedMeterEvent = db.MeterEvent
                    .Where(x => x.MeterId == meterEvent.MeterId && x.ReadTimestamp == meterEvent.ReadTimestamp && x.IsWinter == meterEvent.IsWinter)
                    .FirstOrDefault();

                    // When a stored row has the same identity, its id is copied onto the incoming
                    // event before Save. Otherwise the event keeps the id it came with.
                    if (savedMeterEvent != null)
                    {
                        if (savedMeterEvent.Id != 0)
                        {
                            meterEvent.Id = savedMeterEvent.Id;
                        }
                    }

                    Save(meterEvent);

                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        public void UpsertAll(List<MeterEvent> meterEvents)
        {
            using (var db = this._metersDispatcherContextFactory.CreateInstance())
            {
                try
                {
                    var stopWatchFindSetIds = Stopwatch.StartNew();
                    HashSet<long> existedIds = new HashSet<long>();
                    // Runs one query per incoming event. existedIds holds ids already handed out,
                    // so when several stored rows share an identity, each goes to a single
                    // incoming event, lowest id first. For example, with stored ids 4 and 7 and
                    // two matching incoming events, the first gets 4 and the second gets 7.
                    foreach (var meterEvent in meterEvents)
                    {
                        MeterEvent savedMeterEvent = db.MeterEvent
                            .AsNoTracking()
                            .Where(x => x.MeterId == meterEvent.MeterId
                                && x.ReadTimestamp == meterEvent.ReadTimestamp && x.IsWinter == meterEvent.IsWinter)
                            .OrderBy(x=>x.Id)
                            .FirstOrDefault(x=> !existedIds.Contains(x.Id));
                        if (savedMeterEvent != null)
                        {
                            if (savedMeterEvent.Id != 0)
                            {
                                meterEvent.Id = savedMeterEvent.Id;
                                existedIds.Add(savedMeterEvent.Id);
                            }
                        }
                    }
                    stopWatchFindSetIds.Stop();
                    LogElapsedTime(stopWatchFindSetIds, "MER UpsertAll Find set ids to Meter events");

                    // Saves all events together on this context, with or without a copied id.
                    SaveAll2Wrapper(db, meterEvents);
                }
                catch (Exception e)
                {
                    throw e;
                }

            }
        }

        public void UpsertAllForMeter(Meter meter, List<MeterEvent> meterEvents)
        {
            // The early return also keeps Min and Max in findExistedEventsMap away from an empty
            // list, where they would throw.
            if (meterEvents.Count == 0 || meter == null)
                return;

            using (var db = this._metersDispatcherContextFactory.CreateInstance())
            {
                try
                {
                    // The map holds only this meter's rows, which is why the key leaves out
                    // MeterId. Incoming events are matched as if they belong to the given meter.
                    var existedEventsMap = findExistedEventsMap(meter, meterEvents, db);
                    SetIdsToExistedMeterEvents(meterEvents, existedEventsMap);

                    SaveAll2Wrapper(db, meterEvents);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Takes entries out of the map's lists as it goes, so the map cannot be reused after this
        /// call.
        /// </summary>
        private static void SetIdsToExistedMeterEvents(List<MeterEvent> meterEvents, Dictionary<string, List<MeterEvent>> existedEventsMap)
        {
            foreach (var meterEvent in meterEvents)
            {
                var key = GetEventKey(meterEvent);
                MeterEvent existedMeterEvent = null;
                // Each stored row is taken once, so two incoming events with one key update two
                // rows instead of both taking the same id.
                if (existedEventsMap.ContainsKey(key) && existedEventsMap[key].Count > 0)
                {
                    // Example: with stored ids 5 and 9 under one key and three incoming events
                    // with that key, the events get 5 and 9, and the third keeps its own id.
                    existedMeterEvent = existedEventsMap[key][0];
                    existedEventsMap[key].RemoveAt(0);
                }

                if (existedMeterEvent != null)
                    if (existedMeterEvent.Id != 0)
                    {
                        meterEvent.Id = existedMeterEvent.Id;
                    }
            }
        }

        public void SaveNew(List<MeterEvent> meterEvents)
        {
            using (var db = this._metersDispatcherContextFactory.CreateInstance())
            {
                try
                {
                    var stopWatchFindNew = Stopwatch.StartNew();
                    List<MeterEvent> newMeterEvents = new List<MeterEvent>();
                    // Queries once per event, and an event is kept only if no stored row matches
                    // it. Two incoming events with the same identity that are both unstored are
                    // both kept.
                    foreach (var meterEvent in meterEvents)
                    {
                        var savedMeterEvent = db.MeterEvent
                            .AsNoTracking()
                            .Where(x => x.MeterId == meterEvent.MeterId
                            && x.ReadTimestamp == meterEvent.ReadTimestamp && x.IsWinter == meterEvent.IsWinter)
                            .FirstOrDefault();

                        if (savedMeterEvent == null)
                        {
                            newMeterEvents.Add(meterEvent);
                        }
                    }
                    stopWatchFindNew.Stop();
                    LogElapsedTime(stopWatchFindNew, "MER SaveNew Find newMeterEvents");

                    SaveAll2Wrapper(db, newMeterEvents);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Does the same job as SaveNew for one meter, but with a single range query instead of one
        /// query per event.
        /// </summary>
        public void SaveOnlyNew(Meter meter, List<MeterEvent> meterEvents)
        {
            if (meterEvents == null || meterEvents.Count == 0 || meter == null)
                return;

            using (var db = this._metersDispatcherContextFactory.CreateInstance())
            {
                try
                {
                    var eventKeyToExistedEventMap = findExistedEventsMap(meter, meterEvents, db);

                    List<MeterEvent> newMeterEvents = FilterNewMeterEvents(meterEvents, eventKeyToExistedEventMap);

                    SaveAll2Wrapper(db, newMeterEvents);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// An event counts as new only when its key has no entry. Any stored match drops it,
        /// however many rows share the key.
        /// </summary>
        private static List<MeterEvent> FilterNewMeterEvents(List<MeterEvent> meterEvents, Dictionary<string, List<MeterEvent>> eventKeyToExistedEventMap)
        {
            List<MeterEvent> newMeterEvents = new List<MeterEvent>();
            foreach (var meterEvent in meterEvents)
            {
                List<MeterEvent> existedMeterEvent = null;
                var key = GetEventKey(meterEvent);
                if (eventKeyToExistedEventMap.ContainsKey(key))
                    existedMeterEvent = eventKeyToExistedEventMap[key];

                if (existedMeterEvent == null)
                {
                    newMeterEvents.Add(meterEvent);
                }
            }

            return newMeterEvents;
        }

        /// <summary>
        /// Uses the caller's context, so the save runs inside the caller's using block and before
        /// that context is disposed.
        /// </summary>
        private void SaveAll2Wrapper(MetersDispatcherContext db, List<MeterEvent> meterEvents)
        {
            var stopWatchSaveAll2 = Stopwatch.StartNew();
            SaveAll2(db, meterEvents);
            stopWatchSaveAll2.Stop();
            LogElapsedTime(stopWatchSaveAll2, "MER SaveAll2Wrapper SaveAll2");
        }

        /// <summary>
        /// The key is the winter flag's text, "True" or "False", followed by the timestamp's text.
        /// findExistedEventsMap builds its keys the same way inline, and the two formats must stay
        /// identical for lookups to match.
        /// </summary>
        private static string GetEventKey(MeterEvent meterEvent)
        {
            return meterEvent.IsWinter.ToString() + meterEvent.ReadTimestamp.ToString();
        }

        private Dictionary<string, List<MeterEvent>> findExistedEventsMap(Meter meter, List<MeterEvent> meterEvents, MetersDispatcherContext db)
        {
            var stopWatchFindExisted = Stopwatch.StartNew();

            // Loads every stored event of the meter between the earliest and the latest incoming
            // timestamp, inclusive. Rows in that span without an incoming match are loaded too,
            // but no lookup ever uses them.
            DateTime dateTimeMin = meterEvents.Min(mv => mv.ReadTimestamp);
            DateTime dateTimeMax = meterEvents.Max(mv => mv.ReadTimestamp);
            var existedEvents = db.MeterEvent
                            .AsNoTracking()
                            .Where(x => x.MeterId == meter.Id && x.ReadTimestamp >= dateTimeMin && x.ReadTimestamp <= dateTimeMax)
                            .ToList();

            var eventKeyToExistedEventMap = new Dictionary<string, List<MeterEvent>>();
            foreach (var existedEvent in existedEvents)
            {
                var key = existedEvent.IsWinter.ToString() + existedEvent.ReadTimestamp.ToString();
                // Stored rows sharing a key are all kept, in the order returned.
                if (!eventKeyToExistedEventMap.ContainsKey(key))
                    eventKeyToExistedEventMap.Add(key, new List<MeterEvent>());
                eventKeyToExistedEventMap[key].Add(existedEvent);
            }

            stopWatchFindExisted.Stop();
            LogElapsedTime(stopWatchFindExisted, "MER findExistedEventsMap");

            return eventKeyToExistedEventMap;
        }

        private void LogElapsedTime(Stopwatch stopWatch, string timeDescription)
        {
            var ts = stopWatch.Elapsed;
            // For example, an elapsed 1.234 s gives "00:00:01.23", where the last part is
            // milliseconds divided by 10.
            string elapsedTime = String.Format("{0:00}:{1:00}:{2:00}.{3:00}",
                    ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds / 10);
        }
    }
}
