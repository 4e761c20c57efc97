using Welnolin.Base.Dispatcher.Entities.Enums;
using System.Collections.ObjectModel;

namespace Welnolin.Base.Dispatcher.ViewModels.ViewModels
{
    /// <summary>
    /// Which meter value types a view may show, and which one it shows by default.
    /// </summary>
    public class MeterInfoViewConfiguration
    {
        /// <summary>
        /// Параметр по умолчанию
        /// </summary>
        public MeterValueType DefaultMeterValueType { get; set; }
        /// <summary>
        /// Для конфигурации точек учета
        /// </summary>
        public ObservableCollection<MeterValueType> AllowedMeterValueTypes { get; set; } = new ObservableCollection<MeterValueType>();
    }
}
