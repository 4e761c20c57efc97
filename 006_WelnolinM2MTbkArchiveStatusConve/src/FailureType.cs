/*
 * Defines failure kinds as integer-valued enumeration entries, each carrying the text shown when
 * the failure occurs and, in AntiDescription, the text for its absence.
 */
using Welnolin.Common.Enums;
using System;

namespace Welnolin.M2M.Tbk.ArchiveStatus.Converter
{
    public class FailureType : EnumIntEntry
    {
        /// <summary>
        /// The value and description are passed to EnumIntEntry; only the opposite text is stored
        /// here.
        /// </summary>
        public FailureType(int value, string description, string antiDescription) : base(value, description)
        {
            AntiDescription = antiDescription;
        }

        /// <summary>
        /// The property has a public setter, so any caller can change the opposite text of a shared
        /// static instance.
        /// </summary>
        public string AntiDescription { get; set; }

        /// <summary>
        /// Defines ten fixed instances with values 0 through 9. The fields are public static and
        /// not readonly, so each one can be reassigned.
        /// </summary>
        public static FailureType POWER_ON = new FailureType(0, "Включение питания", "Отсутствие отказов питания");
        public static FailureType FAILURE_FACTORY_SETTINGS = new FailureType(1, "Отказ заводских настроек", "Отсутствие отказа заводских настроек");
        public static FailureType FAILURE_USER_SETTINGS = new FailureType(2, "Отказ КС настроек пользователя", "Отсутствие отказа КС настроек пользователя");
        public static FailureType ADC_FAILURE = new FailureType(3, "Отказ АЦП", "Отсутствие отказа АЦП");
        public static FailureType FLASH_WRITE_FAILURE = new FailureType(4, "Отказ записи во Flash память", "Отсутствие отказа записи во Flash память");
        public static FailureType METROLOGIC_FAILURE = new FailureType(5, "Отказ КС метрологической части программы", "Отсутствие отказа КС метрологической части программы");
        public static FailureType PAUSE_MARK = new FailureType(6, "Признак паузы", "Отсутсвие признака паузы");
        public static FailureType UNACCEPTABLE_INTEGRAL = new FailureType(7, "Недопустимый интеграл", "Отсутствие отказа Недопустимого интеграла");
        public static FailureType UNACCEPTABLE_INCREMENT = new FailureType(8, "Недопустимое приращение", "Отсутствие отказа Недопустимого приращения");
        public static FailureType ARCHIVING_ERROR = new FailureType(9, "Ошибка архивирования", "Отсутствие отказа Ошибка архивирования");
    }
}
