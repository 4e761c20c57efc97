/*
 * Drives one data exchange run over meter archive tasks. It loads saved exchange settings, wraps
 * each task in a DataExchangeTaskDto and lets the settings decide which tasks are selected and
 * over what period. It then hands the selected tasks to a DataExchangeTaskExecutor. Each
 * constructor loads settings before building tasks, because InitTasks reads the allowed period
 * types from ExchangeSettings. The meter constructors build tasks through
 * DataExchangeTaskExecutor.CreateTasksByMeters and then apply the settings, while the task
 * constructor keeps the tasks' own selection and periods. During a run, the executor's log,
 * progress and per-task results return through its events and update Log, ProgressPercentage and
 * each DTO's Success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;
using Welnolin.Base.Dispatcher.Configuration;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.Entities.Utils;
using Welnolin.Base.Dispatcher.ViewModels.DTO;
using Welnolin.Common;
using Welnolin.M2M.Base.ArchiveProtocols.Base;
using Welnolin.M2M.Base.DataExchangeCore;
using Welnolin.WpfCommon.MVVM;
using Welnolin.WpfCommon.Tools;


namespace Welnolin.Base.Dispatcher.ViewModels.ViewModels
{
    public class DataExchangeViewModel : INotifyPropertyChanged
    {
        public event EventHandler OnDataExchangeEnd; 
        /// <summary>
        /// Replaced on every run, so Stop cancels only the latest run; it is null until the first
        /// run.
        /// </summary>
        private CancellationTokenSource _dataExchangeCancellationTokenSource;
        /// <summary>
        /// Optional override of the transfer device type for a run; it is used only when it maps to
        /// a known DataTransferDeviceModelType.
        /// </summary>
        public Nullable<int> TempDataTransferType { get; set; }
        public event EventHandler OnTaskExecuted;
        private bool _isRunning;
        private DataExchangeTaskExecutor _taskExecutor;
        public ObservableCollection<DataExchangeTaskDto> Tasks { get; set; } = new ObservableCollection<DataExchangeTaskDto>();

        private DataExchangeSettings _dataExchangeSettings;
        /// <summary>
        /// Gains one line per executor log message; the shown code only appends to it.
        /// </summary>
        public string Log { get; set; } = "";
        public DataExchangeSettings ExchangeSettings
        {
            get { return _dataExchangeSettings;}
            set
            {
                _dataExchangeSettings = value;
                OnPropertyChanged("ExchangeSettings");
            } 
        }

        /// <summary>
        /// Keeps the executor for ExecuteRunDataExchangeCommand and routes its result, log and
        /// progress events to the three handlers below.
        /// </summary>
        private void SubscribeToTaskExecutor(DataExchangeTaskExecutor taskExecutor)
        {
            _taskExecutor = taskExecutor;
            _taskExecutor.TaskExecuted += new EventHandler(_taskExecutor_TaskExecuted);
            _taskExecutor.LogHandler += new EventHandler(_taskExecutor_LogHandler);
            _taskExecutor.ProgressBar += new EventHandler(_taskExecutor_UpdateProgressBar);
        }


        // Конструктор выбранный счетчиков
        public DataExchangeViewModel(List<Meter> selectedMeters, List<Meter> allMeters,
            DataExchangeTaskExecutor taskExecutor, int tempDataTransferTypeValue)
        {
            // Settings come first, because InitTasks copies allowed period types from
            // ExchangeSettings and ApplyExchangeSettingsToTasks needs both settings and tasks.
            InitDataExchangeSettings();
            InitTasks(selectedMeters,allMeters);
            ApplyExchangeSettingsToTasks(ExchangeSettings);
            InitCommands();
            SubscribeToTaskExecutor(taskExecutor);
            // Set last; it is read only when a run starts.
            TempDataTransferType = tempDataTransferTypeValue;
        }

        // Конструктор выбранный счетчиков
        public DataExchangeViewModel(List<Meter> selectedMeters, List<Meter> allMeters,
            DataExchangeTaskExecutor taskExecutor)
        {
            InitDataExchangeSettings();
            InitTasks(selectedMeters, allMeters);
            ApplyExchangeSettingsToTasks(ExchangeSettings);
            InitCommands();
            SubscribeToTaskExecutor(taskExecutor);
        }


        // Конструктор для повторной выгрузки
        public DataExchangeViewModel(List<DataExchangeTask> selectedTasks, List<DataExchangeTask> allTasks , 
            DataExchangeTaskExecutor taskExecutor)
        {
            // No settings are applied here, so re-run tasks keep the selection InitTasks gives
            // them and the periods their tasks already carry.
            InitDataExchangeSettings();
            InitTasks(selectedTasks, allTasks);
            InitCommands();
            SubscribeToTaskExecutor(taskExecutor);
        }

        public AsyncCommand RunDataExchangeCommand { get; private set; }
        public AsyncCommand StopRunDataExchangeCommand { get; private set; }
        public RelayCommand ApplySettingsCommand { get; private set; }


        /// <summary>
        /// IsRunning and IsNotRunning share _isRunning, and either setter raises change for both,
        /// so bindings to each stay in step.
        /// </summary>
        public bool IsRunning
        {
            get { return this._isRunning; }
            set
            {
                this._isRunning = value;
                OnPropertyChanged("IsRunning");
                OnPropertyChanged("IsNotRunning");
            }
        }
        public bool IsNotRunning
        {
            get { return !this._isRunning; }
            set
            {
                this._isRunning = !value;
                OnPropertyChanged("IsRunning");
                OnPropertyChanged("IsNotRunning");
            }
        }

        private double _progressPercentage;


        public double ProgressPercentage
        {
            get { return _progressPercentage; }
            set
            {
                _progressPercentage = value;
                OnPropertyChanged("ProgressPercentage");
            }
        }


        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Decides whether an archive still needs reading. It returns false when the meter's last
        /// stored value of the task's kind is already close to the end of what the meter holds. It
        /// returns true otherwise, including when no last timestamp exists or the kind is none of
        /// the five checked. Current, hour and event values count as fresh within 1 hour, days
        /// within 1 day, and months when year and month match. For example, a last hour value 30
        /// minutes before HourArchiveEndDate gives 0.5 hours, below 1, so the task is skipped.
        /// </summary>
        private static bool IsNeedToDoExchange(DataExchangeTaskDto task)
        {
            MeterStateHelper meterStateHelper = task.DataExchangeTask.Meter.GetMeterState();
            if (task.DataExchangeTask.MeterValueType == MeterValueType.CURRENT)
            {
                if (task.DataExchangeTask.Meter.LastCurrentValueTimestamp.HasValue)
                {
                    // A last value later than the reference time gives a negative span, which is
                    // also below 1 and so also skips.
                    if ((meterStateHelper.SafeCurrentDateTime -
                        task.DataExchangeTask.Meter.LastCurrentValueTimestamp.Value).TotalHours < 1)
                    {
                        return false;
                    }
                }
            }

            if (task.DataExchangeTask.MeterValueType == MeterValueType.HOUR)
            {
                if (task.DataExchangeTask.Meter.LastHourValueTimestamp.HasValue)
                {
                    if ((meterStateHelper.HourArchiveEndDate.Value -
                        task.DataExchangeTask.Meter.LastHourValueTimestamp.Value).TotalHours < 1)
                    {
                        return false;
                    }
                }
            }

            if (task.DataExchangeTask.MeterValueType == MeterValueType.EVENT)
            {
                if (task.DataExchangeTask.Meter.LastEventsTimestamp.HasValue)
                {
                    if ((meterStateHelper.EventsArchiveEndDate -
                        task.DataExchangeTask.Meter.LastEventsTimestamp.Value).TotalHours < 1)
                    {
                        return false;
                    }
                }
            }

            if (task.DataExchangeTask.MeterValueType == MeterValueType.DAY)
            {
                if (task.DataExchangeTask.Meter.LastDayValueTimestamp.HasValue)
                {
                    if ((meterStateHelper.DayArchiveEndDate.Value -
                        task.DataExchangeTask.Meter.LastDayValueTimestamp.Value).TotalDays < 1)
                    {
                        return false;
                    }
                }
            }

            if (task.DataExchangeTask.MeterValueType == MeterValueType.MONTH)
            {
                if (task.DataExchangeTask.Meter.LastMonthValueTimestamp.HasValue)
                {
                    DateTime lastMonthDateTimeValue = task.DataExchangeTask.Meter.LastMonthValueTimestamp.Value;
                    // Months compare by calendar year and month only, not by elapsed time, so any
                    // day in the same month counts as fresh.
                    if (lastMonthDateTimeValue.Year == meterStateHelper.MonthArchiveEndDate.Value.Year)
                    {
                        if (lastMonthDateTimeValue.Month == meterStateHelper.MonthArchiveEndDate.Value.Month)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Serializes ExchangeSettings to JSON and assigns it to DataExchangeSettings of a new
        /// TbkDispatcherConfiguration, the same property GetDataExchangeSettingsFromConfig reads
        /// back with the same options.
        /// </summary>
        public void SaveDataExchangeSettings()
        {
            TbkDispatcherConfiguration configuration = new TbkDispatcherConfiguration();
            JsonSerializerOptions jsonSerializerOptions = GetJsonSettings();
            configuration.DataExchangeSettings = JsonSerializer.Serialize(ExchangeSettings, jsonSerializerOptions);
        }

        private static JsonSerializerOptions GetJsonSettings()
        {
            JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions
            {
                Encoder = JavaScriptEncoder.Create(UnicodeRanges.BasicLatin, UnicodeRanges.Cyrillic)
            };
            return jsonSerializerOptions;
        }

        private void ApplyExchangeSettingsToTasks(DataExchangeSettings exchangeSettings)
        {
            foreach (DataExchangeTaskDto task in Tasks)
            {
               ApplyExchangeSettingsToTask(task, exchangeSettings);
            }
        }

        private void ApplyExchangeSettingsToTask(DataExchangeTaskDto task, DataExchangeSettings exchangeSettings)
        {
            ApplyExchangeSettings(task, exchangeSettings);
            // Refreshes the description after the period and period type may have changed, so the
            // shown text matches them.
            task.RefreshPeriodDescription();
        }

        /// <summary>
        /// With ONLY_NEW_DEVICES, new archives take the period from the settings. Old archives get
        /// their own period from SetAdditionalExchangePeriods and stay selected only if the archive
        /// is enabled and IsNeedToDoExchange returns true. With ALL_DEVICES, every task takes the
        /// settings. Any other settings type leaves the task unchanged.
        /// </summary>
        private void ApplyExchangeSettings(DataExchangeTaskDto task, DataExchangeSettings exchangeSettings)
        {
            // All three values are looked up by the task's MeterValueType before the branch on the
            // settings type.
            bool isArchiveSelected = exchangeSettings.IsArchiveSelected(task.DataExchangeTask.MeterValueType);
            BasePeriodViewModel exchangeSettingsArchivePeriod = exchangeSettings.GetArchivePeriod(task.DataExchangeTask.MeterValueType);
            DataExchangePeriodType dataExchangePeriodType = exchangeSettings.GetArchivePeriodType(task.DataExchangeTask.MeterValueType);
            if (exchangeSettings.PeriodSettingsType == DataExchangePeriodSettingsType.ONLY_NEW_DEVICES)
            {
                if (task.IsArchiveNew())
                {
                    task.Selected = isArchiveSelected;
                    CopyPeriodSettings(task, exchangeSettingsArchivePeriod, dataExchangePeriodType);
                }else if (task.isArchiveOld())
                {
                    // Sets the task's own StartDate, EndDate and flags, which the lines below turn
                    // into the DTO's period type and period.
                    DataExchangeTaskCreator.SetAdditionalExchangePeriods(task.DataExchangeTask);

                    // STARTING_FROM wins over ALL; when neither flag is set, PeriodType keeps its
                    // previous value.
                    if (task.DataExchangeTask.IsStartingFrom)
                    {
                        task.PeriodType = DataExchangePeriodType.STARTING_FROM;
                    }
                    else
                    {
                        if (task.DataExchangeTask.IsAllArchiveRequired)
                        {
                            task.PeriodType = DataExchangePeriodType.ALL;
                        }

                    }
                    BasePeriodViewModel periodForTask = new BasePeriodViewModel(task.DataExchangeTask.StartDate, task.DataExchangeTask.EndDate);
                    task.Period.CopyValues(periodForTask);
                    // Uses the non-short-circuit &, so IsNeedToDoExchange runs even when the
                    // archive is not enabled in the settings.
                    task.Selected = IsNeedToDoExchange(task) & isArchiveSelected;
                }
            }else if (exchangeSettings.PeriodSettingsType == DataExchangePeriodSettingsType.ALL_DEVICES)
            {
                task.Selected = isArchiveSelected;
                CopyPeriodSettings(task, exchangeSettingsArchivePeriod,dataExchangePeriodType);
            }
        }

        private void CopyPeriodSettings(DataExchangeTaskDto task, BasePeriodViewModel period, DataExchangePeriodType periodType)
        {
            task.Period.CopyValues(period);
            task.PeriodType = periodType;
        }

        /// <summary>
        /// Falls back to DataExchangeSettings.GetEmpty when nothing is stored. Malformed stored
        /// JSON makes JsonSerializer.Deserialize throw JsonException, which is not caught here and
        /// reaches the constructor.
        /// </summary>
        private DataExchangeSettings GetDataExchangeSettingsFromConfig()
        {
            TbkDispatcherConfiguration configuration = new TbkDispatcherConfiguration();
            string settings = configuration.DataExchangeSettings;
            if (settings == null || settings == "")
            {
                return DataExchangeSettings.GetEmpty();
            }

            JsonSerializerOptions jsonSerializerOptions = GetJsonSettings();
            return JsonSerializer.Deserialize<DataExchangeSettings>(settings, jsonSerializerOptions);
        }

        private void InitDataExchangeSettings()
        {
            DataExchangeSettings op =GetDataExchangeSettingsFromConfig(); 
            ExchangeSettings = op;
            OnPropertyChanged("ExchangeSettings");
        }

        private void InitCommands()
        {
            RunDataExchangeCommand = new AsyncCommand(new Action(ExecuteRunDataExchangeCommand),
                new Func<bool>(CanRunDataExchangeCommand));
            StopRunDataExchangeCommand = new AsyncCommand(new Action(ExecuteStopRunDataExchangeCommand),
                new Func<bool>(CanExecuteStopRunDataExchangeCommand));
            ApplySettingsCommand = new RelayCommand(ExecuteApplySettingsCommand);
        }

        /// <summary>
        /// Saves first, then re-applies the settings to every task, which can overwrite selections
        /// and periods the user changed by hand.
        /// </summary>
        private void ExecuteApplySettingsCommand(object obj)
        {
            SaveDataExchangeSettings();
            ApplyExchangeSettingsToTasks(ExchangeSettings);
            DialogShower.ShowInfoOk("Настройки применены!");
        }

        private void ExecuteStopRunDataExchangeCommand()
        {
            // Cancels only the source of the latest run; before any run the field is null and
            // nothing happens.
            _dataExchangeCancellationTokenSource?.Cancel();
        }

        /// <summary>
        /// Always true, so Stop is enabled even when nothing is running.
        /// </summary>
        private bool CanExecuteStopRunDataExchangeCommand()
        {
            return true;
        }

        /// <summary>
        /// Copies each selected DTO's period type and dates into its DataExchangeTask, then passes
        /// the list to the executor with a fresh cancellation source. Exceptions are logged with
        /// NLogDebug and not rethrown. Once the executor call returns or throws, the finally block
        /// clears IsRunning and raises OnDataExchangeEnd.
        /// </summary>
        private void ExecuteRunDataExchangeCommand()
        {
            this.IsRunning = true;
            try
            {
                _dataExchangeCancellationTokenSource = new CancellationTokenSource();
                List<DataExchangeTask> selectedTasks = new List<DataExchangeTask>();
                foreach (var task in Tasks)
                {
                    if (task.Selected)
                    {
                        // PeriodType maps onto the two flags: STARTING_FROM sets only
                        // IsStartingFrom, ALL sets only IsAllArchiveRequired, and any other type
                        // clears both.
                        task.DataExchangeTask.IsStartingFrom = task.PeriodType == DataExchangePeriodType.STARTING_FROM;
                        task.DataExchangeTask.IsAllArchiveRequired = task.PeriodType == DataExchangePeriodType.ALL;
                        // A selected DTO whose period lacks a start or end date throws
                        // InvalidOperationException here, so the catch below logs it and no task
                        // reaches the executor.
                        task.DataExchangeTask.StartDate = task.Period.StartDate.Value;
                        task.DataExchangeTask.EndDate = task.Period.EndDate.Value;
                        selectedTasks.Add(task.DataExchangeTask);
                    }
                }

                // The temporary transfer type is used only when it is set and
                // GetDataTransferDeviceModelTypeByValue returns non-null for it; otherwise the run
                // takes the normal path.
                if (TempDataTransferType.HasValue)
                {
                    if (DataTransferDeviceModelType.GetDataTransferDeviceModelTypeByValue(TempDataTransferType.Value) !=
                        null)
                    {
                        _taskExecutor.RunDataExchangeWithTempDataTransferType(selectedTasks,
                            _dataExchangeCancellationTokenSource,
                            this.TempDataTransferType);
                    }
                    else
                    {
                        _taskExecutor.RunDataExchange(selectedTasks, _dataExchangeCancellationTokenSource);
                    }
                }
                else
                {
                    _taskExecutor.RunDataExchange(selectedTasks, _dataExchangeCancellationTokenSource);
                }
            }
            catch (Exception ex)
            {
                NLogDebug.Write(ex.Message);
                NLogDebug.Write(ex.StackTrace);
            }
            finally
            {
                this.IsRunning = false;
                OnDataExchangeEnd?.Invoke(this,EventArgs.Empty);
            }
        }

        void _taskExecutor_LogHandler(object sender, EventArgs e)
        {
            // Any args type other than LogExchangeEventArgs throws InvalidCastException at this
            // cast.
            LogExchangeEventArgs logExchangeEventArgs = (LogExchangeEventArgs)e;
            Log = Log + logExchangeEventArgs.Message + Environment.NewLine;
            OnPropertyChanged("Log");
        }

        void _taskExecutor_TaskExecuted(object sender, EventArgs e)
        {
            // Every DTO whose task equals the executed one by Equals takes its Success value, then
            // the event is forwarded to OnTaskExecuted with the same sender and args.
            TaskDataExchangeExecutedEventArgs message = (TaskDataExchangeExecutedEventArgs)e;
            foreach (DataExchangeTaskDto task in Tasks)
            {
                if (task.DataExchangeTask.Equals(message.Task))
                {
                    task.Success = message.Task.Success;
                }
            }
            OnTaskExecuted?.Invoke(sender,e);
        }

        void _taskExecutor_UpdateProgressBar(object sender, EventArgs e)
        {
            ProgressBarUpdateEventsArgs progressBarUpdateEventsArgs = (ProgressBarUpdateEventsArgs)e;
            this.ProgressPercentage = progressBarUpdateEventsArgs.ProgressPercentage;
        }

        //методы, которые проверяют команды
        private bool CanRunDataExchangeCommand()
        {
            // Always true, so Run stays enabled; IsRunning is not consulted.
            return true;
        }


        /// <summary>
        /// Builds tasks from the selected meters through CreateTasksByMeters and wraps each in a
        /// DTO with the settings' allowed archive period types; selection is left to
        /// ApplyExchangeSettingsToTasks.
        /// </summary>
        private void InitTasks(List<Meter> selectedMeters, List<Meter> allMeters)
        {
            List<DataExchangeTask> tasks= DataExchangeTaskExecutor.CreateTasksByMeters(selectedMeters);
            // Replaces the collection, and Tasks raises no change notification, so this is done
            // only from the constructors.
            Tasks = new ObservableCollection<DataExchangeTaskDto>();
            foreach (DataExchangeTask task in tasks)
            {
                DataExchangeTaskDto DataExchangeTaskDto = new DataExchangeTaskDto(task);
                DataExchangeTaskDto.AllowedArchivePeriodTypes = ExchangeSettings.AllowedArchivePeriodTypes;
                Tasks.Add(DataExchangeTaskDto);
            }
        }

        /// <summary>
        /// Used for a repeat upload. Selected tasks come first and are marked selected, then each
        /// task from allTasks whose meter and value type are not among them is added unselected.
        /// Event tasks get the events period types; all others get the archive period types.
        /// </summary>
        private void InitTasks(List<DataExchangeTask> selectedTasks, List<DataExchangeTask> allTasks)
        {
            Tasks = new ObservableCollection<DataExchangeTaskDto>();

            foreach (DataExchangeTask task in selectedTasks)
            {
                DataExchangeTaskDto DataExchangeTaskDto = new DataExchangeTaskDto(task);
                DataExchangeTaskDto.Selected = true;
                if (task.MeterValueType == MeterValueType.EVENT)
                {
                    DataExchangeTaskDto.AllowedArchivePeriodTypes = ExchangeSettings.AllowedEventsPeriodTypes;
                }
                else
                {
                    DataExchangeTaskDto.AllowedArchivePeriodTypes = ExchangeSettings.AllowedArchivePeriodTypes;
                }

                Tasks.Add(DataExchangeTaskDto);
            }

            // The key is the meter Id, a space, then the value type's Value. Two selected tasks
            // with the same key make ToDictionary throw ArgumentException.
            Dictionary<string, DataExchangeTask> addedDictionaryTasks = 
                selectedTasks.ToDictionary(x => x.Meter.Id + " " + x.MeterValueType.Value, x => x);
            foreach (DataExchangeTask task in allTasks)
            {
                // Only selectedTasks are in the dictionary, so tasks in allTasks that share a key
                // with each other are each added.
                if (!addedDictionaryTasks.ContainsKey(task.Meter.Id + " " + task.MeterValueType.Value))
                {
                    DataExchangeTaskDto DataExchangeTaskDto = new DataExchangeTaskDto(task);
                    DataExchangeTaskDto.Selected = false;
                    if (task.MeterValueType == MeterValueType.EVENT)
                    {
                        DataExchangeTaskDto.AllowedArchivePeriodTypes = ExchangeSettings.AllowedEventsPeriodTypes;
                    }
                    else
                    {
                        DataExchangeTaskDto.AllowedArchivePeriodTypes = ExchangeSettings.AllowedArchivePeriodTypes;
                    }
                    Tasks.Add(DataExchangeTaskDto);
                }
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
