/*
 * Serial line parity choices with Description display text; the values are implicit, so NO is 0
 * and the default.
 */
using System.ComponentModel;

namespace Welnolin.Base.Dispatcher.ViewModels.DTO
{
    public enum ParityType
    {
        [Description("Нет")]
        NO,
        [Description("Четный")]
        EVEN,
        [Description("Нечетный")]
        ODD
    }
}
