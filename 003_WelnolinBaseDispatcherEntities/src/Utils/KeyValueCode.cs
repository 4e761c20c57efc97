/*
 * Holds a serializable triple of key, value and code strings with value-based equality. Two
 * instances are equal, and hash alike, when all three strings match and the runtime types are the
 * same. This lets the triples be compared or used as dictionary and set keys.
 */
using System;

namespace Welnolin.Base.Dispatcher.Entities.Utils
{
    [Serializable()]
    public  class KeyValueCode
    {
        public KeyValueCode()
        { 
        }

        public KeyValueCode(string key, string value, string code)
        {
            Key = key;
            Value = value;
            Code = code;
        }

        /// <summary>
        /// Copies the three strings from another instance. A null argument throws
        /// NullReferenceException when its Key is read.
        /// </summary>
        public KeyValueCode(KeyValueCode prop)
        {
            Key = prop.Key;
            Value = prop.Value;
            Code = prop.Code;
        }

        public string Key { get; set; }
        public string Value { get; set; }
        public string Code { get; set; }

        protected bool Equals(KeyValueCode other)
        {
            return Key == other.Key && Value == other.Value && Code == other.Code;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so a subclass instance never equals a base
            // instance even when all three strings match.
            if (obj.GetType() != GetType()) return false;
            return Equals((KeyValueCode)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the three string hashes with multiplier 397, and a null string
                // contributes 0. The unchecked block lets the multiplication wrap on overflow
                // instead of throwing.
                return (((Key != null ? Key.GetHashCode() : 0) * 397) ^ (Value != null ? Value.GetHashCode() : 0)) * 397 ^
                              (Code != null ? Code.GetHashCode() : 0);
            }
        }

        /// <summary>
        /// The two-argument Equals is the static object.Equals. It returns true for two nulls and
        /// false for one null, and otherwise calls the override above.
        /// </summary>
        public static bool operator ==(KeyValueCode left, KeyValueCode right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(KeyValueCode left, KeyValueCode right)
        {
            return !Equals(left, right);
        }
    }
}
