using System.ComponentModel;

namespace Welnolin.M2M.Tbk.AutoDetect
{
    /// <summary>
    /// A device found by AutoDetectTbkCom: where it answered (port, speed, network address) and
    /// what it said it is (module, serial number, series).
    /// </summary>
    public class DetectedMeterDeviceModel : INotifyPropertyChanged
    {
        private bool _selected;

        public string ComPortName { get; set; }

        public int ComSpeed { get; set; }

        public int DeviceAddress { get; set; }

        public string ModuleHex { get; set; }

        public string Series { get; set; }

        public string ModuleName { get; set; }

        public string SerialNumber { get; set; }

        public string Description => $"{ModuleName} ({ModuleHex}) № {SerialNumber}, {ComPortName}, {ComSpeed}, адрес {DeviceAddress}";

        public bool Selected
        {
            get => _selected;
            set
            {
                _selected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Selected)));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
