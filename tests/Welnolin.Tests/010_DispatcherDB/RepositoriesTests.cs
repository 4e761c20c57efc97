using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Welnolin.Base.Dispatcher.Configuration;
using Welnolin.Base.Dispatcher.DB.Repositories;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.IRepositories;
using Welnolin.Programs.Tbk.TbkDispatcher.DB;
using Welnolin.Programs.Tbk.TbkDispatcher.Entities;

namespace Welnolin.Tests.DispatcherDBTests
{
    /// <summary>
    /// The repositories as the program builds them, on a database made by the start's migrate step.
    /// </summary>
    [TestClass]
    public class RepositoriesTests
    {
        private static readonly DateTime Hour = new DateTime(2025, 10, 26, 2, 0, 0);

        private string _dbPath;
        private TbkDispatcherContextFactory _factory;
        private Meter _meter;

        [TestInitialize]
        public void Init()
        {
            _dbPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db");
            new TbkDispatcherConfiguration().BdTbkPath = _dbPath;
            _factory = new TbkDispatcherContextFactory();
            using (var context = _factory.CreateInstance())
                TbkDispatcherDBChecker.ApplyMigrations(context.Database);

            IAddressRepository addressRepository = new AddressRepository(_factory);
            IDeviceRepository deviceRepository = new DeviceRepository(_factory);
            IMeterRepository meterRepository = new MeterRepository(_factory);
            var address = addressRepository.Save(new Address { City = "Город", Street = "Улица" });
            var device = deviceRepository.Save(new Device { AddressId = address.Id, SerialNumber = "1234", ModuleType = "8002", TcpPort = 4001 });
            meterRepository.SaveAll(new List<Meter>
            {
                new Meter { AddressId = address.Id, DeviceId = device.Id, Number = "1234", ModelType = "8002", Series = "1" },
                new Meter { AddressId = address.Id, DeviceId = device.Id, Number = "1235", ModelType = "8002", Series = "1" },
            });
            _meter = meterRepository.FindBySerialNumberAndModuleAndSeries("1234", "8002", "1");
        }

        [TestCleanup]
        public void Cleanup()
        {
            SqliteConnection.ClearAllPools();
            File.Delete(_dbPath);
        }

        [TestMethod]
        public void AddressWithDeviceAndMeters_AreFoundBySerialAndModule()
        {
            IDeviceRepository deviceRepository = new DeviceRepository(_factory);
            IMeterRepository meterRepository = new MeterRepository(_factory);

            var device = deviceRepository.FindBySerialNumberAndModule("1234", "8002").Single();
            Assert.HasCount(2, device.Meters);
            Assert.IsTrue(device.Meters.All(m => m.Address.City == "Город"));
            Assert.IsEmpty(deviceRepository.FindBySerialNumberAndModule("1234", "8001"));

            Assert.IsNull(meterRepository.FindBySerialNumberAndModuleAndSeries("1234", "8002", "2"));
            var meter = meterRepository.FindAllBySerialNumberWithAddressAndDevice("1234").Single();
            Assert.AreEqual("1234", meter.Device.SerialNumber);
            Assert.AreEqual("Улица", meter.Address.Street);
        }

        [TestMethod]
        public void HourValues_UpsertedTwice_KeepOneRowEach()
        {
            IMeterValueRepository repository = new MeterValueRepository(_factory);
            // 02:00 comes twice: the hour repeated at the clock change.
            List<MeterValue> Read(double t) => new List<MeterValue>
            {
                HourValue(Hour.AddHours(-1), t), HourValue(Hour, t), HourValue(Hour, t + 1), HourValue(Hour.AddHours(1), t),
            };

            repository.UpsertArchive(_meter, MeterValueType.HOUR.Value, Read(10));
            repository.UpsertArchive(_meter, MeterValueType.HOUR.Value, Read(20));

            var stored = repository.Find(_meter.Id, MeterValueType.HOUR, Hour.AddHours(-1), Hour.AddHours(1)).Cast<TbkValue>().ToList();
            CollectionAssert.AreEquivalent(new double?[] { 20, 20, 21, 20 }, stored.Select(v => v.T_obr).ToList());
        }

