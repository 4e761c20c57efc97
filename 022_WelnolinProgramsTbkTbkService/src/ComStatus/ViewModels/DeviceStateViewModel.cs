using System;
using System.ComponentModel;
using Welnolin.Base.Tool.DeviceContext;
using Welnolin.M2M.Base.DataTransfers.ViewModels;
using Welnolin.M2M.Base.Protocols.Base;
using Welnolin.M2M.Tbk.TbkProtocol;

namespace Welnolin.M2M.Base.ComStatus.ViewModels
{
    /// <summary>
    /// The state of the connected device and of its connection, for the status bar of the main
    /// window. The device state is refreshed by the program; every change of the device's work
    /// state raises all properties again.
    /// </summary>
    public class DeviceStateViewModel : INotifyPropertyChanged
    {
        private readonly DeviceContext _deviceContext;

        public DeviceStateViewModel(DeviceContext deviceContext)
        {
            _deviceContext = deviceContext;
            if (deviceContext.GetDeviceState() is TbkDeviceState tbkDeviceState)
            {
                tbkDeviceState.DeviceStatusWorkEventHandler += OnDeviceStateChanged;
                tbkDeviceState.DeviceStatusPauseEventHandler += OnDeviceStateChanged;
                tbkDeviceState.DeviceStatusUnknownEventHandler += OnDeviceStateChanged;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IDeviceState DeviceState => _deviceContext.GetDeviceState();

        public IDataExchangeConfigurationViewModel Connection => _deviceContext.GetDataExchangeConfigurationViewModel();

        private void OnDeviceStateChanged(object sender, EventArgs e)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }
    }
}
