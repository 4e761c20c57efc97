/*
 * Lists the archive period choices the UI offers, each tagged with a Description attribute that
 * carries its display text.
 */
using System.ComponentModel;

namespace Welnolin.Base.Dispatcher.ViewModels.DTO
{
    public enum ArchivePeriodType
    {
        /// <summary>
        /// CUSTOM has value 0, so it is the default value of any unassigned ArchivePeriodType
        /// field.
        /// </summary>
        [Description("Указанный")]
        CUSTOM = 0,
        [Description("Текущий день")]
        TODAY = 1,
        [Description("За два дня")]
        TWO_DAYS = 2,
        [Description("За две недели")]
        TWO_WEEKS = 3,
        [Description("Последние 30 дней")]
        LAST_30_DAYS = 4,
        [Description("С начала месяца")]
        FROM_MONTH_BEGINNING = 5,
        [Description("Прошлый месяц")]
        LAST_MONTH = 6
    }
}
