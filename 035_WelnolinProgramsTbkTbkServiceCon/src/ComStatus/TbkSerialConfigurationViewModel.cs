using System.ComponentModel;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.M2M.Base.DataTransfers;
using Welnolin.M2M.Base.DataTransfers.Exceptions;
using Welnolin.M2M.Base.DataTransfers.ViewModels;

namespace Welnolin.M2M.Base.ComStatus.ViewModels
{
    /// <summary>
    /// The program's connection to the device: its type, port or address and timeouts, taken
    /// from the edited device and meter, and the state of the open connection. The main window
    /// keeps TbkServiceConfiguration in step on "SaveData".
    /// </summary>
    public class TbkSerialConfigurationViewModel : IDataExchangeConfigurationViewModel
    {
        private IBaseConnection _serialUart;
        private DataTransferDeviceModelType _deviceModelType;

        public TbkSerialConfigurationViewModel(Device device, Meter meter)
        {
            DeviceModelType = DataTransferDeviceModelType.GetDataTransferDeviceModelTypeByValue(device.DataTransferDeviceModelType);
            ComPort = device.SerialPortName;
            TcpIpAddress = device.TcpIpaddress;
            TcpPort = device.TcpPort;
            SimNumber1 = device.SimNumber1;
            ComSpeed = meter.BaudRate;
            DeviceAddress = meter.NetworkAddress;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Set while a long exchange runs, for every instance.
        /// </summary>
        public static bool LongBlock { get; set; }

        /// <summary>
        /// A new type is passed on as "DeviceModelType": the main window reloads that type's
        /// speed and timeout and rebuilds the connection.
        /// </summary>
        public DataTransferDeviceModelType DeviceModelType
        {
            get => _deviceModelType;
            set
            {
                _deviceModelType = value;
                OnPropertyChanged(nameof(DeviceModelType));
            }
        }
        public string ComPort { get; set; }
        public string TcpIpAddress { get; set; }
        public int TcpPort { get; set; }
        public string SimNumber1 { get; set; }
        public int ComSpeed { get; set; }
        public int ComTimeout { get; set; }
        public int CsdComSpeed { get; set; }
        public int CsdComTimeout { get; set; }
        public int TcpTimeout { get; set; }
        public int DeviceAddress { get; set; }

        /// <summary>
        /// While false (a device search drives the port) status changes are not passed on.
        /// </summary>
        public bool AnimateOn { get; set; } = true;

        /// <summary>
        /// The connection in use; its status changes are passed on as "CurrentStatus".
        /// </summary>
        public IBaseConnection SerialUart
        {
            get => _serialUart;
            set
            {
                if (_serialUart != null)
                {
                    _serialUart.CurrentStatusEventHandler -= OnCurrentStatusChanged;
                }
                _serialUart = value;
                if (_serialUart != null)
                {
                    _serialUart.CurrentStatusEventHandler += OnCurrentStatusChanged;
                }
                OnPropertyChanged(nameof(SerialUart));
            }
        }

        public ComCurrentStatus CurrentStatus => SerialUart?.CurrentStatus;

        public string CurrentStatusText => CurrentStatus?.Text;

        /// <summary>
        /// The connection is open and the device answers or has not been asked yet.
        /// </summary>
        public bool isOk()
        {
            return CurrentStatus == ComCurrentStatus.Open || CurrentStatus == ComCurrentStatus.AnswerOk;
        }

        public void ThrowIfDataTransferInvalid()
        {
            if (SerialUart == null)
            {
                throw new DataTransferInvalidException("Соединение с прибором не настроено");
            }
        }

        /// <summary>
        /// Asks the main window to store these settings and apply them to the connection.
        /// </summary>
        public void SaveData()
        {
            OnPropertyChanged(nameof(SaveData));
        }

        public void SetupCloseIfOpen()
        {
            if (isOk())
            {
                SerialUart.Close();
            }
        }

        /// <summary>
        /// Gives the connection back the status it had before a cancelled device search.
        /// </summary>
        public void BringBackToStatus(ComCurrentStatus status)
        {
            if (SerialUart != null)
            {
                SerialUart.CurrentStatus = status;
            }
        }

        /// <summary>
        /// Asks the main window to apply these settings to the connection and open it.
        /// </summary>
        public void ComPortOpenCommandAsync()
        {
            OnPropertyChanged("NeedConfigurateDataTransfer");
        }

        /// <summary>
        /// Asks the main window to apply these settings without opening, which closes the
        /// connection; it then stays closed by the user until it is opened again.
        /// </summary>
        public void ComPortCloseCommandAsync()
        {
            OnPropertyChanged("NeedConfigurateDataTransferWithoutOpen");
            if (SerialUart != null)
            {
                SerialUart.CurrentStatus = ComCurrentStatus.ClosedByUser;
            }
        }

        private void OnCurrentStatusChanged(object sender, System.EventArgs e)
        {
            if (AnimateOn)
            {
                OnPropertyChanged(nameof(CurrentStatus));
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
