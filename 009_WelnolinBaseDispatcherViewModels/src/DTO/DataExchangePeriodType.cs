using System;
using Welnolin.Common.Enums;

namespace Welnolin.Base.Dispatcher.ViewModels.DTO
{
    /// <summary>
    /// How much of an archive a poll asks for: all of it, or from the task's start date.
    /// Equals compares Value, so a copy read back from the settings matches the list entry.
    /// </summary>
    [Serializable]
    public class DataExchangePeriodType : EnumIntEntry
    {
        public DataExchangePeriodType(int value, string description) : base(value, description)
        {
        }

        public static DataExchangePeriodType ALL = new DataExchangePeriodType(0, "Весь архив");
        public static DataExchangePeriodType STARTING_FROM = new DataExchangePeriodType(1, "Начиная с");

        public override bool Equals(object obj) => obj is DataExchangePeriodType other && other.Value == Value;

        public override int GetHashCode() => Value;

        public override string ToString() => Description;
    }
}
