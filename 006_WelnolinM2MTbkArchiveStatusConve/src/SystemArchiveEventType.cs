/*
 * Defines the system-archive event kinds as static instances of an integer-backed entry type. Each
 * pairs a numeric code from 0 to 12 with a Russian description. Descriptions containing {0} or {1}
 * are composite-format templates that need arguments filled in, as string.Format does, before they
 * read as finished text.
 */
using Welnolin.Common.Enums;
using System;

namespace Welnolin.M2M.Tbk.ArchiveStatus.Converter
{
    public class SystemArchiveEventType : EnumIntEntry
    {
        /// <summary>
        /// Passes the code and description straight to the base type; each field below calls it
        /// once during static initialization.
        /// </summary>
        public SystemArchiveEventType(int value, string description) : base(value, description)
        {
        }

        public static SystemArchiveEventType SHUTDOWN = new SystemArchiveEventType(0, "Выключение питания");
        /// <summary>
        /// Takes two format arguments, used in order for {0} and then {1}.
        /// </summary>
        public static SystemArchiveEventType FIRMWARE_UPDATE = new SystemArchiveEventType(1, "Обновление ПО с версии {0} на {1}");
        public static SystemArchiveEventType TURN_ON = new SystemArchiveEventType(2, "Включение питания");
        public static SystemArchiveEventType FAULURE_CHANGE = new SystemArchiveEventType(3, "Изменение отказов {0}");
        public static SystemArchiveEventType METROLOGY_OR_INVALID_NUMBER = new SystemArchiveEventType(4, "Метрология или недопустимое число");
        public static SystemArchiveEventType INDEX_PARAM_CLEARING = new SystemArchiveEventType(5, "Очистка индексного параметра с номером {0}. Количество индексов - {1}");
        public static SystemArchiveEventType INVALID_PARAM = new SystemArchiveEventType(6, "Неверный параметр");
        public static SystemArchiveEventType ATTEMPT_TO_WRITE_RPMD_PARAM_FROM_BCKGRND_TSK = new SystemArchiveEventType(7, "Попытка записи в параметр {0}, расположенный во внутр. РПЗУ из фоновой задачи");
        public static SystemArchiveEventType INTERVENTION_ARCH_CLEANING = new SystemArchiveEventType(8, "Очистка архива вмешательств");
        public static SystemArchiveEventType EVENT_ARCH_CLEANING = new SystemArchiveEventType(9, "Очистка архива событий");
        public static SystemArchiveEventType INTEGRALS_CLEANING = new SystemArchiveEventType(10, "Очистка интегралов");
        public static SystemArchiveEventType MEASUREMENT_ARCH_CLEANING = new SystemArchiveEventType(11, "Очистка архива измерений");
        /// <summary>
        /// The doubled backslash is a C# escape, so the stored text holds one backslash between the
        /// two words.
        /// </summary>
        public static SystemArchiveEventType WORK_PAUSE_PARAM_CHANGE = new SystemArchiveEventType(12, "Изменение параметра Работа\\Пауза с {0} на {1}");
    }
}
