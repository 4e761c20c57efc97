using System.Collections.ObjectModel;
using System.ComponentModel;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.M2M.Base.ArchiveProtocols.Base;
using Welnolin.WpfCommon.MVVM;

namespace Welnolin.Base.Dispatcher.ViewModels.DTO
{
    /// <summary>
    /// A row of the exchange window: one task, whether it runs, its period and its outcome.
    /// </summary>
    public class DataExchangeTaskDto : INotifyPropertyChanged
    {
        private bool _selected;
        private bool _success;
        private DataExchangePeriodType _periodType;

        public DataExchangeTaskDto(DataExchangeTask task)
        {
            DataExchangeTask = task;
            Period = new BasePeriodViewModel(task.StartDate, task.EndDate);
            _periodType = task.IsAllArchiveRequired ? DataExchangePeriodType.ALL : DataExchangePeriodType.STARTING_FROM;
            RefreshPeriodDescription();
        }

        public DataExchangeTask DataExchangeTask { get; }

        public ObservableCollection<DataExchangePeriodType> AllowedArchivePeriodTypes { get; set; }

        public BasePeriodViewModel Period { get; }

        public string PeriodDescription { get; private set; }

        public bool Selected
        {
            get => _selected;
            set
            {
                _selected = value;
                OnPropertyChanged(nameof(Selected));
            }
        }

        public bool Success
        {
            get => _success;
            set
            {
                _success = value;
                OnPropertyChanged(nameof(Success));
            }
        }

        public DataExchangePeriodType PeriodType
        {
            get => _periodType;
            set
            {
                _periodType = value;
                OnPropertyChanged(nameof(PeriodType));
                RefreshPeriodDescription();
            }
        }

        public void RefreshPeriodDescription()
        {
            PeriodDescription = PeriodType == DataExchangePeriodType.ALL
                ? DataExchangePeriodType.ALL.Description
                : $"{PeriodType?.Description} {Period.StartDate:dd.MM.yyyy HH:mm}";
            OnPropertyChanged(nameof(PeriodDescription));
        }

        /// <summary>
        /// An archive is new while the meter holds no reading of the task's type; current values
        /// are old once read, settings have no such timestamp and are always new.
        /// </summary>
        public bool IsArchiveNew() => HasLastTimestamp() == false;

        public bool isArchiveOld() => HasLastTimestamp() == true;

        private bool HasLastTimestamp()
        {
            var meter = DataExchangeTask.Meter;
            var type = DataExchangeTask.MeterValueType;
            if (type == MeterValueType.CURRENT) return meter.LastCurrentValueTimestamp.HasValue;
            if (type == MeterValueType.HOUR) return meter.LastHourValueTimestamp.HasValue;
            if (type == MeterValueType.DAY) return meter.LastDayValueTimestamp.HasValue;
            if (type == MeterValueType.MONTH) return meter.LastMonthValueTimestamp.HasValue;
            if (type == MeterValueType.INTERVAL) return meter.LastIntervalValueTimestamp.HasValue;
            if (type == MeterValueType.EVENT) return meter.LastEventsTimestamp.HasValue;
            return false;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