        [TestMethod]
        public void Events_UpsertedTwice_KeepWinterAndSummerHourApart()
        {
            IMeterEventRepository repository = new MeterEventRepository(_factory);
            // Two events in one second at 03:00.
            List<MeterEvent> Read(string message) => new List<MeterEvent>
            {
                Event(Hour, true, message), Event(Hour, false, message), Event(Hour.AddHours(1), true, message), Event(Hour.AddHours(1), true, message),
            };

            repository.UpsertAllForMeter(_meter, Read("первое"));
            repository.UpsertAllForMeter(_meter, Read("второе"));
            repository.UpsertAll(Read("третье"));
            new MeterEventRepository(_factory).Upsert(Event(Hour, false, "летнее"));

            var stored = repository.Find(_meter.Id, Hour, Hour.AddHours(1));
            Assert.HasCount(4, stored);
            Assert.AreEqual("третье", stored.Single(e => e.ReadTimestamp == Hour && e.IsWinter).Message);
            Assert.AreEqual("летнее", stored.Single(e => e.ReadTimestamp == Hour && !e.IsWinter).Message);
        }

        [TestMethod]
        public void UpsertedEvents_LeaveTheirMeterAsStored()
        {
            IMeterEventRepository repository = new MeterEventRepository(_factory);
            IMeterRepository meterRepository = new MeterRepository(_factory);
            var events = new List<MeterEvent> { Event(Hour, true, "событие") };
            events[0].Meter = _meter;
            repository.UpsertAllForMeter(_meter, events);

            var polled = meterRepository.FindById(_meter.Id);
            polled.LastEventsTimestamp = Hour;
            meterRepository.Save(polled);
            repository.UpsertAllForMeter(_meter, events);

            Assert.AreEqual(Hour, meterRepository.FindById(_meter.Id).LastEventsTimestamp);
        }

        [TestMethod]
        public void MeterPeriods_AreSavedAndFound()
        {
            IMeterPeriodRepository repository = new MeterPeriodRepository(_factory);
            repository.SaveAll(new List<MeterPeriod>
            {
                new MeterPeriod(_meter, new DateTime(2025, 1, 1), MeterPeriodType.NORMAL),
                new MeterPeriod(_meter, new DateTime(2025, 1, 10), MeterPeriodType.SPECIAL),
                new MeterPeriod(_meter, new DateTime(2025, 1, 20), MeterPeriodType.NORMAL),
            });

            var periods = repository.FindAllByMeterAndPeriodsWithStartingPeriod(_meter, new DateTime(2025, 1, 5), new DateTime(2025, 1, 15));
            CollectionAssert.AreEqual(new[] { MeterPeriodType.NORMAL, MeterPeriodType.SPECIAL }, periods.Select(p => p.PeriodType).ToArray());
            Assert.AreEqual(new DateTime(2025, 1, 20), repository.FindFirstPeriodAfterGivenPeriod(_meter, new DateTime(2025, 1, 15)).PeriodStart);
        }

        [TestMethod]
        public void SettingsValues_AreSavedOncePerMeterAndFound()
        {
            IMeterSettingsValueRepository repository = new MeterSettingsValueRepositore(_factory);
            // As the device reads them: with their meter.
            repository.SaveData(new TbkSettingsValue { MeterId = _meter.Id, Meter = _meter, Net_number_RS_485 = "1" });
            repository.SaveData(new TbkSettingsValue { MeterId = _meter.Id, Net_number_RS_485 = "2" });

            var settings = (TbkSettingsValue)repository.FindByMeterId(_meter.Id);
            Assert.AreEqual("2", settings.Net_number_RS_485);
        }

        private TbkValue HourValue(DateTime readTimestamp, double t) =>
            new TbkValue { MeterId = _meter.Id, ValueType = MeterValueType.HOUR.Value, ReadTimestamp = readTimestamp, T_obr = t };

        private MeterEvent Event(DateTime readTimestamp, bool isWinter, string message) =>
            new MeterEvent { MeterId = _meter.Id, ReadTimestamp = readTimestamp, IsWinter = isWinter, Message = message };
    }
}
