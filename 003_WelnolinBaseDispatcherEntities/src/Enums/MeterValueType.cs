/*
 * Defines the kinds of meter readings and archives as shared static entries of an integer-coded
 * enumeration class. A switch-based lookup turns a stored integer back into the shared instance.
 * The lookup never returns null: numbers it does not know fall back to NONE.
 */
using Welnolin.Common.Enums;
using System;
namespace Welnolin.Base.Dispatcher.Entities.Enums
{
    [Serializable()]
    public class MeterValueType : EnumIntEntry
    {
        /// <summary>
        /// Returns the shared instance for a stored integer, so comparing the result by reference
        /// with a field works. An unknown number such as 16 or 9999 falls to the default and gives
        /// NONE. That result cannot be told apart from a genuine 4.
        /// </summary>
        public static MeterValueType GetMeterValueTypeByValue(int value)
        {
            switch (value)
            {
                case 0: return DAY;
                case 1: return HOUR;
                case 2: return MONTH;
                case 3: return CURRENT;
                case 4: return NONE;
                case 5: return DAILY_AVERAGE;
                case 6: return HOURLY_AVERAGE;
                case 7: return TOTAL_DAY;
                case 8: return TOTAL_HOUR;
                case 9: return POWER_PROFILE;
                case 10: return POWER_PROFILE_2;
                case 11: return MINUTE;
                case 12: return CURRENT_ARCHIVE;
                case 13: return POWER_PROFILE_3;
                case 14: return INTERVAL;
                case 15: return SETTINGS;
                // EVENT is numbered 10000, far outside the consecutive 0 to 15 range, so new
                // consecutive kinds can be added below it without a clash.
                case 10000: return EVENT;
                // Case numbers must stay equal to the field values below.
                default: return NONE;
            }
        }

        public MeterValueType(int value, string description) : base(value, description)
        {

        }

        public static MeterValueType DAY = new MeterValueType(0, "Посуточные");
        public static MeterValueType HOUR = new MeterValueType(1, "Почасовые");
        public static MeterValueType MONTH = new MeterValueType(2, "Помесячные");
        public static MeterValueType CURRENT = new MeterValueType(3, "Текущие");
        /// <summary>
        /// NONE has value 4 and also serves as the lookup's fallback, so it stands for both
        /// "undefined" and "unrecognised number".
        /// </summary>
        public static MeterValueType NONE = new MeterValueType(4, "Неопределенно");
        public static MeterValueType DAILY_AVERAGE = new MeterValueType(5, "Посуточные средние");
        public static MeterValueType HOURLY_AVERAGE = new MeterValueType(6, "Почасовые средние");
        public static MeterValueType TOTAL_DAY = new MeterValueType(7, "Итоговые посуточные");
        public static MeterValueType TOTAL_HOUR = new MeterValueType(8, "Итоговые почасовые");
        public static MeterValueType POWER_PROFILE = new MeterValueType(9, "Профиль мощности");
        public static MeterValueType POWER_PROFILE_2 = new MeterValueType(10, "Профиль мощности 2");
        public static MeterValueType MINUTE = new MeterValueType(11, "Минутные 2");
        public static MeterValueType CURRENT_ARCHIVE = new MeterValueType(12, "Архив текущих");
        public static MeterValueType POWER_PROFILE_3 = new MeterValueType(13, "Профиль мощности 3");
        public static MeterValueType INTERVAL = new MeterValueType(14, "Интервальные");
        public static MeterValueType SETTINGS = new MeterValueType(15, "Настройки");
        public static MeterValueType EVENT = new MeterValueType(10000, "События");
    }
}
