using System;
using System.Collections.Generic;

namespace Welnolin.Base.Dispatcher.ViewModels.ViewModels
{
    /// <summary>
    /// Detected devices unknown to the database, and whether their address is asked for now.
    /// </summary>
    public class CreateDispatcherDeviceEventArgs : EventArgs
    {
        public bool IsNeedToCreateAddressNow { get; set; }

        public List<DetectedDispatcherMeterDeviceModel> SelectedDevices { get; set; }
    }
}
