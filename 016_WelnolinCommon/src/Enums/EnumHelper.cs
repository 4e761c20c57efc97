/*
 * Reads an enum member's DescriptionAttribute text and DescriptionWithShownAttribute visibility,
 * and lists an enum type's values with their text as ValueDescription items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Welnolin.Common.Enums
{
    public static class EnumHelper
    {
        public static string Description(this Enum value)
        {
            // The member is found as the field named by ToString, and that declared field supplies
            // the text. A DescriptionWithShownAttribute counts too, since it derives from
            // DescriptionAttribute.
            var attributes = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Any())
                return (attributes.First() as DescriptionAttribute).Description;

            // Fallback implementation:
            TextInfo info = CultureInfo.CurrentCulture.TextInfo;
            return info.ToTitleCase(info.ToLower(value.ToString().Replace("_", " ")));
        }

        public static bool IsShown(this Enum value)
        {
            var attributes = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionWithShownAttribute), false);
            // Members without the attribute count as shown; only an explicit false hides one.
            return !attributes.Any() || (attributes.First() as DescriptionWithShownAttribute).IsShown;
        }

        public static IEnumerable<ValueDescription> GetAllValuesAndDescriptions(Type t)
        {
            if (!t.IsEnum)
                throw new ArgumentException($"{nameof(t)} must be an enum type");

            return Enum.GetValues(t).Cast<Enum>().Select((e) => new ValueDescription() { Value = e, Description = e.Description() }).ToList();
        }
    }
}
