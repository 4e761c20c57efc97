/*
 * Parses text into enum T by member name or number, ignoring case.
 */
using System;

namespace Welnolin.Common.Enums
{
    public class EnumExtensions
    {
        public static T ParseEnum<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }
    }
}
