/*
 * Lists metered resource categories, numbered 0 to 9 with 3 unused, each with a Russian
 * description. The static entries are built through the MeterValueType constructor, while this
 * class's own constructor just passes value and description to EnumIntEntry. No lookup by value is
 * provided, so callers use the fields directly.
 */
using Welnolin.Common.Enums;

namespace Welnolin.Base.Dispatcher.Entities.Enums
{
    public class MeterResourceType : EnumIntEntry
    {
        public MeterResourceType(int value, string description): base(value, description)
        {

        }

        public static MeterValueType COLD_WATER = new MeterValueType(0, "Холодная вода");
        public static MeterValueType HOT_WATER = new MeterValueType(1, "Горячая вода");
        public static MeterValueType ELECTRICITY = new MeterValueType(2, "Электричество");
        public static MeterValueType GAS = new MeterValueType(4, "Газ");
        public static MeterValueType HEATING = new MeterValueType(5, "Отопление");
        public static MeterValueType SENSOR_EVENT = new MeterValueType(6, "Датчик событий");
        public static MeterValueType REGULATOR = new MeterValueType(7, "Регулятор");
        public static MeterValueType VENTILATION = new MeterValueType(8, "Вентиляция");
        /// <summary>
        /// ALL, at 9, is the highest number and sits alongside the individual resources rather than
        /// being derived from them.
        /// </summary>
        public static MeterValueType ALL = new MeterValueType(9, "Все");
    }
}
