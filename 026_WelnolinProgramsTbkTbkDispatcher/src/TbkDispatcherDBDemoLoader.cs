/*
 * Seeds an empty dispatcher database with demonstration data through Entity Framework Core. Load
 * is the entry point. It opens one context and returns at once if any address already exists.
 * Otherwise it runs these steps in order: the starting address, devices for every stored address,
 * one meter per module code, generated readings for those meters, then two periods per meter. Each
 * step saves before the next one reads back the rows it needs. A single Random field drives every
 * generated count, date and value, so each run yields different data.
 */
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Base;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.Entities.Utils;
using Welnolin.M2M.Tbk.ArchiveProtocols.Tbk.Configuration;
using Welnolin.Programs.Tbk.TbkDispatcher.Entities;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB
{
    public class TbkDispatcherDBDemoLoader
    {
        /// <summary>
        /// Shared by every builder. Methods that declare a local named random only alias this
        /// instance, so all draws continue one sequence.
        /// </summary>
        private readonly Random random = new Random();

        /// <summary>
        /// The order of steps matters. Devices are built for the addresses saved by CreateRealTbk.
        /// Meters need at least thirty of the returned devices. Values and periods need the meters
        /// after SaveChanges has given them keys.
        /// </summary>
        public void Load()
        {
            // Every step shares this one context, so entities added or read by earlier steps stay
            // tracked until the using block disposes it.
            using (var db = new TbkDispatcherContext()) {

                // Any address row is taken to mean the database is already seeded, so a second
                // call after a successful run writes nothing.
                if (db.Address.Select(x => x).ToList().Count > 0) { return; }

                // On an empty address table this leaves exactly one address, so the next step
                // creates 33 devices.
                CreateRealTbk(db);

                var devices = CreateDevicesForAddresses(db.Address.Select(x => x).ToList(), db);
                // Indexes devices 0 through 29, so fewer than thirty devices throw
                // ArgumentOutOfRangeException. With 33 devices, three are left without a meter.
                var metersAll = CreateMetersForAllModulesForDevices(devices, db);

                CreateMeterValuesForMetersModules(metersAll, db);

                CreateMeterPeriodsForMeters(metersAll, db);
            }
        }

        /// <summary>
        /// Adds the single address the rest of Load builds on. Only the street text is set; city,
        /// number and housing are empty strings.
        /// </summary>
        private void CreateRealTbk(TbkDispatcherContext db)
        {
            var address = new Address
            {
                City = "",
                Street = "Примеры схем и отчётов",
                Number = "",
                Housing = "",
            };
            db.Address.Add(address);

            // Describes a serial device on COM4 with no connection timestamp yet, bound to the new
            // address.
            var device = new Device
            {
                Address = address,
                isDisabled = false,
                LastConnectionStatus = "",
                LastConnectionTimestamp = null,
                DataTransferDeviceModelType = DataTransferDeviceModelType.SERIAL.Value,
                SerialPortName = "COM4"
            };

            // Saving here gives the address its key before Load reads addresses back.
            db.SaveChanges();
        }

        /// <summary>
        /// For each meter, adds a run of events at irregular times across a random past window.
        /// Each meter is saved on its own.
        /// </summary>
        private void CreateMeterEventsForMeters(List<Meter> meters, TbkDispatcherContext db)
        {
            foreach (var meter in meters)
            {
                // The meter with Id 1 never receives events.
                if (meter.Id == 1) { continue; }
                // Next(0, 4) yields 0 to 3, so on average one meter in four is skipped.
                if (random.Next(0, 4) == 1) { continue; }

                // The upper bound of Next is exclusive, so the window starts 30 to 99 days ago and
                // ends 1 or 2 days ago.
                var dateStart = DateTime.Now.AddDays(-random.Next(30, 100));
                var dateEnd = DateTime.Now.AddDays(-random.Next(1, 3));
                var read = new DateTime(dateStart.Ticks);

                while (read < dateEnd)
                {
                    // The message carries a random suffix from 1 to 99, and every event has an
                    // empty property list.
                    var me = new MeterEvent
                    {
                        Message = "G5 выход за min " + random.Next(1, 100),
                        DetailsDescription = "Код события 1: 00, Код события 2: 01",
                        MeterId = meter.Id,
                        Meter = meter,
                        ReadTimestamp = read,

                        PropertiesList = new List<KeyValueCode> { }
                    };
                    db.MeterEvent.Add(me);

                    // Steps forward by a random 0 to 10 hours, averaging 5. A 60-day window
                    // therefore yields roughly 288 events.
                    read = read.AddHours(random.NextDouble() * 10);
                }
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Gives every meter two periods at fixed timestamps: first a NORMAL one, then a SPECIAL
        /// one.
        /// </summary>
        private void CreateMeterPeriodsForMeters(List<Meter> meters, TbkDispatcherContext db)
        {
            var entities = new List<MeterPeriod>();
            foreach (var meter in meters)
            {
                var number = meter.Id;

                var mp = new MeterPeriod(meter, new DateTime(2020, 11, 3, 0, 0, 0), MeterPeriodType.NORMAL);
                entities.Add(mp);

                mp = new MeterPeriod(meter, new DateTime(2020, 12, 7, 12, 0, 0), MeterPeriodType.SPECIAL);
                entities.Add(mp);
            }

            // One AddRange and one save cover all meters, so either all periods are stored or none
            // are.
            db.MeterPeriod.AddRange(entities);
            db.SaveChanges();
        }

        /// <summary>
        /// Builds deterministic readings for each meter from its module configuration. It writes
        /// daily rows and hourly rows from a fixed start date up to now, plus one current row.
        /// Values come from a seasonal base, the entry's list position and a per-name counter, and
        /// are written by reflection.
        /// </summary>
        private void CreateMeterValuesForMetersModules(List<Meter> meters, TbkDispatcherContext db)
        {
            foreach (var meter in meters)
            {
                var DateStart2months = new DateTime(2020, 10, 1, 0, 0, 0);
                var DateStart1month = new DateTime(2020, 11, 1, 0, 0, 0);
                var DateStart1day = new DateTime(2020, 12, 1, 0, 0, 0);
                // Both the daily and hourly series run until the current time. Each year since the
                // start adds about 365 day rows and 8760 hour rows per meter.
                var DateEnd = DateTime.Now;
                var DateStart3days = new DateTime(2020, 12, 1, 0, 0, 0);
                var DateStart3hours = DateTime.Now;
                var read = new DateTime(DateStart1day.Ticks);

                var random = this.random;
                // Keys are name fragments matched with a case-sensitive Contains. Each key maps
                // "leto" to a base of 1000 and "zima" to a base of 3000.
                var condition = new Dictionary<string, Dictionary<string, Double>>
                {
                    { "T_"    , new Dictionary<string, Double>() 
                     {
                        { "leto", 1000 },
                        { "zima", 3000 }
                    }},
                    { "P_"    , new Dictionary<string, Double>()
                     {
                        { "leto", 1000 },
                        { "zima", 3000 }
                    }},
                    { "G_"    , new Dictionary<string, Double>()
                     {
                        { "leto", 1000 },
                        { "zima", 3000 }
                    }},
                    { "Q_"    , new Dictionary<string, Double>()
                     {
                        { "leto", 1000 },
                        { "zima", 3000 }
                    }},
                    { "Time_", new Dictionary<string, Double>()
                     {
                         { "leto", 1000 },
                         { "zima", 3000 }
                     }},
                    { "Worktime_", new Dictionary<string, Double>()
                     {
                         { "leto", 1000 },
                         { "zima", 3000 }
                     }}
                };

                // A counter per property name, created once per meter and shared by the day, hour
                // and current phases. It starts at 0 and rises by 0.01 on each later use, so
                // values creep upward row by row.
                var h = new Dictionary<string, double> { };

                // day
                while (read < DateEnd)
                {
                    // One row per calendar day, with the timestamp truncated to midnight.
                    var row = new TbkValue
                    {
                        Meter = meter,
                        ReadTimestamp = new DateTime(read.Year, read.Month, read.Day, 0, 0, 0),
                        ValueType = MeterValueType.DAY.Value
                    };

                    var propMetersList = Tbk100SupportedModules.GetConfigurationList(meter.ModelType);
                    // Counts every configuration entry, including skipped ones, so the offset
                    // reflects the entry's position in the full list.
                    var iIndex = 0d;
                    foreach (var pm in propMetersList.TbkConfigurationList)
                    {
                        // Only DAY entries feed the daily rows.
                        if (pm.MeterValueType == MeterValueType.DAY)
                        {
                            // A name that contains several keys is written once per key. The
                            // counter advances each time, and the last write stays.
                            foreach (string key in condition.Keys)
                            {
                                if (pm.Name.Contains(key))
                                {
                                    var c = condition[key];
                                    double? seasonKoef = 0;

                                    // "zima" is tested first, so a name containing both fragments
                                    // takes 3000. A name containing neither takes 1.
                                    if (pm.Name.Contains("zima"))
                                    {
                                        seasonKoef = (c["zima"]);
                                    }
                                    else if (pm.Name.Contains("leto"))
                                    {
                                        seasonKoef = (c["leto"]);
                                    }
                                    else
                                    {
                                        seasonKoef = 1;
                                    }

                                    if (!h.ContainsKey(pm.Name))
                                    {
                                        h.Add(pm.Name, 0);
                                    }
                                    else
                                    {
                                        h[pm.Name] = h[pm.Name] + 0.01;
                                    }

                                    // pm.Name must be a public property of TbkValue that accepts a
                                    // double. Otherwise GetProperty returns null and the call
                                    // throws. Example: an entry at position 2 whose name contains
                                    // "Q_" and "zima" gets 3000 + 2 + 0 = 3002 on the first day
                                    // and 3002.01 on the next.
                                    row.GetType()
                                        .GetProperty(pm.Name)
                                        .SetValue(
                                            row,
                                            seasonKoef + iIndex + h[pm.Name]
                                        );
                                }
                            }
                        }
                        iIndex++;
                    }
                    // Rows are only added here; they are not stored until the single save at the
                    // end of the method.
                    db.MeterValue.Add(row);

                    read = read.AddDays(1);
                }

                // The hourly phase starts again from the same start date as the daily phase.
                read = new DateTime(DateStart3days.Ticks);
                // hour
                while (read < DateEnd)
                {
                    var propMetersList = Tbk100SupportedModules.GetConfigurationList(meter.ModelType);

                    var row = new TbkValue
                    {
                        Meter = meter,
                        ReadTimestamp = new DateTime(read.Year, read.Month, read.Day, read.Hour, 0, 0),
                        ValueType = MeterValueType.HOUR.Value
                    };
                    var iIndex = 0d;
                    foreach (var pm in propMetersList.TbkConfigurationList)
                    {
                        // Hourly rows are filled from the DAY-typed entries as well, so they share
                        // names and counters with the daily rows.
                        if (pm.MeterValueType == MeterValueType.DAY)
                        {
                            foreach (string key in condition.Keys)
                            {
                                if (pm.Name.Contains(key))
                                {
                                    var c = condition[key];
                                    double? seasonKoef = 0;

                                    if (pm.Name.Contains("zima"))
                                    {
                                        seasonKoef = (c["zima"]);
                                    }
                                    else if (pm.Name.Contains("leto"))
                                    {
                                        seasonKoef = (c["leto"]);
                                    }
                                    else
                                    {
                                        seasonKoef = 1;
                                    }

                                    if (!h.ContainsKey(pm.Name))
                                    {
                                        h.Add(pm.Name, 0);
                                    }
                                    else
                                    {
                                        h[pm.Name] = h[pm.Name] + 0.01;
                                    }

                                    // The value is divided by 24, and the counter carries on from
                                    // the daily phase. If the daily phase left it at 0.50, the
                                    // first hour for the position-2 "zima" entry gets 3002.51 /
                                    // 24, about 125.10.
                                    row.GetType()
                                        .GetProperty(pm.Name)
                                        .SetValue(
                                            row,
                                            (seasonKoef + iIndex + h[pm.Name]) / 24
                                        );
                                }
                            }
                        }
                        iIndex++;
                    }
                    db.MeterValue.Add(row);

                    read = read.AddHours(1);
                }

                // current
                {
                    var propMetersList = Tbk100SupportedModules.GetConfigurationList(meter.ModelType);
                    // A single current row per meter, timestamped one day before now.
                    var row = new TbkValue
                    {
                        Meter = meter,
                        ReadTimestamp = DateTime.Now.AddDays(-1),
                        ValueType = MeterValueType.CURRENT.Value
                    };

                    var iIndex = 0d;
                    foreach (var pm in propMetersList.TbkConfigurationList)
                    {
                        // Only CURRENT entries fill this row. They still use the same key, season
                        // and counter rules.
                        if (pm.MeterValueType == MeterValueType.CURRENT)
                        {
                            foreach (string key in condition.Keys)
                            {
                                if (pm.Name.Contains(key))
                                {
                                    var c = condition[key];
                                    double? seasonKoef = 0;

                                    if (pm.Name.Contains("zima"))
                                    {
                                        seasonKoef = (c["zima"]);
                                    }
                                    else if (pm.Name.Contains("leto"))
                                    {
                                        seasonKoef = (c["leto"]);
                                    }
                                    else
                                    {
                                        seasonKoef = 1;
                                    }

                                    if (!h.ContainsKey(pm.Name))
                                    {
                                        h.Add(pm.Name, 0);
                                    }
                                    else
                                    {
                                        h[pm.Name] = h[pm.Name] + 0.01;
                                    }

                                    row.GetType()
                                        .GetProperty(pm.Name)
                                        .SetValue(
                                            row,
                                            seasonKoef + iIndex + h[pm.Name]
                                        );
                                }
                            }
                        }
                        iIndex++;
                    }
                    db.MeterValue.Add(row);
                }
            }
            // One save for all meters. A failure here stores none of this step's rows, while the
            // steps saved earlier remain.
            db.SaveChanges();
        }
        /// <summary>
        /// Fills meters with purely random day, hour, month and current readings, drawing a
        /// separate random window for each series. Each series also sets the meter's matching
        /// last-timestamp field and its required flag. Each meter is saved after its rows are
        /// added.
        /// </summary>
        private void CreateMeterValuesForMeters(List<Meter> meters, TbkDispatcherContext db)
        {
            foreach (var meter in meters)
            {
                // The meter with Id 1 is left without readings.
                if (meter.Id == 1) { continue; }

                // One meter in four on average is skipped entirely.
                if (random.Next(0, 4) == 1) { continue; }

                // Month rows start 4 to 11 months back.
                var DateStart2months = DateTime.Now.AddMonths(-random.Next(4, 12));
                // Next(1, 2) always returns 1, so the month series ends exactly one month ago.
                var DateStart1month = DateTime.Now.AddMonths(-random.Next(1, 2));
                var DateStart1day = DateTime.Now.AddDays(-random.Next(30, 100));
                var DateEnd = DateTime.Now.AddDays(-random.Next(1, 3));
                // Hourly rows begin 0 to 499 hours after the daily start. That is at most about 21
                // days later, so still at least 9 days ago.
                var DateStart3days = DateStart1day.AddHours(random.Next(0, 500));
                var DateStart3hours = DateTime.Now.AddHours(-random.Next(1, 48));

                // day
                if (random.Next(0, 4) != 1)
                {
                    var read = new DateTime(DateStart1day.Ticks);
                    // Aliases the shared field, so the draws continue the same sequence.
                    var random = this.random;
                    while (read < DateEnd)
                    {
                        var row = new TbkValue
                        {
                            Meter = meter,
                            ReadTimestamp = new DateTime(read.Year, read.Month, read.Day, 0, 0, 0),
                            ValueType = MeterValueType.DAY.Value,
                            G_obr = 150 * random.NextDouble(),
                            G_pod = 150 * random.NextDouble(),
                            P_hi = 150 * random.NextDouble(),
                            Q_pot_zima = 150 * random.NextDouble(),
                            Q_pot_leto_itog = 150 * random.NextDouble(),
                            V_obr = 150 * random.NextDouble(),
                            V_pod_itog = 150 * random.NextDouble(),
                            T_pod = 150 * random.NextDouble(),
                            T_obr = 150 * random.NextDouble(),
                            P_pod = 3 * random.NextDouble(),
                            P_obr = 3 * random.NextDouble(),
                            Worktime_leto = (23 + random.NextDouble()),
                        };
                        // Q_otop is set on about half the rows and otherwise keeps its default.
                        if (random.NextDouble() > 0.5)
                        {
                            row.Q_otop = 150 * random.NextDouble();
                        }
                        db.MeterValue.Add(row);
                        read = read.AddDays(1);
                    }
                    // After the loop, read is the first day at or past DateEnd, one day after the
                    // last stored row.
                    meter.LastDayValueTimestamp = read;
                    meter.DayValueRequired = true;
                }

                // 3 hours
                if (random.Next(0, 4) != 1)
                {
                    // Hourly rows run from DateStart3days until 1 to 47 hours ago.
                    var read = new DateTime(DateStart3days.Ticks);
                    var random = this.random;
                    while (read < DateStart3hours)
                    {
                        var row = new TbkValue
                        {
                            Meter = meter,
                            ReadTimestamp = new DateTime(read.Year, read.Month, read.Day, read.Hour, 0, 0),
                            ValueType = MeterValueType.HOUR.Value,
                            G_obr = 150 * random.NextDouble(),
                            G_pod = 150 * random.NextDouble(),
                            P_hi = 150 * random.NextDouble(),
                            Q_pot_zima = 150 * random.NextDouble(),
                            Q_pot_leto_itog = 150 * random.NextDouble(),
                            V_obr = 150 * random.NextDouble(),
                            V_pod_itog = 150 * random.NextDouble(),
                            T_pod = 150 * random.NextDouble(),
                            T_obr = 150 * random.NextDouble(),
                            P_pod = 3 * random.NextDouble(),
                            P_obr = 3 * random.NextDouble(),
                            Worktime_leto = (59 + random.NextDouble()) / 60,
                        };
                        if (random.NextDouble() > 0.5)
                        {
                            row.Q_otop = 150 * random.NextDouble();
                        }
                        db.MeterValue.Add(row);

                        read = read.AddHours(1);
                    }
                    meter.LastHourValueTimestamp = read;
                    meter.HourValueRequired = true;
                }

                // month
                if (random.Next(0, 4) != 1)
                {
                    var read = new DateTime(DateStart2months.Ticks);
                    var random = this.random;
                    while (read < DateStart1month)
                    {
                        var row = new TbkValue
                        {
                            Meter = meter,
                            ReadTimestamp = new DateTime(read.Year, read.Month, 1, 0, 0, 0),
                            ValueType = MeterValueType.MONTH.Value,
                            G_obr = 150 * random.NextDouble(),
                            G_pod = 150 * random.NextDouble(),
                            P_hi = 150 * random.NextDouble(),
                            Q_pot_zima = 150 * random.NextDouble(),
                            Q_pot_leto_itog = 150 * random.NextDouble(),
                            V_obr = 150 * random.NextDouble(),
                            V_pod_itog = 150 * random.NextDouble(),
                            T_pod = 150 * random.NextDouble(),
                            T_obr = 150 * random.NextDouble(),
                            P_pod = 3 * random.NextDouble(),
                            P_obr = 3 * random.NextDouble(),
                            Worktime_leto = (672 + random.NextDouble() * 3),
                        };
                        if (random.NextDouble() > 0.5)
                        {
                            row.Q_otop = 150 * random.NextDouble();
                        }
                        db.MeterValue.Add(row);

                        read = read.AddMonths(1);
                    }
                    // Ends as the first month step at or past DateStart1month.
                    meter.LastMonthValueTimestamp = read;
                    meter.MonthValueRequired = true;
                }

                // current
                if (random.Next(0, 4) != 1)
                {
                    // The current reading falls within the last 0 to 1999 seconds.
                    var date = DateTime.Now.AddSeconds(-random.Next(0, 2000));
                    var row = new TbkValue
                    {
                        Meter = meter,
                        ReadTimestamp = date,
                        ValueType = MeterValueType.CURRENT.Value,
                        G_obr = 150 * random.NextDouble(),
                        G_pod = 150 * random.NextDouble(),
                        P_hi = 150 * random.NextDouble(),
                        Q_pot_zima = 150 * random.NextDouble(),
                        Q_pot_leto_itog = 150 * random.NextDouble(),
                        V_obr = 150 * random.NextDouble(),
                        V_pod_itog = 150 * random.NextDouble(),
                        T_pod = 150 * random.NextDouble(),
                        T_obr = 150 * random.NextDouble(),
                        P_pod = 3 * random.NextDouble(),
                        P_obr = 3 * random.NextDouble(),
                    };
                    if (random.NextDouble() > 0.5)
                    {
                        row.Q_otop = 150 * random.NextDouble();
                    }
                    db.MeterValue.Add(row);
                    meter.CurrentValueRequired = true;
                    meter.LastCurrentValueTimestamp = date;
                }

                // Saves per meter, so earlier meters stay stored if a later save fails.
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Gives each of the first thirty devices one meter, assigned in the order the device list
        /// is returned. The thirty module codes run consecutively from "8001" to "801E".
        /// </summary>
        private List<Meter> CreateMetersForAllModulesForDevices(List<Device> devices, TbkDispatcherContext db)
        {
            db.Meter.Add(createMeterForModule(devices[0], "8001"));
            db.Meter.Add(createMeterForModule(devices[1], "8002"));
            db.Meter.Add(createMeterForModule(devices[2], "8003"));
            db.Meter.Add(createMeterForModule(devices[3], "8004"));
            db.Meter.Add(createMeterForModule(devices[4], "8005"));
            db.Meter.Add(createMeterForModule(devices[5], "8006"));
            db.Meter.Add(createMeterForModule(devices[6], "8007"));
            db.Meter.Add(createMeterForModule(devices[7], "8008"));
            db.Meter.Add(createMeterForModule(devices[8], "8009"));
            db.Meter.Add(createMeterForModule(devices[9], "800A"));
            db.Meter.Add(createMeterForModule(devices[10], "800B"));
            db.Meter.Add(createMeterForModule(devices[11], "800C"));
            db.Meter.Add(createMeterForModule(devices[12], "800D"));
            db.Meter.Add(createMeterForModule(devices[13], "800E"));
            db.Meter.Add(createMeterForModule(devices[14], "800F"));
            db.Meter.Add(createMeterForModule(devices[15], "8010"));
            db.Meter.Add(createMeterForModule(devices[16], "8011"));
            db.Meter.Add(createMeterForModule(devices[17], "8012"));
            db.Meter.Add(createMeterForModule(devices[18], "8013"));
            db.Meter.Add(createMeterForModule(devices[19], "8014"));
            db.Meter.Add(createMeterForModule(devices[20], "8015"));
            db.Meter.Add(createMeterForModule(devices[21], "8016"));
            db.Meter.Add(createMeterForModule(devices[22], "8017"));
            db.Meter.Add(createMeterForModule(devices[23], "8018"));
            db.Meter.Add(createMeterForModule(devices[24], "8019"));
            db.Meter.Add(createMeterForModule(devices[25], "801A"));
            db.Meter.Add(createMeterForModule(devices[26], "801B"));
            db.Meter.Add(createMeterForModule(devices[27], "801C"));
            db.Meter.Add(createMeterForModule(devices[28], "801D"));
            db.Meter.Add(createMeterForModule(devices[29], "801E"));

            db.SaveChanges();

            // Returns every meter in the table, not only the thirty just added.
            return db.Meter.Select(x => x).ToList();
        }

        /// <summary>
        /// Builds one active meter for a module code. The code becomes both Number and ModelType,
        /// and the model text is the configuration's description followed by the code in
        /// parentheses, for example description + "(8001)".
        /// </summary>
        private Meter createMeterForModule(Device device, string modelType)
        {
            // The code must be one the supported-module configuration can describe, because its
            // ModuleDescription is read straight away.
            var txkCofigurationList = Tbk100SupportedModules.GetConfigurationList(modelType);

            return new Meter
            {
                Active = true,
                Number = modelType,
                Model = txkCofigurationList.ModuleDescription + "(" + modelType + ")",
                Device = device,
                Address = device.Address,
                NetworkAddress = 1,
                Timeout = 0,
                ModelType = modelType
            };
        }

        /// <summary>
        /// Adds one or two generic meters to each device, then returns all stored meters.
        /// </summary>
        private List<Meter> CreateMetersForDevices(List<Device> devices, TbkDispatcherContext db)
        {
            foreach (var d in devices)
            {
                // Next(1, 3) yields 1 or 2.
                var meterCount = random.Next(1, 3);
                // Network addresses run from 1 to meterCount, so each device's meters are numbered
                // from 1.
                for (var i = 1; i < meterCount + 1; i++)
                {
                    var m = new Meter
                    {
                        Active = true,
                        Number = random.Next(1, 9999).ToString(),
                        Model = "ТБК",
                        Device = d,
                        Address = d.Address,
                        NetworkAddress = i,
                        Timeout = 0
                    };
                    db.Meter.Add(m);
                }
            }

            db.SaveChanges();

            return db.Meter.Select(x => x).ToList();
        }

        /// <summary>
        /// Creates 33 devices for each address, each with a random transport type and matching
        /// connection settings, then returns all stored devices.
        /// </summary>
        private List<Device> CreateDevicesForAddresses(List<Address> addresses, TbkDispatcherContext db)
        {
            foreach (var address in addresses)
            {
                for (var i = 0; i < 33; i++)
                {
                    var device = new Device
                    {
                        Address = address,
                        isDisabled = false,
                        LastConnectionStatus = "",
                        LastConnectionTimestamp = DateTime.Now.AddHours(-random.NextDouble() * 10),
                    };

                    // One draw in [0, 1) splits devices roughly into thirds: CSD below 0.33,
                    // Ethernet converter up to 0.66, serial from there on.
                    var dataTransferModel = random.NextDouble();
                    if (dataTransferModel < 0.33)
                    {
                        device.DataTransferDeviceModelType = DataTransferDeviceModelType.CSD.Value;
                        // Joins two five-digit draws, 90000 to 98998 and 10000 to 99998, into a
                        // ten-digit string.
                        device.SimNumber1 = random.Next(90000, 98999).ToString() + random.Next(10000, 99999).ToString();
                    }
                    else if (dataTransferModel >= 0.33 && dataTransferModel < 0.66)
                    {
                        device.DataTransferDeviceModelType = DataTransferDeviceModelType.ETHERNET_CONVERTER.Value;
                        // Each octet is 1 to 254, since the upper bound is exclusive.
                        device.TcpIpaddress = random.Next(1, 255).ToString() + "."
                            + random.Next(1, 255).ToString() + "."
                            + random.Next(1, 255).ToString() + "."
                            + random.Next(1, 255).ToString();
                        // The port ranges from 1000 to 49999.
                        device.TcpPort = random.Next(1000, 50000);
                    }
                    else if (dataTransferModel >= 0.66)
                    {
                        device.DataTransferDeviceModelType = DataTransferDeviceModelType.SERIAL.Value;
                        // The port name ranges from COM1 to COM11.
                        device.SerialPortName = "COM" + random.Next(1, 12).ToString();
                    }

                    db.Device.Add(device);
                }
            }

            // A single save covers all devices, and the returned list includes any devices stored
            // earlier.
            db.SaveChanges();

            return db.Device.Select(x => x).ToList();
        }

        /// <summary>
        /// Stores nine sample addresses and returns every address in the table. Duplicates are
        /// allowed: two entries share city, street and number and differ only in Housing versus
        /// Description. Three entries differ only by Flat, and one has no city.
        /// </summary>
        private List<Address> CreateAddresses(TbkDispatcherContext db)
        {
            var address = new List<Address>();
            address.Add(new Address
            {
                City = "Примерск",
                Street = "Садовая",
                Number = "12",
                Housing = "А"
            });
            address.Add(new Address
            {
                City = "Примерск",
                Street = "Луговая",
                Number = "5",
            });
            address.Add(new Address
            {
                Street = "Кленовая",
                Number = "7",
            });

            address.Add(new Address
            {
                City = "Тестовск",
                Street = "Парковая",
                Number = "10",
                Housing = "4"
            });

            address.Add(new Address
            {
                City = "Тестовск",
                Street = "Парковая",
                Number = "11",
                Description = "На поверке"
            });
            address.Add(new Address
            {
                City = "Тестовск",
                Street = "Парковая",
                Number = "10",
                Description = "На поверке"
            });
            address.Add(new Address
            {
                City = "Примерск",
                Street = "Берёзовая",
                Number = "3",
                Flat = "14"
            });
            address.Add(new Address
            {
                City = "Примерск",
                Street = "Берёзовая",
                Number = "3",
                Flat = "15"
            });
            address.Add(new Address
            {
                City = "Примерск",
                Street = "Берёзовая",
                Number = "3",
                Flat = "25"
            });

            // Adds and saves all nine together, so the keys exist before the table is read back.
            db.Address.AddRange(address);
            db.SaveChanges();

            return db.Address.Select(x => x).ToList();
        }
    }
}
