using System;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Welnolin.Base.Dispatcher.Configuration;
using Welnolin.Base.Dispatcher.DB.Repositories;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Programs.Tbk.TbkDispatcher.DB;
using Welnolin.Tests.ImportExport;

namespace Welnolin.Tests.DispatcherViewModels
{
    /// <summary>
    /// A dispatcher database made by the start's path in a temporary file, the BD sample as
    /// the module configuration, and the repositories as MainWindow builds them.
    /// </summary>
    public sealed class DispatcherDatabase : IDisposable
    {
        public DispatcherDatabase()
        {
            FileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db");
            var configuration = new TbkDispatcherConfiguration();
            configuration.BdTbkPath = FileName;
            configuration.ConfigurationBdTbkPath = TbkServiceDevice.SampleBd;
            configuration.DataExchangeSettings = "";
            using (var context = new TbkDispatcherContextFactory().CreateInstance())
            {
                TbkDispatcherDBChecker.ApplyMigrations(context.Database);
            }
        }

        public string FileName { get; }

        public AddressRepository Addresses => new AddressRepository(new TbkDispatcherContextFactory());
        public DeviceRepository Devices => new DeviceRepository(new TbkDispatcherContextFactory());
        public MeterRepository Meters => new MeterRepository(new TbkDispatcherContextFactory());
        public MeterValueRepository MeterValues => new MeterValueRepository(new TbkDispatcherContextFactory());
        public MeterEventRepository MeterEvents => new MeterEventRepository(new TbkDispatcherContextFactory());
        public MeterPeriodRepository MeterPeriods => new MeterPeriodRepository(new TbkDispatcherContextFactory());
        public MeterSettingsValueRepositore SettingsValues => new MeterSettingsValueRepositore(new TbkDispatcherContextFactory());

        /// <summary>
        /// An address with the sample meter (8002, serial 1234, series 0021) behind an Ethernet
        /// converter on this machine; the meter comes back with its device and address.
        /// </summary>
        public Meter CreatePoint(int port)
        {
            var address = Addresses.Save(new Address { City = "Точка" });
            var device = Devices.Save(new Device
            {
                AddressId = address.Id,
                DataTransferDeviceModelType = DataTransferDeviceModelType.ETHERNET_CONVERTER.Value,
                TcpIpaddress = "127.0.0.1",
                TcpPort = port
            });
            var meter = Meters.Save(new Meter
            {
                AddressId = address.Id,
                DeviceId = device.Id,
                Number = "1234",
                ModelType = "8002",
                Series = "0021",
                NetworkAddress = 1,
                Timeout = 1000,
                HourValueRequired = true,
                DayValueRequired = true,
                EventsRequired = true
            });
            return Meters.FindAllWithDevices().Single(m => m.Id == meter.Id);
        }

        public void Dispose()
        {
            SqliteConnection.ClearAllPools();
            File.Delete(FileName);
        }
    }
}
