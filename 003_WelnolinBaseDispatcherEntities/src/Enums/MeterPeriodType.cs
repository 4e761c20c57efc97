/*
 * Lists the meter period kinds as a plain enum. Each member has an attribute with a Russian
 * description and a boolean flag.
 */
using Welnolin.Common.Enums;
using System;
namespace Welnolin.Base.Dispatcher.Entities.Enums
{
    [Serializable()]
    public enum MeterPeriodType
    {
        [DescriptionWithShownAttribute("Лето", true)]
        SUMMER = 0,
        [DescriptionWithShownAttribute("Зима", true)]
        WINTER= 1,
        /// <summary>
        /// MIXED is the only member whose attribute flag is false. Every other member passes true.
        /// </summary>
        [DescriptionWithShownAttribute("Переход", false)]
        MIXED = 2,
        [DescriptionWithShownAttribute("Основной", true)]
        RATE = 3,
        [DescriptionWithShownAttribute("Более 90%", true)]
        MORE90 = 4,
        [DescriptionWithShownAttribute("Не более 90%", true)]
        LESSOREQUAL90 = 5,
        [DescriptionWithShownAttribute("Обычный", true)]
        NORMAL = 6,
        [DescriptionWithShownAttribute("Особый", true)]
        SPECIAL = 7
    }
}
