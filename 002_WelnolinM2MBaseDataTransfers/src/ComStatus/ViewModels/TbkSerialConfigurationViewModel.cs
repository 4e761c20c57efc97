namespace Welnolin.M2M.Base.ComStatus.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using Welnolin.Base.Dispatcher.Entities;
    using Welnolin.Base.Dispatcher.Entities.Enums;
    using Welnolin.M2M.Base.DataTransfers;
    using Welnolin.M2M.Base.DataTransfers.Exceptions;
    using Welnolin.M2M.Base.DataTransfers.ViewModels;

    /// <summary>
    /// Connection settings of the service program (COM port, Ethernet converter, CSD modem) and
    /// the state of the open connection. The program loads the values from its configuration,
    /// and acts on the requests raised as PropertyChanged names: "SaveData" (store and apply),
    /// "DeviceModelType" (another connection type), "NeedConfigurateDataTransfer" (apply and
    /// open) and "NeedConfigurateDataTransferWithoutOpen" (apply and close).
    /// </summary>
    public class TbkSerialConfigurationViewModel : IDataExchangeConfigurationViewModel
    {
        private ComCurrentStatus _currentStatus;

        private DataTransferDeviceModelType _deviceModelType;

        private IBaseConnection _serialUart;

        public TbkSerialConfigurationViewModel(Device device, Meter meter)
        {
            this._deviceModelType = DataTransferDeviceModelType.GetDataTransferDeviceModelTypeByValue(device.DataTransferDeviceModelType);
            this.ComPort = device.SerialPortName;
            this.ComSpeed = device.BaudRate;
            this.TcpIpAddress = device.TcpIpaddress;
            this.TcpPort = device.TcpPort;
            this.SimNumber1 = device.SimNumber1;
            this.ComTimeout = meter.Timeout;
            this.DeviceAddress = meter.NetworkAddress;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Set for the whole of a long device exchange (the state refresh), shared by every
        /// instance.
        /// </summary>
        public static bool LongBlock { get; set; }

        /// <summary>
        /// While false (during a device search, which drives the port itself) the connection's
        /// status changes are not taken over; BringBackToStatus restores the saved one.
        /// </summary>
        public bool AnimateOn { get; set; } = true;

        /// <summary>
        /// Changing the type raises "DeviceModelType", on which the program reloads that type's
        /// speed and timeout and rebuilds the data transfer.
        /// </summary>
        public DataTransferDeviceModelType DeviceModelType
        {
            get => this._deviceModelType;
            set
            {
                this._deviceModelType = value;
                this.OnPropertyChanged();
            }
        }

        public string ComPort { get; set; }

        public int ComSpeed { get; set; }

        public int ComTimeout { get; set; }

        public string TcpIpAddress { get; set; }

        public int TcpPort { get; set; }

        public int TcpTimeout { get; set; }

        public string SimNumber1 { get; set; }

        public int CsdComSpeed { get; set; }

        public int CsdComTimeout { get; set; }

        public int DeviceAddress { get; set; }

        /// <summary>
        /// The connection the program set up for the current settings; its status changes are
        /// followed into CurrentStatus.
        /// </summary>
        public IBaseConnection SerialUart
        {
            get => this._serialUart;
            set
            {
                if (this._serialUart != null)
                {
                    this._serialUart.CurrentStatusEventHandler -= this.OnSerialUartCurrentStatusChanged;
                }

                this._serialUart = value;
                if (this._serialUart != null)
                {
                    this._serialUart.CurrentStatusEventHandler += this.OnSerialUartCurrentStatusChanged;
                    this.CurrentStatus = this._serialUart.CurrentStatus;
                }
            }
        }

        public ComCurrentStatus CurrentStatus
        {
            get => this._currentStatus;
            set
            {
                this._currentStatus = value;
                this.OnPropertyChanged();
                this.OnPropertyChanged(nameof(this.CurrentStatusText));
            }
        }

        public string CurrentStatusText => this.CurrentStatus?.Text;

        /// <summary>
        /// True while the connection is open and, once asked, answering.
        /// </summary>
        public bool isOk()
        {
            return this.SerialUart != null
                   && (this.SerialUart.CurrentStatus == ComCurrentStatus.Open
                       || this.SerialUart.CurrentStatus == ComCurrentStatus.AnswerOk);
        }

        public void ThrowIfDataTransferInvalid()
        {
            if (!this.isOk())
            {
                throw new DataTransferInvalidException(this.CurrentStatusText ?? "Соединение не установлено");
            }
        }

        /// <summary>
        /// Closes the connection when it is open, so that the next open uses the new settings.
        /// </summary>
        public void SetupCloseIfOpen()
        {
            if (this.SerialUart != null
                && (this.SerialUart.CurrentStatus == ComCurrentStatus.Open
                    || this.SerialUart.CurrentStatus == ComCurrentStatus.AnswerOk
                    || this.SerialUart.CurrentStatus == ComCurrentStatus.NoAnswer))
            {
                this.SerialUart.Close();
                this.SerialUart.CurrentStatus = ComCurrentStatus.Closed;
            }
        }

        public void SaveData()
        {
            this.OnPropertyChanged(nameof(this.SaveData));
        }

        public void BringBackToStatus(ComCurrentStatus status)
        {
            this.CurrentStatus = status;
        }

        public void ComPortOpenCommandAsync()
        {
            this.OnPropertyChanged("NeedConfigurateDataTransfer");
        }

        public void ComPortCloseCommandAsync()
        {
            this.OnPropertyChanged("NeedConfigurateDataTransferWithoutOpen");
            if (this.SerialUart != null)
            {
                this.SerialUart.CurrentStatus = ComCurrentStatus.ClosedByUser;
            }
        }

        private void OnSerialUartCurrentStatusChanged(object sender, EventArgs e)
        {
            if (this.AnimateOn)
            {
                this.CurrentStatus = ((ComCurrentStatusChangedEventArgs)e).NewStatus;
            }
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
