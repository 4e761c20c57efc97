using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using GsmServer;
using Welnolin.Base.Dispatcher.DB.Repositories;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.Entities.Utils;
using Welnolin.Base.Dispatcher.ViewModels.ViewModels;
using Welnolin.Programs.Tbk.TbkDispatcher.DB;
using Welnolin.Programs.Tbk.TbkDispatcher.Entities;
using Welnolin.Tests.DataExchangeCore;
using Welnolin.Tests.DispatcherViewModels;

namespace Welnolin.Tests.GsmServerTests
{
    /// <summary>
    /// StartServerAsync shows a WPF message box once it listens, which can't run here; the test
    /// listens on a loopback port itself and hands each accepted modem to the server's own
    /// HandleClient, as StartServerAsync's accept loop does.
    /// </summary>
    [TestClass]
    public class TcpCommunicationServerTests : PollingFixture
    {
        [TestMethod]
        public void ModemLogin_KnownSerialIsPolled()
        {
            var meter = SaveMeter(DataTransferDeviceModelType.GSM_MODEM);
            var factory = new TbkDispatcherContextFactory();
            var server = new TcpCommunicationServer(new DeviceRepository(factory), new MeterRepository(factory),
                new MeterEventRepository(factory), new MeterValueRepository(factory), new MeterSettingsValueRepositore(factory));
            int ended = 0;
            server.OnDataExchangeEnd += (s, e) => ended++;
            var handleClient = typeof(TcpCommunicationServer).GetMethod("HandleClient", BindingFlags.NonPublic | BindingFlags.Instance);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            try
            {
                // The registry form gives the point the modem's serial and module.
                var form = new PointRegistryViewModel(new AddressRepository(factory), new MeterRepository(factory), new DeviceRepository(factory),
                    new PointRegistryViewConfiguration { AllowedMeterProperties = new List<KeyValueCode>() }, null, meter, null);
                form.EditedDevice.Device.SerialNumber = "1234";
                form.EditedDevice.Device.ModuleType = "8002";
                DispatcherViewModelsTests.Save(() => form.SaveObjectsCommand.Execute(null));
                StandIn.ConnectTo("127.0.0.1", port);
                ((Task)handleClient.Invoke(server, new object[] { listener.AcceptTcpClient(), new CancellationTokenSource() })).Wait();

                Assert.AreEqual(1, ended);
                Assert.AreEqual(2, StoredValues(meter, MeterValueType.HOUR).Cast<TbkValue>().Count(h => h.Q_otop != null));
                Assert.AreEqual(3, new MeterEventRepository(factory).FindAllSorted(meter.Id).Count);
                Assert.AreEqual(0, StoredValues(meter, MeterValueType.CURRENT).Count);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
