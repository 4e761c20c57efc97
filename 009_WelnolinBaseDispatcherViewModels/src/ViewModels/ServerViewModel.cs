using System;
using System.ComponentModel;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using GsmServer;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.IRepositories;
using Welnolin.Common;
using Welnolin.WpfCommon.MVVM;

namespace Welnolin.Base.Dispatcher.ViewModels.ViewModels
{
    /// <summary>
    /// The GSM/TCP server that modems connect back to (TcpCommunicationServer): its address and
    /// port, start and stop, and the call-back path for one device. After a modem's data is
    /// stored, the tree's polling dates are refreshed.
    /// </summary>
    public class ServerViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// How long a call-back waits for the modem to connect, as TcpCommunicationServer.GetClient
        /// waits.
        /// </summary>
        private const int CallBackTimeoutMs = 25000;

        private readonly TcpCommunicationServer _server;
        private readonly MetersTreeViewModel _metersTreeViewModel;
        private CancellationTokenSource _cancellationTokenSource;
        private bool _isServerRunning;

        public ServerViewModel(IDeviceRepository deviceRepository, IMeterRepository meterRepository,
            IMeterEventRepository meterEventRepository, IMeterValueRepository meterValueRepository,
            IMeterSettingsValueRepository meterSettingsValueRepository, MetersTreeViewModel metersTreeViewModel)
        {
            _metersTreeViewModel = metersTreeViewModel;
            _server = new TcpCommunicationServer(deviceRepository, meterRepository, meterEventRepository,
                meterValueRepository, meterSettingsValueRepository);
            _server.OnDataExchangeEnd += (s, e) =>
                _metersTreeViewModel.UpdateMetersData(_metersTreeViewModel.Addresses.SelectMany(a => a.Meters).Select(m => m.Meter).ToList());
            StartServerCommand = new RelayCommand(o => StartServer(), o => !IsServerRunning);
            StopServerCommand = new RelayCommand(o => _cancellationTokenSource?.Cancel(), o => IsServerRunning);
            SaveServerSettingsCommand = new RelayCommand(o => _server.SetupAddressAndPort(IpAddress, Port));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The address the server listens on; 0.0.0.0 is every address of this machine.
        /// </summary>
        public string IpAddress { get; set; } = "0.0.0.0";

        public int Port { get; set; } = 5000;

        public ICommand StartServerCommand { get; }

        public ICommand StopServerCommand { get; }

        public ICommand SaveServerSettingsCommand { get; }

        public bool IsServerRunning
        {
            get => _isServerRunning;
            private set
            {
                _isServerRunning = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsServerRunning)));
            }
        }

        /// <summary>
        /// The server listens on a worker thread until StopServerCommand cancels it.
        /// </summary>
        private void StartServer()
        {
            _server.SetupAddressAndPort(IpAddress, Port);
            _cancellationTokenSource = new CancellationTokenSource();
            var cancellationTokenSource = _cancellationTokenSource;
            IsServerRunning = true;
            Task.Run(() =>
            {
                try
                {
                    _server.StartServerAsync(cancellationTokenSource);
                }
                catch (Exception ex)
                {
                    NLogDebug.WriteLine(ex.Message);
                }
                finally
                {
                    IsServerRunning = false;
                }
            });
        }

        /// <summary>
        /// The server marks a device in use by its serial number and module.
        /// </summary>
        public bool IsDeviceBusyNow(Device device)
        {
            return _server.CheckDeviceInUse(device.SerialNumber + ":" + device.ModuleType);
        }

        /// <summary>
        /// The running server hands the next connection of this device to
        /// GetTcpClienWithRunningServer instead of polling it itself.
        /// </summary>
        public void SetupRequestedDevice(Device device)
        {
            _server.RequestedClient = null;
            _server.RequestedDevice = device;
        }

        /// <summary>
        /// Waits for the requested device to connect to the running server; null when it does not.
        /// </summary>
        public TcpClient GetTcpClienWithRunningServer()
        {
            var stop = Environment.TickCount64 + CallBackTimeoutMs;
            while (_server.RequestedClient == null && Environment.TickCount64 < stop)
            {
                Thread.Sleep(10);
            }
            var client = _server.RequestedClient;
            _server.RequestedClient = null;
            return client;
        }

        /// <summary>
        /// Without a running server: calls the modem and listens for its connection on the
        /// server's address and port.
        /// </summary>
        public TcpClient GetTcpClien(Device device, Meter meter)
        {
            _server.SetupAddressAndPort(IpAddress, Port);
            return _server.GetClient(device, meter, new CancellationTokenSource());
        }
    }
}
