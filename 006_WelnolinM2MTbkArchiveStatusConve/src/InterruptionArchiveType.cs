/*
 * Defines the kinds of intervention archive records as integer-valued enumeration entries with
 * description texts.
 */
using Welnolin.Common.Enums;

namespace Welnolin.M2M.Tbk.ArchiveStatus.Converter
{
    public class InterruptionArchiveType : EnumIntEntry
    {
        /// <summary>
        /// Adds nothing beyond EnumIntEntry; the value and description are passed straight to it.
        /// </summary>
        public InterruptionArchiveType(int value, string description) : base(value, description)
        {
        }
        /// <summary>
        /// Values run from 0 to 6. The first three descriptions hold composite-format placeholders:
        /// two each for the simple and menu writes, and three for the indexed write, whose {2} is
        /// the index. The cleaning entries have none.
        /// </summary>
        public static InterruptionArchiveType SIMPLE_PARAM_WRITE = new InterruptionArchiveType(0, "Запись простого параметра \"{0}\" ({1}) через RS-485");
        public static InterruptionArchiveType INDEX_PARAM_WRITE = new InterruptionArchiveType(1, "Запись индексного параметра \"{0}\" ({1}) через RS-485 c индексом {2}");
        public static InterruptionArchiveType MENU_PARAM_WRITE = new InterruptionArchiveType(2, "Запись параметра \"{0}\" ({1}) через меню");
        public static InterruptionArchiveType INTERRUPTION_ARCH_CLEANING = new InterruptionArchiveType(3, "Очистка архива вмешательств");
        public static InterruptionArchiveType EVENT_ARCH_CLEANING = new InterruptionArchiveType(4, "Очистка архива событий через меню");
        public static InterruptionArchiveType INTEGRAL_CLEANING = new InterruptionArchiveType(5, "Очистка интегралов через меню");
        public static InterruptionArchiveType MEASURE_ARCH_CLEANING = new InterruptionArchiveType(6, "очистка архива измерений через меню");
    }

}
