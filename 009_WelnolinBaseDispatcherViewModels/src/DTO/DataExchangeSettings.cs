using System;
using System.Collections.ObjectModel;
using System.Text.Json.Serialization;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.WpfCommon.MVVM;

namespace Welnolin.Base.Dispatcher.ViewModels.DTO
{
    /// <summary>
    /// What the exchange window polls by default, per archive type: whether it is ticked, how
    /// much of it (all, or starting from) and the period. Stored as JSON in
    /// TbkDispatcherConfiguration.DataExchangeSettings.
    /// </summary>
    public class DataExchangeSettings
    {
        public DataExchangePeriodSettingsType PeriodSettingsType { get; set; } = DataExchangePeriodSettingsType.ONLY_NEW_DEVICES;

        public bool IsCurrentSelected { get; set; }
        public bool IsHourSelected { get; set; }
        public bool IsDaySelected { get; set; }
        public bool IsMonthSelected { get; set; }
        public bool IsIntervalSelected { get; set; }
        public bool IsEventSelected { get; set; }
        public bool IsSettingsSelected { get; set; }

        public DataExchangePeriodType HourPeriodType { get; set; } = DataExchangePeriodType.STARTING_FROM;
        public DataExchangePeriodType DayPeriodType { get; set; } = DataExchangePeriodType.STARTING_FROM;
        public DataExchangePeriodType MonthPeriodType { get; set; } = DataExchangePeriodType.STARTING_FROM;
        public DataExchangePeriodType IntervalPeriodType { get; set; } = DataExchangePeriodType.STARTING_FROM;
        public DataExchangePeriodType EventPeriodType { get; set; } = DataExchangePeriodType.ALL;

        public BasePeriodViewModel HourPeriod { get; set; } = new BasePeriodViewModel(DateTime.Now.AddDays(-7), DateTime.Now);
        public BasePeriodViewModel DayPeriod { get; set; } = new BasePeriodViewModel(DateTime.Now.AddDays(-31), DateTime.Now);
        public BasePeriodViewModel MonthPeriod { get; set; } = new BasePeriodViewModel(DateTime.Now.AddMonths(-12), DateTime.Now);
        public BasePeriodViewModel IntervalPeriod { get; set; } = new BasePeriodViewModel(DateTime.Now.AddDays(-1), DateTime.Now);
        public BasePeriodViewModel EventPeriod { get; set; } = new BasePeriodViewModel(DateTime.Now.AddDays(-7), DateTime.Now);

        [JsonIgnore]
        public ObservableCollection<DataExchangePeriodType> AllowedArchivePeriodTypes { get; } =
            new ObservableCollection<DataExchangePeriodType> { DataExchangePeriodType.ALL, DataExchangePeriodType.STARTING_FROM };

        [JsonIgnore]
        public ObservableCollection<DataExchangePeriodType> AllowedEventsPeriodTypes { get; } =
            new ObservableCollection<DataExchangePeriodType> { DataExchangePeriodType.ALL };

        /// <summary>
        /// Every archive ticked.
        /// </summary>
        public static DataExchangeSettings GetEmpty() => new DataExchangeSettings
        {
            IsCurrentSelected = true,
            IsHourSelected = true,
            IsDaySelected = true,
            IsMonthSelected = true,
            IsIntervalSelected = true,
            IsEventSelected = true,
            IsSettingsSelected = true
        };

        public bool IsArchiveSelected(MeterValueType type)
        {
            if (type == MeterValueType.CURRENT) return IsCurrentSelected;
            if (type == MeterValueType.HOUR) return IsHourSelected;
            if (type == MeterValueType.DAY) return IsDaySelected;
            if (type == MeterValueType.MONTH) return IsMonthSelected;
            if (type == MeterValueType.INTERVAL) return IsIntervalSelected;
            if (type == MeterValueType.EVENT) return IsEventSelected;
            return IsSettingsSelected;
        }

        /// <summary>
        /// Current values and settings have no archive period: the hour one stands in.
        /// </summary>
        public BasePeriodViewModel GetArchivePeriod(MeterValueType type)
        {
            if (type == MeterValueType.DAY) return DayPeriod;
            if (type == MeterValueType.MONTH) return MonthPeriod;
            if (type == MeterValueType.INTERVAL) return IntervalPeriod;
            if (type == MeterValueType.EVENT) return EventPeriod;
            return HourPeriod;
        }

        public DataExchangePeriodType GetArchivePeriodType(MeterValueType type)
        {
            if (type == MeterValueType.DAY) return DayPeriodType;
            if (type == MeterValueType.MONTH) return MonthPeriodType;
            if (type == MeterValueType.INTERVAL) return IntervalPeriodType;
            if (type == MeterValueType.EVENT) return EventPeriodType;
            return HourPeriodType;
        }
    }
}
