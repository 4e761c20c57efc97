using Welnolin.Common.Enums;
using System;
namespace Welnolin.Base.Dispatcher.Entities.Enums
{
    [Serializable()]
    public enum MeterPeriodType
    {
        /// <summary>
        /// MIXED is the only entry whose attribute flag is false.
        /// </summary>
        [DescriptionWithShownAttribute("Лето", true)]
        SUMMER = 0,
        [DescriptionWithShownAttribute("Зима", true)]
        WINTER= 1,
        [DescriptionWithShownAttribute("Переход", false)]
        MIXED = 2
    }
}
