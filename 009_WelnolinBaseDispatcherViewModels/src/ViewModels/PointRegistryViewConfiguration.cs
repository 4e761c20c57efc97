/*
 * Defaults and allowed choices for the point registry form. The view model copies the meter model,
 * value flags and timeout only into a meter that is not yet stored, and passes
 * AllowedMeterProperties to the meter's property list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.Entities.Utils;

namespace Welnolin.Base.Dispatcher.ViewModels.ViewModels;

public class PointRegistryViewConfiguration
{
    public ObservableCollection<DataTransferDeviceModelType> AllowedDeviceModelTypes { get; set; }

    public string DefaultMeterModel { get; set; }

    /// <summary>
    /// Applied to any meter whose network address is 0, even a stored one, unlike the other meter
    /// defaults.
    /// </summary>
    public int DefaultNetworkAddress { get; set; }

    public int DefaultTimeout { get; set; }

    public bool HourValueRequired { get; set; }

    public bool DayValueRequired { get; set; }

    public bool MonthValueRequired { get; set; }

    public bool CurrentValueRequired { get; set; }

    public bool EventsRequired { get; set; }

    public bool IntervalValueRequired { get; set; }

    public List<KeyValueCode> AllowedMeterProperties { get; set; }
}
