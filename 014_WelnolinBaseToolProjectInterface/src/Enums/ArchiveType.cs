/*
 * Describes the archive kinds a device keeps. Each kind has an upper-case name and an alias with
 * the same value. Extension methods turn a kind into its numeric code text, a long or short
 * display name, a date cut back to the start of its period, and display text for that period. To
 * label a raw timestamp by its period, a caller would call CleanDate first and FormatDate second.
 */
using System;

namespace Welnolin.Base.Tool.ProjectInterfaces.Enums
{
    public enum ArchiveType
    {
        NONE = 0, HOUR = 1, DAY = 2, MONTH = 3, INTERVAL = 4, MINUTES_30 = 5,
        /// <summary>
        /// The aliases share the values above, so a switch on either spelling reaches the same
        /// case. UnknownInterval is the same value as MINUTES_30.
        /// </summary>
        Hour = HOUR, Day = DAY, Month = MONTH, Interval = INTERVAL, UnknownInterval = MINUTES_30
    }

    public static class ArchiveTypeMethods
    {
        public static string GetValueCodeString(this ArchiveType s1)
        {
            // Gives the underlying number as text; for example, DAY yields "2".
            return ((int)s1).ToString();
        }

        public static string GetName(this ArchiveType s1)
        {
            switch (s1)
            {
                case ArchiveType.HOUR: return "Часовой архив";
                case ArchiveType.DAY: return "Суточный архив";
                case ArchiveType.MONTH: return "Месячный архив";
                case ArchiveType.INTERVAL: return "Интервальный архив";
                case ArchiveType.MINUTES_30: return "30 минутный архив";
                // NONE and any cast value outside the enum give an empty string.
                default: return "";
            }
        }

        public static string GetShortName(this ArchiveType s1)
        {
            switch (s1)
            {
                case ArchiveType.HOUR: return "ч.";
                case ArchiveType.DAY: return "сут.";
                case ArchiveType.MONTH: return "мес.";
                case ArchiveType.INTERVAL: return "инт.";
                case ArchiveType.MINUTES_30: return "30 мин.";
                default: return "";
            }
        }

        /// <summary>
        /// Builds a new DateTime from only the kept fields, so milliseconds are always dropped. For
        /// example, HOUR turns 14:37:52 into 14:00:00, and MONTH turns the 17th into the 1st at
        /// midnight.
        /// </summary>
        public static DateTime CleanDate(this ArchiveType s1, DateTime dateTime)
        {
            switch (s1)
            {
                case ArchiveType.HOUR: return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, 0, 0);
                case ArchiveType.DAY: return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0);
                case ArchiveType.MONTH: return new DateTime(dateTime.Year, dateTime.Month, 1, 0, 0, 0);
                case ArchiveType.INTERVAL: return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second);
                case ArchiveType.MINUTES_30: return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0);
                // NONE and undefined values truncate to the minute, the same as MINUTES_30.
                default: return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0);
            }
        }

        public static string FormatDate(this ArchiveType s1, DateTime dateTime)
        {
            switch (s1)
            {
                // Shows the hour as a range, such as 14-15. At 23 the end wraps to 00 because
                // AddHours rolls into the next day.
                case ArchiveType.HOUR: return String.Format("{0}-{1}", dateTime.ToString("dd.MM.yyyy HH"), dateTime.AddHours(1).ToString("HH"));
                case ArchiveType.DAY: return dateTime.ToString("dd.MM.yyyy");
                case ArchiveType.MONTH: return dateTime.ToString("MM.yyyy");
                case ArchiveType.INTERVAL: return dateTime.ToString("dd.MM.yyyy HH:mm:ss");
                case ArchiveType.MINUTES_30: return dateTime.ToString("dd.MM.yyyy HH:mm");
                default: return "";
            }
        }
    }
}
