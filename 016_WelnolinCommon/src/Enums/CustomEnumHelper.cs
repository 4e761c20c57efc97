/*
 * Builds display text for EnumIntEntry values and lists all of a type's entries with that text.
 * GetAllValuesAndDescriptions calls the type's static GetAllValues by reflection. It passes each
 * entry through Description and pairs the entry's int Value with that text in a
 * CustomValueDescription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Welnolin.Common.Enums
{
    public static class CustomEnumHelper
    {
        public static string Description(this object value)
        {
            // The field looked up is the one whose name equals the entry's Description. Without a
            // DescriptionAttribute there, underscores become spaces and ToString is title-cased,
            // so "MAX_VALUE" gives "Max Value".
            var attributes = value.GetType().GetField((value as EnumIntEntry)?.Description)
                .GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Any())
                return (attributes.First() as DescriptionAttribute)?.Description;
            TextInfo info = CultureInfo.CurrentCulture.TextInfo;
            return info.ToTitleCase(info.ToLower(value.ToString().Replace("_", " ")));
        }

        public static IEnumerable<CustomValueDescription> GetAllValuesAndDescriptions(object value, Type t)
        {
            if (!t.BaseType.IsAssignableFrom(typeof(EnumIntEntry)))
                throw new ArgumentException("t must be an EnumIntEntry type");

            var method = t.GetMethod("GetAllValues");
            var values = method?.Invoke(null, null);
            if (values == null)
                throw new ArgumentException("Cannot extract values from enum");

            return (values as List<EnumIntEntry> ?? throw new InvalidOperationException())
                .Select(e => new CustomValueDescription()
                {
                    Value = e.Value,
                    Description = Description(e)
                })
                .ToList();
        }
    }

    public class CustomValueDescription
    {
        public int Value { get; set; }
        public string Description { get; set; }
    }
}
