using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Data.Sqlite;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TbkDeviceStandIn;
using Welnolin.Base.Dispatcher.Configuration;
using Welnolin.Base.Dispatcher.DB.Repositories;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.M2M.Base.DataExchangeCore;
using Welnolin.M2M.Tbk.ArchiveStatus.Converter;
using Welnolin.M2M.Tbk.ArchiveProtocols.Tbk;
using Welnolin.Programs.Tbk.TbkDispatcher.DB;
using Welnolin.Programs.Tbk.TbkDispatcher.Entities;

namespace Welnolin.Tests.DataExchangeCore
{
    /// <summary>
    /// A SQLite file made by the start's migrate path, the BD sample and its module configuration
    /// in the output folder, and the device stand-in on 127.0.0.1.
    /// </summary>
    public abstract class PollingFixture
    {
        private string _dbPath;

        public TbkMeter StandIn { get; private set; }

        [TestInitialize]
        public void Init()
        {
            _dbPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db");
            var configuration = new TbkDispatcherConfiguration();
            configuration.BdTbkPath = _dbPath;
            configuration.ConfigurationBdTbkPath = Path.Combine(AppContext.BaseDirectory, "BD");
            using (var context = new TbkDispatcherContextFactory().CreateInstance())
            {
                TbkDispatcherDBChecker.ApplyMigrations(context.Database);
            }
            StandIn = TbkMeter.CreateSample();
            StandIn.Start();
        }

        [TestCleanup]
        public void Cleanup()
        {
            StandIn.Stop();
            SqliteConnection.ClearAllPools();
            File.Delete(_dbPath);
        }

        /// <summary>
        /// Saves an address with one device and its meter (current values, hour and day archives and
        /// events required), as the point registry does.
        /// </summary>
        public Meter SaveMeter(DataTransferDeviceModelType transferType)
        {
            var factory = new TbkDispatcherContextFactory();
            var address = new AddressRepository(factory).Save(new Address { City = "Город", Street = "Улица" });
            var device = new DeviceRepository(factory).Save(new Device
            {
                AddressId = address.Id,
                DataTransferDeviceModelType = transferType.Value,
                TcpIpaddress = "127.0.0.1",
                TcpPort = StandIn.Port,
                Parity = "N"
            });
            return new MeterRepository(factory).Save(new Meter
            {
                AddressId = address.Id,
                DeviceId = device.Id,
                NetworkAddress = 1,
                Timeout = 1000,
                CurrentValueRequired = true,
                HourValueRequired = true,
                DayValueRequired = true,
                EventsRequired = true
            });
        }

        public static DataExchangeTaskExecutor CreateExecutor()
        {
            var factory = new TbkDispatcherContextFactory();
            return new DataExchangeTaskExecutor(new TbkProtocolDeviceFactory(), new MeterValueRepository(factory),
                new MeterEventRepository(factory), new MeterRepository(factory), new DeviceRepository(factory),
                new MeterSettingsValueRepositore(factory));
        }

        /// <summary>
        /// The meters as the dispatcher's tree loads them, with their devices.
        /// </summary>
        public static List<Meter> LoadMeters()
        {
            return new MeterRepository(new TbkDispatcherContextFactory()).FindAllWithDevices();
        }

        public static List<MeterValue> StoredValues(Meter meter, MeterValueType type)
        {
            return new MeterValueRepository(new TbkDispatcherContextFactory()).Find(meter.Id, type, DateTime.MinValue, DateTime.MaxValue);
        }

    }

