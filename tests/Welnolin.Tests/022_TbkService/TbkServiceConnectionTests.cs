using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TbkDeviceStandIn;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Common;
using Welnolin.M2M.Base.ComStatus.ViewModels;
using Welnolin.M2M.Base.DataExchangeCore;
using Welnolin.M2M.Base.DataTransfers;
using Welnolin.M2M.Tbk.TbkProtocol;
using Welnolin.Programs.Tbk.TbkService.Configuration;
using Welnolin.Tests.ImportExport;

namespace Welnolin.Tests.TbkService
{
    [TestClass]
    public class TbkServiceConnectionTests
    {
        /// <summary>
        /// The connection settings go from TbkServiceConfiguration into the connection view
        /// model as the main window builds it, the data transfer factory opens an Ethernet
        /// converter to the stand-in, and the settings window's requests (close, open, save) act
        /// on it and come back to the configuration.
        /// </summary>
        [TestMethod]
        public void EthernetConverterSettings_ReachTheStandInAndAreSaved()
        {
            using var meter = TbkMeter.CreateSample();
            int port = meter.Start();
            var configuration = TbkServiceConfiguration.GetInstance();
            configuration.DeviceModelType = DataTransferDeviceModelType.ETHERNET_CONVERTER;
            configuration.TcpIpAddress = "127.0.0.1";
            configuration.TcpPort = port;
            configuration.TcpTimeout = 3000;
            configuration.DeviceAddress = meter.NetworkAddress;

            // MainWindow.CreateTbkSerialConfigurationViewModel, ConfigurateDataTransfer, SetupUart
            var device = new Device
            {
                TcpIpaddress = configuration.TcpIpAddress, TcpPort = configuration.TcpPort,
                DataTransferDeviceModelType = configuration.DeviceModelType.Value
            };
            var meterEntity = new Meter { Timeout = configuration.TcpTimeout, NetworkAddress = configuration.DeviceAddress };
            var viewModel = new TbkSerialConfigurationViewModel(device, meterEntity) { TcpTimeout = configuration.TcpTimeout };
            var factory = new DataTransferFactory();
            factory.Configurate(factory.GetExistOrCreateNew(device), device, meterEntity, true);
            string key = viewModel.TcpIpAddress + ":" + viewModel.TcpPort;
            viewModel.SerialUart = DataTransferFactory.AllConnectionMap[key];
            TbkDevice.DeviceAddress = (byte)configuration.DeviceAddress;
            var requests = new List<string>();
            viewModel.PropertyChanged += (sender, e) => requests.Add(e.PropertyName);

            Assert.AreEqual(DataTransferDeviceModelType.ETHERNET_CONVERTER, viewModel.DeviceModelType);
            Assert.IsTrue(viewModel.isOk());
            Assert.AreEqual("3412", new TbkDevice(factory.GetExistByConnectionName(key)).ReadValue("F001").BytesToHex());

            viewModel.ComPortCloseCommandAsync();
            Assert.IsFalse(viewModel.isOk());
            viewModel.ComPortOpenCommandAsync();
            factory.Configurate(factory.GetExistOrCreateNew(device), device, meterEntity, true);
            Assert.IsTrue(viewModel.isOk());

            viewModel.TcpTimeout = 1500;
            viewModel.SaveData();
            configuration.TcpTimeout = viewModel.TcpTimeout;
            CollectionAssert.AreEqual(new[] { "NeedConfigurateDataTransferWithoutOpen", "NeedConfigurateDataTransfer", "SaveData" },
                requests.FindAll(name => name != nameof(viewModel.CurrentStatus)));
            Assert.AreEqual(1500, TbkServiceConfiguration.GetInstance().TcpTimeout);
            viewModel.SerialUart.Close();
        }

        /// <summary>
        /// The Debug tab's read, write and level buttons reach the device over the program's
        /// data transfer.
        /// </summary>
        [TestMethod]
        public void DebugTab_ReadWriteAndLevelReachTheDevice()
        {
            using var device = new TbkServiceDevice();
            var tbkDevice = new TbkDevice(new TcpClientDataTransfer(device.Connection));

            Assert.AreEqual("0280", tbkDevice.ReadValue("F000").BytesToHex());
            Assert.IsTrue(tbkDevice.WriteValue("0200", "0000C841"));
            Assert.AreEqual(25f, BitConverter.ToSingle(device.Meter.GetRegister("0200")));
            Assert.IsTrue(tbkDevice.ChangeLevel(byte.Parse("1")));
            Assert.AreEqual(1, device.Meter.Level);
        }
    }
}
