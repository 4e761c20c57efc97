using Welnolin.Base.Dispatcher.Entities;
using Welnolin.M2M.Tbk.AutoDetect;

namespace Welnolin.Base.Dispatcher.ViewModels.ViewModels
{
    /// <summary>
    /// A detected device with the stored meter it matches (if any) and that meter's address.
    /// </summary>
    public class DetectedDispatcherMeterDeviceModel : DetectedMeterDeviceModel
    {
        public DetectedDispatcherMeterDeviceModel()
        {
        }

        public DetectedDispatcherMeterDeviceModel(DetectedMeterDeviceModel model)
        {
            ComPortName = model.ComPortName;
            ComSpeed = model.ComSpeed;
            DeviceAddress = model.DeviceAddress;
            ModuleHex = model.ModuleHex;
            Series = model.Series;
            ModuleName = model.ModuleName;
            SerialNumber = model.SerialNumber;
            Selected = model.Selected;
        }

        public Meter Meter { get; set; }

        public bool IsExistInDB { get; set; }

        public string Address { get; set; }
    }
}
