using System;
using System.ComponentModel;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;

namespace Welnolin.Base.Dispatcher.ViewModels.DTO
{
    /// <summary>
    /// Editable wrapper for a Device. The connection type, parity and port are edited as
    /// SelectedDataTransferDeviceModelType, SelectedParity and SelectedComPort, and written back
    /// into the Device by the ConvertBack methods.
    /// </summary>
    [Serializable]
    public class DeviceDto : IEquatable<DeviceDto>, INotifyPropertyChanged
    {
        public DeviceDto(Device device)
        {
            Device = device;
            SelectedDataTransferDeviceModelType =
                DataTransferDeviceModelType.GetDataTransferDeviceModelTypeByValue(device.DataTransferDeviceModelType);
            SelectedParity = device.Parity == "E" ? ParityType.EVEN : device.Parity == "O" ? ParityType.ODD : ParityType.NO;
            SelectedComPort = device.SerialPortName;
        }

        public Device Device { get; set; }

        public DataTransferDeviceModelType SelectedDataTransferDeviceModelType { get; set; }

        public ParityType SelectedParity { get; set; }

        public string SelectedComPort { get; set; }

        public string FullName => Device.Id == 0 ? "Создать новое устройство" : $"{Device.Description}(id {Device.Id})";

        public static DeviceDto GetEmpty() => new DeviceDto(Device.GetEmpty());

        /// <summary>
        /// No type chosen gives 0.
        /// </summary>
        public int ConvertBackDataTransferDeviceModelType() => SelectedDataTransferDeviceModelType?.Value ?? 0;

        public string ConvertBackParity() => SelectedParity == ParityType.EVEN ? "E" : SelectedParity == ParityType.ODD ? "O" : "N";

        /// <summary>
        /// The "not chosen" entry of the port list gives no port.
        /// </summary>
        public string ConvertBackComPort() => SelectedComPort == "Не выбрано" ? null : SelectedComPort;

        /// <summary>
        /// Compares the stored connection fields, not Id, as AddressDto does.
        /// </summary>
        public bool Equals(DeviceDto other)
        {
            var d = other?.Device;
            return d != null &&
                   Device.Description == d.Description &&
                   Device.DataTransferDeviceModelType == d.DataTransferDeviceModelType &&
                   Device.SerialPortName == d.SerialPortName &&
                   Device.BaudRate == d.BaudRate &&
                   Device.DataBits == d.DataBits &&
                   Device.StopBits == d.StopBits &&
                   Device.Parity == d.Parity &&
                   Device.SimNumber1 == d.SimNumber1 &&
                   Device.TcpIpaddress == d.TcpIpaddress &&
                   Device.TcpPort == d.TcpPort &&
                   Device.SerialNumber == d.SerialNumber &&
                   Device.ModuleType == d.ModuleType &&
                   Device.AddressId == d.AddressId;
        }

        public override bool Equals(object obj) => obj is DeviceDto other && obj.GetType() == GetType() && Equals(other);

        public override int GetHashCode() => Device.Id.GetHashCode();

        [field: NonSerialized] public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
