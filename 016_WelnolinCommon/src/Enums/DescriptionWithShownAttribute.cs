/*
 * Extends DescriptionAttribute with an IsShown flag, so one attribute gives EnumHelper both a
 * member's text and its visibility.
 */
using System.ComponentModel;

namespace Welnolin.Common.Enums
{
    [System.AttributeUsage(System.AttributeTargets.All)]
    public class DescriptionWithShownAttribute : DescriptionAttribute
    {
        public bool IsShown { get; private set; }

        public DescriptionWithShownAttribute(string description, bool isShown) : base(description)
        {
            IsShown = isShown;
        }
    }
}
