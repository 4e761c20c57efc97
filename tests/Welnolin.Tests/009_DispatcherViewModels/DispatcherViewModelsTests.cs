using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TbkDeviceStandIn;
using Welnolin.Base.Dispatcher.Configuration;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.Entities.Utils;
using Welnolin.Base.Dispatcher.Reports.HtmlParser;
using Welnolin.Base.Dispatcher.ViewModels.DTO;
using Welnolin.Base.Dispatcher.ViewModels.ViewModels;
using Welnolin.M2M.Base.DataExchangeCore;
using Welnolin.M2M.Tbk.ArchiveProtocols.Tbk;
using Welnolin.Programs.Tbk.TbkDispatcher.Entities;
using Welnolin.Tests.ImportExport;

namespace Welnolin.Tests.DispatcherViewModels
{
    [TestClass]
    public class DispatcherViewModelsTests
    {
        private static PointRegistryViewConfiguration RegistryConfiguration() => new PointRegistryViewConfiguration
        {
            DefaultMeterModel = "ТБК 100",
            DefaultNetworkAddress = 1,
            DefaultTimeout = 1000,
            HourValueRequired = true,
            AllowedMeterProperties = new List<KeyValueCode> { new KeyValueCode("Наименование потребителя", "", "ConsumerName") }
        };

        /// <summary>
        /// A save as its form starts it; the confirmation shown afterwards is stepped over, as it
        /// needs WPF, which does not load here.
        /// </summary>
        internal static void Save(Action save)
        {
            try
            {
                save();
            }
            catch (FileNotFoundException e) when (e.FileName.StartsWith("PresentationFramework"))
            {
            }
        }

        /// <summary>
        /// The registry form saves an address, a device and a meter; a second form adds a meter
        /// to the same address and device; the tree shows them, moves an address up and keeps the
        /// order; a deleted meter leaves the tree.
        /// </summary>
        [TestMethod]
        public void PointRegistry_SavesPointsThatTheTreeShowsOrdersAndDeletes()
        {
            using var db = new DispatcherDatabase();
            var first = new PointRegistryViewModel(db.Addresses, db.Meters, db.Devices, RegistryConfiguration(), null, null, null);
            first.EditedAddress.Address.City = "Казань";
            first.EditedDevice.SelectedDataTransferDeviceModelType = DataTransferDeviceModelType.ETHERNET_CONVERTER;
            first.EditedDevice.Device.TcpIpaddress = "127.0.0.1";
            first.EditedMeter.Meter.Number = "1234";
            Save(() => first.SaveObjectsCommand.Execute(null));

            var second = new PointRegistryViewModel(db.Addresses, db.Meters, db.Devices, RegistryConfiguration(), null, null, null);
            second.SelectedAddress = second.AddressesList.Single(a => a.Address.City == "Казань");
            second.OnSelectAddressCommand.Execute(null);
            second.SelectedDevice = second.DevicesList.Single(d => d.Device.Id != 0);
            second.OnSelectDeviceCommand.Execute(null);
            second.EditedMeter.Meter.Number = "5678";
            Save(() => second.SaveObjectsCommand.Execute(null));
            db.Addresses.Save(new Address { City = "Уфа" });

            var tree = new MetersTreeViewModel(db.Addresses, db.Meters, null);
            Assert.AreEqual(2, tree.Addresses.Count);
            var kazan = tree.Addresses.Single(a => a.Address.City == "Казань");
            CollectionAssert.AreEquivalent(new[] { "1234", "5678" }, kazan.Meters.Select(m => m.Meter.Number).ToArray());
            Assert.AreEqual(DataTransferDeviceModelType.ETHERNET_CONVERTER.Value, kazan.Meters[0].Meter.Device.DataTransferDeviceModelType);
            Assert.AreEqual(kazan.Meters[0].Meter.DeviceId, kazan.Meters[1].Meter.DeviceId);

            tree.SelectedObject = tree.Addresses[1];
            tree.OnMoveUp(null, EventArgs.Empty);
            tree.SaveAddressesOrder();
            var moved = tree.Addresses[0].Address.City;
            tree.UpdateTree();
            Assert.AreEqual(moved, tree.Addresses[0].Address.City);

            tree.SelectedObject = tree.Addresses.Single(a => a.Address.City == "Казань").Meters[0];
            db.Meters.Delete(((TreeMeterDto)tree.SelectedObject).Meter);
            tree.UpdateTree();
            Assert.AreEqual(1, tree.Addresses.Single(a => a.Address.City == "Казань").Meters.Count);
        }

