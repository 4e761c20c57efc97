using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using Welnolin.M2M.Base.DataTransfers;
using Welnolin.M2M.Tbk.AutoDetect;
using Welnolin.WpfCommon.MVVM;

namespace Welnolin.Programs.Tbk.TbkService.ViewModels
{
    /// <summary>
    /// Device search on the serial ports for the service program: AutoDetectTbkCom runs over the
    /// program's Uart, and the device the user picks becomes the connection's port, speed and
    /// address.
    /// </summary>
    public class DetectMeterDeviceViewModel : INotifyPropertyChanged
    {
        private readonly AutoDetectTbkCom _autoDetectTbkCom;

        public DetectMeterDeviceViewModel(Uart uart)
        {
            _autoDetectTbkCom = new AutoDetectTbkCom(uart);
            // The search fills the bound list from its own thread.
            BindingOperations.EnableCollectionSynchronization(_autoDetectTbkCom.DetectedMeterDevices, new object());
            _autoDetectTbkCom.CurrentStatusDetectEventHandler += (sender, e) => OnPropertyChanged(nameof(CurrentStatusDetect));
            FindMeterDeviceLiteCommand = new AsyncCommand(() => _autoDetectTbkCom.StartDetectTbkCom(true));
            FindMeterDeviceFullCommand = new AsyncCommand(() => _autoDetectTbkCom.StartDetectTbkCom(false));
            FindMeterDeviceStopCommand = new AsyncCommand(() => _autoDetectTbkCom.IsStopNow = true);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public AsyncCommand FindMeterDeviceLiteCommand { get; }

        public AsyncCommand FindMeterDeviceFullCommand { get; }

        public AsyncCommand FindMeterDeviceStopCommand { get; }

        /// <summary>
        /// Gives the module name of a module number, shown beside each device found.
        /// </summary>
        public Func<string, string> ModuleNameAction
        {
            get => _autoDetectTbkCom.ModuleNameAction;
            set => _autoDetectTbkCom.ModuleNameAction = value;
        }

        public string CurrentStatusDetect => _autoDetectTbkCom.CurrentStatusDetect;

        public ObservableCollection<DetectedMeterDeviceModel> DetectedMeterDevices => _autoDetectTbkCom.DetectedMeterDevices;

        public DetectedMeterDeviceModel SelectedDetectedMeterDevice { get; set; }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