    [TestClass]
    public class DataExchangeTaskExecutorTests : PollingFixture
    {
        [TestMethod]
        public void EthernetConverterMeter_PolledTwice_StoresValuesArchivesEventsAndThenOnlyNewRecords()
        {
            var meter = SaveMeter(DataTransferDeviceModelType.ETHERNET_CONVERTER);
            var executor = CreateExecutor();
            var executed = new List<TaskDataExchangeExecutedEventArgs>();
            executor.TaskExecuted += (s, e) => executed.Add((TaskDataExchangeExecutedEventArgs)e);

            executor.RunDataExchange(DataExchangeTaskExecutor.CreateTasksByMeters(LoadMeters()), new CancellationTokenSource());

            Assert.IsTrue(executed.Count == 5 && executed.All(e => e.Success), string.Join("; ", executed.Select(e => e.Task.MeterValueType.Description + " " + e.Message)));
            var current = (TbkValue)StoredValues(meter, MeterValueType.CURRENT).Single();
            Assert.AreEqual(1.25, current.Q_otop);
            Assert.AreEqual(40.0, current.T_obr);
            // One row per hour slot from the device's archive start to its last complete hour.
            var hours = StoredValues(meter, MeterValueType.HOUR).Cast<TbkValue>().ToList();
            Assert.AreEqual(200.5, hours[^3].T_pod);
            Assert.IsNull(hours[^2].T_pod);
            Assert.AreEqual(2.5, hours[^1].Q_otop);
            Assert.AreEqual(2, hours.Count(h => h.Q_otop != null));
            var days = StoredValues(meter, MeterValueType.DAY).Cast<TbkValue>().ToList();
            Assert.AreEqual(2, days.Count(d => d.Q_otop != null));
            // Newest first; each event's text compares it with the one before it, the oldest with none.
            var events = new MeterEventRepository(new TbkDispatcherContextFactory()).FindAllSorted(meter.Id);
            Assert.AreEqual(3, events.Count);
            Assert.AreEqual(ArchiveStatusConverter.GetWarningAndEmergencyStatus(new byte[] { 2, 0, 0, 0 }, new byte[4], new byte[] { 1, 0, 0, 0 }, new byte[4], "8002"), events[1].Message);
            Assert.AreEqual(ArchiveStatusConverter.GetWarningAndEmergencyStatus(new byte[] { 1, 0, 0, 0 }, new byte[4], null, null, "8002"), events[2].Message);
            var settings = (TbkSettingsValue)new MeterSettingsValueRepositore(new TbkDispatcherContextFactory()).FindByMeterId(meter.Id);
            Assert.AreEqual("20.5", settings.Sensor_pulse_weight_Gpod);
            var polled = LoadMeters().Single();
            Assert.AreEqual("8002", polled.ModelType);
            Assert.AreEqual(hours[^1].ReadTimestamp, polled.LastHourValueTimestamp);

            // An hour later the device holds one more hour record and a summer event.
            var lastHour = hours[^1].ReadTimestamp;
            StandIn.Clock = DateTime.Now.AddHours(1);
            StandIn.AddArchiveRecord("0400", lastHour.AddHours(1), 3.5f);
            var eventTime = DateTime.Now.AddMinutes(-5);
            StandIn.SetArray("0917", new[] { new byte[] { 0, Bcd(eventTime.Day), Bcd(eventTime.Month), Bcd(eventTime.Year - 2000) } });
            StandIn.SetArray("0918", new[] { new byte[] { 0, Bcd(eventTime.Second), Bcd(eventTime.Minute), Bcd(eventTime.Hour) } });
            StandIn.SetArray("0919", new[] { new byte[] { 4, 0, 0, 0 } });
            StandIn.SetArray("091A", new[] { new byte[4] });
            StandIn.SetRegister("0916", new byte[] { 0x01, 0x00 });

            executor.RunDataExchange(DataExchangeTaskExecutor.CreateTasksByMeters(LoadMeters()), new CancellationTokenSource());

            var newHours = StoredValues(meter, MeterValueType.HOUR).Cast<TbkValue>().ToList();
            Assert.AreEqual(hours.Count + 1, newHours.Count);
            Assert.AreEqual(3.5, newHours[^1].Q_otop);
            var newDays = StoredValues(meter, MeterValueType.DAY);
            Assert.AreEqual(newDays.Count, newDays.Select(d => d.ReadTimestamp).Distinct().Count());
            events = new MeterEventRepository(new TbkDispatcherContextFactory()).FindAllSorted(meter.Id);
            Assert.AreEqual(4, events.Count);
            var summer = events.Single(e => !e.IsWinter);
            Assert.AreEqual("0919", summer.PropertiesList.Single(p => p.Key == "CurrentEvent1").Code);
            Assert.AreEqual(2, StoredValues(meter, MeterValueType.CURRENT).Count);
        }

        /// <summary>
        /// An hour poll on its own, as the auto-read schedule runs it, of a meter whose model is
        /// not stored yet.
        /// </summary>
        [TestMethod]
        public void NewMeter_HourPollAlone_StoresTheHourArchive()
        {
            var meter = SaveMeter(DataTransferDeviceModelType.ETHERNET_CONVERTER);
            var executed = new List<TaskDataExchangeExecutedEventArgs>();
            var executor = CreateExecutor();
            executor.TaskExecuted += (s, e) => executed.Add((TaskDataExchangeExecutedEventArgs)e);

            executor.RunDataExchange(DataExchangeTaskExecutor.CreateHourTasksByMeters(LoadMeters()), new CancellationTokenSource());

            Assert.IsTrue(executed.Single().Success, executed.Single().Message);
            Assert.AreEqual(2, StoredValues(meter, MeterValueType.HOUR).Cast<TbkValue>().Count(h => h.Q_otop != null));
        }

        private static byte Bcd(int value) => (byte)(value / 10 * 16 + value % 10);
    }
}