        /// <summary>
        /// On a serial port, a detected device unknown to the database becomes a point only when
        /// the user confirms it; then the address, the device and the meter are linked.
        /// </summary>
        [TestMethod]
        public void DetectedDevice_IsSavedAsAPointOnlyOnCreate()
        {
            using var db = new DispatcherDatabase();
            var detected = new DetectedDispatcherMeterDeviceModel
            {
                ComPortName = "COM3", ComSpeed = 9600, DeviceAddress = 1, ModuleHex = "8002", Series = "0021", SerialNumber = "1234"
            };
            var viewModel = new CreateDispatcherDeviceViewModel(new List<DetectedDispatcherMeterDeviceModel> { detected }, db.Addresses, db.Meters, db.Devices);
            Assert.AreEqual(0, db.Addresses.FindAll().Count + db.Devices.FindAll().Count + db.Meters.FindAll().Count);

            viewModel.CreatedAddress.Street = "Ленина";
            Save(() => viewModel.OnCreateCommand.Execute(null));

            var meter = db.Meters.FindAllWithDevices().Single();
            Assert.AreEqual("Ленина", meter.Address.Street);
            Assert.AreEqual("COM3", meter.Device.SerialPortName);
            Assert.AreEqual(meter.AddressId, meter.Device.AddressId);
        }

        /// <summary>
        /// The exchange window runs the ticked hour task of a meter on the device stand-in
        /// through DataExchangeTaskExecutor; the archive is stored and the task marked successful.
        /// The window's settings, saved on close, are what the next window starts with.
        /// </summary>
        [TestMethod]
        public async Task DataExchange_RunsTheSelectedTaskAndStoresTheArchive()
        {
            using var db = new DispatcherDatabase();
            using var device = TbkMeter.CreateSample();
            var meter = db.CreatePoint(device.Start());
            meter.CurrentValueRequired = true;
            var executor = new DataExchangeTaskExecutor(new TbkProtocolDeviceFactory(), db.MeterValues, db.MeterEvents, db.Meters, db.Devices, db.SettingsValues);
            var viewModel = new DataExchangeViewModel(new List<Meter> { meter }, new List<Meter> { meter }, executor);
            foreach (var task in viewModel.Tasks)
            {
                task.Selected = task.DataExchangeTask.MeterValueType == MeterValueType.HOUR;
            }
            var ended = false;
            viewModel.OnDataExchangeEnd += (s, e) => ended = true;

            await viewModel.RunDataExchangeCommand.ExecuteAsync();

            Assert.IsTrue(ended);
            Assert.IsTrue(viewModel.Tasks.Single(t => t.Selected).Success);
            var heat = db.MeterValues.Find(meter.Id, MeterValueType.HOUR, DateTime.Now.AddDays(-1), DateTime.Now)
                .OrderBy(h => h.ReadTimestamp).Cast<TbkValue>().Where(h => h.Q_otop.HasValue).Select(h => h.Q_otop.Value).ToArray();
            CollectionAssert.AreEqual(new[] { 0.5, 2.5 }, heat, "the middle hour holds no data");

            viewModel.ExchangeSettings.IsDaySelected = false;
            viewModel.ExchangeSettings.IsSettingsSelected = false;
            viewModel.ExchangeSettings.HourPeriodType = DataExchangePeriodType.ALL;
            viewModel.SaveDataExchangeSettings();
            var next = new DataExchangeViewModel(new List<Meter> { meter }, new List<Meter> { meter }, executor);
            Assert.IsFalse(next.ExchangeSettings.IsDaySelected);
            Assert.AreEqual(DataExchangePeriodType.ALL, next.ExchangeSettings.HourPeriodType);
            // The "Текущие" and "Настройки" ticks choose whether current values and settings are read.
            Assert.IsTrue(next.Tasks.Single(t => t.DataExchangeTask.MeterValueType == MeterValueType.CURRENT).Selected);
            Assert.IsFalse(next.Tasks.Single(t => t.DataExchangeTask.MeterValueType == MeterValueType.SETTINGS).Selected);
        }

