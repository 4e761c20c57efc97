/*
 * Pairs an enum value with its display text, as filled by EnumHelper.GetAllValuesAndDescriptions.
 */
using System;

namespace Welnolin.Common.Enums
{
    public class ValueDescription
    {
        public Enum Value { get; set; }
        public string Description { get; set; }
    }
}
