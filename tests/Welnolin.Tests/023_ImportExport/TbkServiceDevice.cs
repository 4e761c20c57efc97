using System;
using System.IO;
using TbkDeviceStandIn;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Tool.DeviceContext;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.M2M.Base.ComStatus.ViewModels;
using Welnolin.M2M.Base.DataTransfers;
using Welnolin.M2M.Tbk.TbkProtocol;
using Welnolin.Programs.Tbk.TbkService.Configuration;
using Welnolin.Programs.Tbk.TbkService.TbkProject.DTO;
using Welnolin.Programs.Tbk.TbkService.TbkProjectIO;

namespace Welnolin.Tests.ImportExport
{
    /// <summary>
    /// The TbkService program's device as its main window joins it, over an Ethernet converter
    /// connection to the meter stand-in: connection view model, TbkDeviceState, TbkDeviceContext;
    /// the state read on connect, the program at user level.
    /// </summary>
    public sealed class TbkServiceDevice : IDisposable
    {
        public static readonly string SampleBd = Path.Combine(AppContext.BaseDirectory, "BD");

        public TbkServiceDevice()
        {
            Meter = TbkMeter.CreateSample();
            int port = Meter.Start();
            var configuration = TbkServiceConfiguration.GetInstance();
            configuration.BDTbkPath = SampleBd;
            configuration.AutoReadValues = false;
            configuration.Password2 = "12345678";
            configuration.Login = "";
            configuration.Password = "";
            configuration.Token = null;
            var device = new Device { TcpIpaddress = "127.0.0.1", TcpPort = port, DataTransferDeviceModelType = DataTransferDeviceModelType.ETHERNET_CONVERTER.Value };
            Connection = new TcpConnection(device);
            Connection.TryOpen();
            TbkDevice.DeviceAddress = Meter.NetworkAddress;
            ConfigurationViewModel = new TbkSerialConfigurationViewModel(device, new Meter { NetworkAddress = Meter.NetworkAddress })
            {
                SerialUart = Connection
            };
            State = new TbkDeviceState();
            Context = new Programs.Tbk.TbkService.TbkDeviceContext.TbkDeviceContext(
                new TcpClientDataTransfer(Connection), ConfigurationViewModel, State);
            Context.createProtocolDevice().RefreshDeviceState(State);
            DeviceUtilsService.UpdateSerial(Context);
            TbkDeviceAccessManager.GetInstance().SetAccessLevel(ParamAccessType.User);
        }

        public TbkMeter Meter { get; }
        public TcpConnection Connection { get; }
        public TbkSerialConfigurationViewModel ConfigurationViewModel { get; }
        public TbkDeviceState State { get; }
        public Programs.Tbk.TbkService.TbkDeviceContext.TbkDeviceContext Context { get; }

        public TbkDevice CreateDevice()
        {
            return (TbkDevice)Context.createProtocolDevice();
        }

        /// <summary>
        /// A new project from the connected device, as the main window's command makes it.
        /// </summary>
        public Project CreateProjectFromDevice()
        {
            var project = (Project)new ProjectManager().CreateNewProjectFromDevice(CreateDevice());
            project.ParamAccessFilter = TbkDeviceAccessManager.GetInstance().CurrentAccessType;
            return project;
        }

        public void Dispose()
        {
            Connection.Close();
            Meter.Stop();
        }
    }
}
