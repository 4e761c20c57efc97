using System;
using Welnolin.Common.Enums;

namespace Welnolin.Base.Dispatcher.ViewModels.DTO
{
    /// <summary>
    /// Periods of the auto-read timers. Value is what the settings store.
    /// </summary>
    [Serializable]
    public class AutoReadPeriodTypes : EnumIntEntry
    {
        public AutoReadPeriodTypes(int value, string description) : base(value, description)
        {
        }

        public static AutoReadPeriodTypes HOUR = new AutoReadPeriodTypes(0, "Каждый час");
        public static AutoReadPeriodTypes TWO_HOURS = new AutoReadPeriodTypes(1, "Каждые 2 часа");
        public static AutoReadPeriodTypes SIX_HOURS = new AutoReadPeriodTypes(2, "Каждые 6 часов");
        public static AutoReadPeriodTypes TWELVE_HOURS = new AutoReadPeriodTypes(3, "Каждые 12 часов");
        public static AutoReadPeriodTypes DAY = new AutoReadPeriodTypes(4, "Каждый день");
        public static AutoReadPeriodTypes WEEK = new AutoReadPeriodTypes(5, "Каждую неделю");
        public static AutoReadPeriodTypes MONTH = new AutoReadPeriodTypes(6, "Каждый месяц");
        public static AutoReadPeriodTypes THIRTY_MINUTES = new AutoReadPeriodTypes(7, "Каждые 30 минут");

        /// <summary>
        /// Unknown values give null.
        /// </summary>
        public static AutoReadPeriodTypes GetFromValue(int value)
        {
            foreach (var type in new[] { HOUR, TWO_HOURS, SIX_HOURS, TWELVE_HOURS, DAY, WEEK, MONTH, THIRTY_MINUTES })
            {
                if (type.Value == value) return type;
            }
            return null;
        }

        public override string ToString() => Description;
    }
}
