/*
 * Chooses whether data exchange period settings apply only to new devices or to all devices;
 * ONLY_NEW_DEVICES is 0 and so the default.
 */
using System.ComponentModel;

namespace Welnolin.Base.Dispatcher.ViewModels.DTO
{
    public enum DataExchangePeriodSettingsType
    {
        [Description("Для новых приборов")]
        ONLY_NEW_DEVICES = 0,
        [Description("Для всех приборов")]
        ALL_DEVICES = 1
    }
}