        /// <summary>
        /// The auto-read settings are stored and a new view model reads them back; applying
        /// them starts the schedule, whose hour tick polls the meters ticked in the tree (a tick
        /// while none is ticked does not hold back the next), and the button stops it.
        /// </summary>
        [TestMethod]
        public void AutoRead_SettingsAreSavedReadBackAndTheScheduleStartsPollsAndStops()
        {
            using var db = new DispatcherDatabase();
            using var device = TbkMeter.CreateSample();
            var meter = db.CreatePoint(device.Start());
            var tree = new MetersTreeViewModel(db.Addresses, db.Meters, null);
            var treeMeter = tree.Addresses.SelectMany(a => a.Meters).Single();
            var viewModel = new AutoReadViewModel(tree);
            var statuses = new List<bool>();
            viewModel.StatusChanged += (s, e) => statuses.Add(viewModel.IsCurrentScheduleExectuted);
            viewModel.ExchangeExecuting += (s, e) => { };
            viewModel.IsHourValueRequired = true;
            viewModel.IsDayValueRequired = false;
            viewModel.StartHourForHourArchive = 3;
            viewModel.HourPeriodType = AutoReadPeriodTypes.SIX_HOURS;
            viewModel.IntervalPeriodType = AutoReadPeriodTypes.HOUR;

            viewModel.ApplySettingsCommand.Execute(null);
            // The hour timer's ticks, as the timer calls them: first with no meter ticked.
            var hourTick = typeof(AutoReadViewModel).GetMethod("RunHourExchange", BindingFlags.NonPublic | BindingFlags.Instance);
            hourTick.Invoke(viewModel, new object[] { null });
            treeMeter.IsChecked = true;
            hourTick.Invoke(viewModel, new object[] { null });
            var polled = SpinWait.SpinUntil(() => db.MeterValues.Find(meter.Id, MeterValueType.HOUR, DateTime.Now.AddDays(-1), DateTime.Now).Count > 0, TimeSpan.FromSeconds(30));
            viewModel.ChangeStateCommand.Execute(null);

            Assert.IsTrue(polled, "the hour tick stores the ticked meter's hour archive");

            CollectionAssert.AreEqual(new[] { true, false }, statuses);
            var readBack = new AutoReadViewModel(tree);
            Assert.IsTrue(readBack.IsHourValueRequired);
            Assert.IsFalse(readBack.IsDayValueRequired);
            Assert.AreEqual(3, readBack.StartHourForHourArchive);
            Assert.AreSame(AutoReadPeriodTypes.SIX_HOURS, readBack.HourPeriodType);
            Assert.AreSame(AutoReadPeriodTypes.HOUR, readBack.IntervalPeriodType);
        }

        /// <summary>
        /// The meter info panel builds the hour table from stored values, each hour's heat in
        /// the column of the tariff period in force (the template's summer/winter cells).
        /// </summary>
        [TestMethod]
        public void MeterInfo_BuildsTheHourTableFromStoredValuesByTariffPeriod()
        {
            using var db = new DispatcherDatabase();
            var meter = db.CreatePoint(0);
            var hour = DateTime.Today.AddDays(-1).AddHours(10);
            db.MeterValues.SaveOnlyNew(new List<MeterValue>
            {
                new TbkValue { MeterId = meter.Id, ValueType = MeterValueType.HOUR.Value, ReadTimestamp = hour, Q_otop = 1.5 },
                new TbkValue { MeterId = meter.Id, ValueType = MeterValueType.HOUR.Value, ReadTimestamp = hour.AddHours(1), Q_otop = 2.5 }
            });
            db.MeterPeriods.SaveAll(new List<MeterPeriod> { new MeterPeriod { MeterId = meter.Id, PeriodStart = hour.AddHours(1), PeriodType = MeterPeriodType.WINTER } });
            var viewModel = new MeterInfoViewModel(new MeterInfoViewConfiguration { DefaultMeterValueType = MeterValueType.HOUR },
                db.MeterValues, db.MeterEvents, db.MeterPeriods, db.SettingsValues);
            viewModel.CurrentMeter = meter;
            var template = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ReportsTemplates", "8002.template"));

            var rows = viewModel.GetMeterValuesWithPeriods(HtmlUtilParser.GetAdditionalParametersFromTemplate(template));

            Assert.AreEqual(2, rows.Count);
            Assert.AreEqual(1.5, rows[0].AdditionalValues["Q_otop_leto"]);
            Assert.AreEqual(0.0, rows[0].AdditionalValues["Q_otop_zima"]);
            Assert.AreEqual(2.5, rows[1].AdditionalValues["Q_otop_zima"]);
            Assert.AreEqual(0.0, rows[1].AdditionalValues["Q_otop_leto"]);
        }

        /// <summary>
        /// The settings form stores the database path and the module-configuration path; a
        /// migrated database needs no restart.
        /// </summary>
        [TestMethod]
        public void Settings_SavesTheDatabaseAndModuleConfigurationPaths()
        {
            using var db = new DispatcherDatabase();
            using var other = new DispatcherDatabase();
            new TbkDispatcherConfiguration().BdTbkPath = db.FileName;
            var viewModel = new SettingsViewModel();
            var events = new List<string>();
            viewModel.OnSave += (s, e) => events.Add("save");
            viewModel.OnRequestClose += (s, e) => events.Add("close");
            viewModel.BdTbkPath = other.FileName;
            viewModel.ConfigurationBdTbkPath = AppContext.BaseDirectory;
            Assert.IsTrue(viewModel.IsFormChanged());

            viewModel.ExecuteSaveCommand(null);

            Assert.IsTrue(viewModel.IsFormValid);
            CollectionAssert.AreEqual(new[] { "save" }, events);
            var configuration = new TbkDispatcherConfiguration();
            Assert.AreEqual(other.FileName, configuration.BdTbkPath);
            Assert.AreEqual(AppContext.BaseDirectory, configuration.ConfigurationBdTbkPath);
            Assert.IsFalse(new SettingsViewModel().IsFormChanged());
        }
    }
}
