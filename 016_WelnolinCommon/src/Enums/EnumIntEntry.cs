/*
 * Serializable int value with text. Its equality operators compare Value alone, so entries with
 * different Description still match.
 */
using System.Collections.Generic;

namespace Welnolin.Common.Enums
{
    [System.Serializable]
    public class EnumIntEntry
    {
        public EnumIntEntry(int value, string description)
        {
            Value = value;
            Description = description;
        }

        public EnumIntEntry() { }

        public int Value { get; set; }
        public string Description { get; set; }

        public static bool operator ==(EnumIntEntry a, EnumIntEntry b)
        {
            // Null-conditional access lifts to int?, so two nulls are equal, while null against
            // any entry is not.
            return a?.Value == b?.Value;
        }

        public static bool operator !=(EnumIntEntry a, EnumIntEntry b)
        {
            return a?.Value != b?.Value;
        }

        public static List<EnumIntEntry> GetAllValues()
        {
            return new List<EnumIntEntry>();
        }
    }
}
