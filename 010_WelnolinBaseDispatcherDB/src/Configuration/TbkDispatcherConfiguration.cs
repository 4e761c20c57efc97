using Welnolin.Base.Dispatcher.DB.Properties;

namespace Welnolin.Base.Dispatcher.Configuration
{
    /// <summary>
    /// Обёртка над Properties.Settings.Default сборки DB: каждое присваивание сразу сохраняется,
    /// вызывающим не нужно вызывать Save. Все значения хранятся строками, разбор делают вызывающие.
    /// </summary>
    public class TbkDispatcherConfiguration
    {
        public string BdTbkPath
        {
            get => Settings.Default.BdTbkPath;
            set
            {
                Settings.Default.BdTbkPath = value;
                Settings.Default.Save();
            }
        }

        public string ConfigurationBdTbkPath
        {
            get => Settings.Default.ConfigurationBdTbkPath;
            set
            {
                Settings.Default.ConfigurationBdTbkPath = value;
                Settings.Default.Save();
            }
        }

        public string DataExchangeSettings
        {
            get => Settings.Default.DataExchangeSettings;
            set
            {
                Settings.Default.DataExchangeSettings = value;
                Settings.Default.Save();
            }
        }

        public string IsHourValueRequired
        {
            get => Settings.Default.IsHourValueRequired;
            set
            {
                Settings.Default.IsHourValueRequired = value;
                Settings.Default.Save();
            }
        }

        public string IsDayValueRequired
        {
            get => Settings.Default.IsDayValueRequired;
            set
            {
                Settings.Default.IsDayValueRequired = value;
                Settings.Default.Save();
            }
        }

        public string IsMonthValueRequired
        {
            get => Settings.Default.IsMonthValueRequired;
            set
            {
                Settings.Default.IsMonthValueRequired = value;
                Settings.Default.Save();
            }
        }

        public string IsIntervalValueRequired
        {
            get => Settings.Default.IsIntervalValueRequired;
            set
            {
                Settings.Default.IsIntervalValueRequired = value;
                Settings.Default.Save();
            }
        }

        public string StartHourForHourArchive
        {
            get => Settings.Default.StartHourForHourArchive;
            set
            {
                Settings.Default.StartHourForHourArchive = value;
                Settings.Default.Save();
            }
        }

        public string StartHourForDayArchive
        {
            get => Settings.Default.StartHourForDayArchive;
            set
            {
                Settings.Default.StartHourForDayArchive = value;
                Settings.Default.Save();
            }
        }

        public string StartHourForMonthArchive
        {
            get => Settings.Default.StartHourForMonthArchive;
            set
            {
                Settings.Default.StartHourForMonthArchive = value;
                Settings.Default.Save();
            }
        }

        public string StartHourForIntervalArchive
        {
            get => Settings.Default.StartHourForIntervalArchive;
            set
            {
                Settings.Default.StartHourForIntervalArchive = value;
                Settings.Default.Save();
            }
        }

        public string StartDayForDayArchive
        {
            get => Settings.Default.StartDayForDayArchive;
            set
            {
                Settings.Default.StartDayForDayArchive = value;
                Settings.Default.Save();
            }
        }

        public string StartDayForMonthArchive
        {
            get => Settings.Default.StartDayForMonthArchive;
            set
            {
                Settings.Default.StartDayForMonthArchive = value;
                Settings.Default.Save();
            }
        }

        public string StartMinuteForIntervalArchive
        {
            get => Settings.Default.StartMinuteForIntervalArchive;
            set
            {
                Settings.Default.StartMinuteForIntervalArchive = value;
                Settings.Default.Save();
            }
        }

        public string HourPeriodType
        {
            get => Settings.Default.HourPeriodType;
            set
            {
                Settings.Default.HourPeriodType = value;
                Settings.Default.Save();
            }
        }

        public string DayPeriodType
        {
            get => Settings.Default.DayPeriodType;
            set
            {
                Settings.Default.DayPeriodType = value;
                Settings.Default.Save();
            }
        }

        public string MonthPeriodType
        {
            get => Settings.Default.MonthPeriodType;
            set
            {
                Settings.Default.MonthPeriodType = value;
                Settings.Default.Save();
            }
        }

        public string IntervalPeriodType
        {
            get => Settings.Default.IntervalPeriodType;
            set
            {
                Settings.Default.IntervalPeriodType = value;
                Settings.Default.Save();
            }
        }

        public string IsRestrictionNotNeeded
        {
            get => Settings.Default.IsRestrictionNotNeeded;
            set
            {
                Settings.Default.IsRestrictionNotNeeded = value;
                Settings.Default.Save();
            }
        }

        public string WinterMonth
        {
            get => Settings.Default.WinterMonth;
            set
            {
                Settings.Default.WinterMonth = value;
                Settings.Default.Save();
            }
        }

        public string SummerMonth
        {
            get => Settings.Default.SummerMonth;
            set
            {
                Settings.Default.SummerMonth = value;
                Settings.Default.Save();
            }
        }

        public string WinterDay
        {
            get => Settings.Default.WinterDay;
            set
            {
                Settings.Default.WinterDay = value;
                Settings.Default.Save();
            }
        }

        public string SummerDay
        {
            get => Settings.Default.SummerDay;
            set
            {
                Settings.Default.SummerDay = value;
                Settings.Default.Save();
            }
        }
    }
}
