/*
 * Runs scheduled automatic reading of hour, day, month and interval archives from the meters
 * selected in the meters tree. Each enabled archive kind gets its own System.Threading.Timer. Each
 * tick builds a job, which is a list of DataExchangeTask for the selected meters that are not GSM
 * modems, and appends it under a lock to the shared Tasks queue. A background loop started by
 * RunTimers takes jobs one at a time in arrival order, runs them through DataExchangeTaskExecutor,
 * clears that kind's busy flag and refreshes the tree on the UI thread. Settings are read from
 * TbkDispatcherConfiguration in the constructor and written back when applied, and StopTimers must
 * run before RunTimers starts a new schedule.
 */
using Welnolin.Base.Dispatcher.Configuration;
using Welnolin.Base.Dispatcher.DB;
using Welnolin.Base.Dispatcher.DB.Repositories;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.IRepositories;
using Welnolin.Base.Dispatcher.ViewModels.DTO;
using Welnolin.Common;
using Welnolin.Common.Enums;
using Welnolin.M2M.Base.ArchiveProtocols.Base;
using Welnolin.M2M.Base.DataExchangeCore;
using Welnolin.M2M.Tbk.ArchiveProtocols.Tbk;
using Welnolin.Programs.Tbk.TbkDispatcher.DB;
using Welnolin.WpfCommon.MVVM;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Welnolin.Base.Dispatcher.ViewModels.ViewModels
{
    /// <summary>
    /// View model behind the auto-read settings grid and its on/off button; it raises StatusChanged
    /// when the schedule state changes and ExchangeExecuting around each job.
    /// </summary>
    public class AutoReadViewModel
    {
        /// <summary>
        /// Choices offered in the grid for how often the hour archive is read; filled by
        /// InitPeriodsForArchives.
        /// </summary>
        private ObservableCollection<AutoReadPeriodTypes> _allowedHourArchivePeriodTypes;
        private ObservableCollection<AutoReadPeriodTypes> _allowedDayArchivePeriodTypes;
        private ObservableCollection<AutoReadPeriodTypes> _allowedMonthArchivePeriodTypes;
        private ObservableCollection<AutoReadPeriodTypes> _allowedIntervalArchivePeriodTypes;
        /// <summary>
        /// Period defaults, used until GetSettingsFromConfig finds a stored value for them.
        /// </summary>
        private AutoReadPeriodTypes _hourPeriodType = AutoReadPeriodTypes.HOUR;
        private AutoReadPeriodTypes _dayPeriodType = AutoReadPeriodTypes.DAY;
        private AutoReadPeriodTypes _monthPeriodType = AutoReadPeriodTypes.MONTH;
        private AutoReadPeriodTypes _intervalPeriodType = AutoReadPeriodTypes.THIRTY_MINUTES;
        /// <summary>
        /// Supplies the selected meters for each tick and is refreshed after every job.
        /// </summary>
        private MetersTreeViewModel _metersTreeViewModel;
        /// <summary>
        /// Runs one job's tasks; built once in the constructor and shared by every job.
        /// </summary>
        private DataExchangeTaskExecutor _taskExecutor;
        /// <summary>
        /// One timer per archive kind; each stays null when its kind is disabled or its period has
        /// no length.
        /// </summary>
        private Timer _hourTimer;
        private Timer _dayTimer;
        private Timer _monthTimer;
        private Timer _intervalTimer;
        private bool _isExchangeRunning;
        /// <summary>
        /// Busy flags, one per archive kind: set when a tick queues a job, cleared by
        /// UpdateTaskStatus when that job ends or by StopTimers, so at most one job per kind waits
        /// or runs.
        /// </summary>
        private bool _isIntervalTaskRunning;
        private bool _isHourTaskRunning;
        private bool _isDayTaskRunning;
        private bool _isMonthTaskRunning;
        /// <summary>
        /// Replaced on every RunTimers call and cancelled by StopTimers; the consumer loop and the
        /// running exchange share it.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// FIFO queue of jobs, appended by timer callbacks and drained by RunExchange; additions
        /// and removals go through _lock.
        /// </summary>
        List<List<DataExchangeTask>> Tasks = new List<List<DataExchangeTask>>();

        #region Public Fields

        /// <summary>
        /// True while timers are running; AutoReadStatus takes its button text from it.
        /// </summary>
        public bool IsCurrentScheduleExectuted { get; set; }

        /// <summary>
        /// True only while RunExchange is executing a job; it is set on the loop thread.
        /// </summary>
        public bool IsCurrentScheduleExchanging { get; set; }

        /// <summary>
        /// Which archive kinds RunTimers schedules.
        /// </summary>
        public bool IsHourValueRequired { get; set; }
        public bool IsDayValueRequired { get; set; }
        public bool IsMonthValueRequired { get; set; }
        public bool IsIntervalValueRequired { get; set; }

        /// <summary>
        /// Hour of day each schedule starts from; RunTimers passes it to the DateTime constructor,
        /// so it must lie in 0–23, or the start cannot be built.
        /// </summary>
        public int StartHourForHourArchive { get; set; }
        public int StartHourForDayArchive { get; set; }
        public int StartHourForMonthArchive { get; set; }
        public int StartHourForIntervalArchive { get; set; }
        /// <summary>
        /// Minute of the interval start; must lie in 0–59 for the same reason.
        /// </summary>
        public int StartMinuteForIntervalArchive { get; set; }

        /// <summary>
        /// Only the date part is used; RunTimers combines it with the matching start hour.
        /// </summary>
        public DateTime StartDayForDayArchive { get; set; } = DateTime.Now;
        public DateTime StartDayForMonthArchive { get; set; }  = DateTime.Now;

        public ObservableCollection<AutoReadPeriodTypes>
            AllowedHourArchivePeriodTypes { get => _allowedHourArchivePeriodTypes; set => _allowedHourArchivePeriodTypes = value; }
        public ObservableCollection<AutoReadPeriodTypes>
            AllowedDayArchivePeriodTypes { get => _allowedDayArchivePeriodTypes; set => _allowedDayArchivePeriodTypes = value; }
        public ObservableCollection<AutoReadPeriodTypes>
            AllowedMonthArchivePeriodTypes { get => _allowedMonthArchivePeriodTypes; set => _allowedMonthArchivePeriodTypes = value; }
        public ObservableCollection<AutoReadPeriodTypes>
            AllowedIntervalArchivePeriodTypes { get => _allowedIntervalArchivePeriodTypes; set => _allowedIntervalArchivePeriodTypes = value; }

        /// <summary>
        /// Выбранный пользователем тип строки в dataGrid'е
        /// </summary>
        public AutoReadPeriodTypes HourPeriodType { get => _hourPeriodType; set => _hourPeriodType = value; }
        /// <summary>
        /// Выбранный пользователем тип строки в dataGrid'е
        /// </summary>
        public AutoReadPeriodTypes DayPeriodType { get => _dayPeriodType; set => _dayPeriodType = value; }
        /// <summary>
        /// Выбранный пользователем тип строки в dataGrid'е
        /// </summary>
        public AutoReadPeriodTypes MonthPeriodType { get => _monthPeriodType; set => _monthPeriodType = value; }
        /// <summary>
        /// Выбранный пользователем тип строки в dataGrid'е
        /// </summary>
        public AutoReadPeriodTypes IntervalPeriodType { get => _intervalPeriodType; set => _intervalPeriodType = value; }

        /// <summary>
        /// Команда для применения настроек
        /// </summary>
        public RelayCommand ApplySettingsCommand { get; private set; }

        /// <summary>
        /// Команда для смены состояния автоопроса (Включить/Выключить)
        /// </summary>
        public RelayCommand ChangeStateCommand { get; private set; }

        /// <summary>
        /// Статус автоопроса для кнопки
        /// </summary>
        public string AutoReadStatus
        {
            // Returns the "switch off" label while the schedule runs and the "switch on" label
            // otherwise.
            get
            {
                if (IsCurrentScheduleExectuted)
                    return "Выключить автоопрос";
                else
                    return "Включить автоопрос";
            }
        }
        #endregion


        /// <summary>
        /// Settings are loaded before the commands exist, so the grid starts with the stored
        /// values; the executor gets the TBK device factory and repositories, each with its own
        /// context factory.
        /// </summary>
        public AutoReadViewModel(MetersTreeViewModel metersTreeViewModel)
        {
            InitPeriodsForArchives();
            GetSettingsFromConfig();

            ApplySettingsCommand = new RelayCommand(ExecuteApplySettings, CanExecuteApplySettings);
            ChangeStateCommand = new RelayCommand(ExecuteChangeState, CanExecuteChangeState);

            _metersTreeViewModel = metersTreeViewModel;
            _taskExecutor =
                new DataExchangeTaskExecutor(
                    new TbkProtocolDeviceFactory(), new MeterValueRepository(new TbkDispatcherContextFactory()),
                    new MeterEventRepository(new TbkDispatcherContextFactory()),
                    new MeterRepository(new TbkDispatcherContextFactory()), new DeviceRepository(new TbkDispatcherContextFactory()), new MeterSettingsValueRepositore(new TbkDispatcherContextFactory()));
        }


        #region Command Methods
        /// <summary>
        /// Always enabled.
        /// </summary>
        private bool CanExecuteApplySettings(object arg)
        {
            return true;
        }

        /// <summary>
        /// Saves the grid settings and restarts the schedule with them, asking first if a schedule
        /// is already running.
        /// </summary>
        private void ExecuteApplySettings(object obj)
        {
            try
            {

                // Answering No leaves the running schedule, its settings and StatusChanged
                // untouched.
                if (IsCurrentScheduleExectuted)
                    if (!IsScheduleResetConfirmed())
                    {
                        // Returning here also skips OnStatusChanged, so the button label stays as
                        // it was.
                        return;
                    }

                // The old timers, consumer loop and queue are discarded before the new ones
                // start, so two schedules never run side by side.
                StopTimers();

                // Settings are written before the timers start, so a failure in RunTimers still
                // leaves them saved.
                SaveSettings();

                RunTimers();

                // Reached only when the timers were built without an exception.
                IsCurrentScheduleExectuted = true;
            }
            catch (Exception)
            {
                // A failure while saving or starting marks the schedule off; StatusChanged still
                // fires below.
                IsCurrentScheduleExectuted = false;
            }

            OnStatusChanged();

        }

        /// <summary>
        /// Anything other than No counts as consent to reset.
        /// </summary>
        private static bool IsScheduleResetConfirmed()
        {
            return MessageBox.Show("Периоды опроса изменились!" +
                "\nСбросить текущее расписание?",
                "Внимание!",
                MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.No;
        }

        /// <summary>
        /// Always enabled.
        /// </summary>
        private bool CanExecuteChangeState(object arg)
        {
            return true;
        }
        /// <summary>
        /// Метод для обработки нажатия кнопки запуска / остановки автоопроса
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteChangeState(object obj)
        {

            // Toggling off stops timers, loop and queue; toggling on starts with the values now in
            // the properties, without saving them.
            if (IsCurrentScheduleExectuted)
            {
                StopTimers();
                IsCurrentScheduleExectuted = false;
            }
            else
            {
                RunTimers();
                IsCurrentScheduleExectuted = true;
            }

            OnStatusChanged();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Copies every setting into a new TbkDispatcherConfiguration as a string, in the forms
        /// that GetSettingsFromConfig parses back.
        /// </summary>
        private void SaveSettings()
        {

            TbkDispatcherConfiguration config = new TbkDispatcherConfiguration();
            config.IsHourValueRequired = IsHourValueRequired.ToString();
            config.IsDayValueRequired = IsDayValueRequired.ToString();
            config.IsMonthValueRequired = IsMonthValueRequired.ToString();
            config.IsIntervalValueRequired = IsIntervalValueRequired.ToString();

            config.StartHourForHourArchive = StartHourForHourArchive.ToString();
            config.StartHourForDayArchive = StartHourForDayArchive.ToString();
            config.StartHourForMonthArchive = StartHourForMonthArchive.ToString();
            config.StartHourForIntervalArchive = StartHourForIntervalArchive.ToString();

            // DateTime.ToString and DateTime.Parse both use the current culture, so the round trip
            // holds while the culture stays the same.
            config.StartDayForDayArchive = StartDayForDayArchive.ToString();
            config.StartDayForMonthArchive = StartDayForMonthArchive.ToString();

            config.StartMinuteForIntervalArchive = StartMinuteForIntervalArchive.ToString();

            // Period types are stored as the string of their Value, which is read back with
            // Int32.Parse and AutoReadPeriodTypes.GetFromValue.
            config.HourPeriodType = HourPeriodType.Value.ToString();
            config.DayPeriodType = DayPeriodType.Value.ToString();
            config.MonthPeriodType = MonthPeriodType.Value.ToString();
            config.IntervalPeriodType = IntervalPeriodType.Value.ToString();
        }

        /// <summary>
        /// Loads the stored settings; an empty or missing value leaves the property at its default
        /// (false, 0, DateTime.Now or the field's initial period type).
        /// </summary>
        private void GetSettingsFromConfig()
        {
            try
            {
                TbkDispatcherConfiguration config = new TbkDispatcherConfiguration();

                if (!String.IsNullOrEmpty(config.IsHourValueRequired))
                    IsHourValueRequired = Boolean.Parse(config.IsHourValueRequired);
                if (!String.IsNullOrEmpty(config.IsDayValueRequired))
                    IsDayValueRequired = Boolean.Parse(config.IsDayValueRequired);
                if (!String.IsNullOrEmpty(config.IsMonthValueRequired))
                    IsMonthValueRequired = Boolean.Parse(config.IsMonthValueRequired);
                if (!String.IsNullOrEmpty(config.IsIntervalValueRequired))
                    IsIntervalValueRequired = Boolean.Parse(config.IsIntervalValueRequired);


                if (!String.IsNullOrEmpty(config.StartHourForHourArchive))
                    StartHourForHourArchive = Int32.Parse(config.StartHourForHourArchive);
                if (!String.IsNullOrEmpty(config.StartHourForDayArchive))
                    StartHourForDayArchive = Int32.Parse(config.StartHourForDayArchive);
                if (!String.IsNullOrEmpty(config.StartHourForMonthArchive))
                    StartHourForMonthArchive = Int32.Parse(config.StartHourForMonthArchive);
                if (!String.IsNullOrEmpty(config.StartHourForIntervalArchive))
                    StartHourForIntervalArchive = Int32.Parse(config.StartHourForIntervalArchive);

                if (!String.IsNullOrEmpty(config.StartDayForDayArchive))
                    StartDayForDayArchive = DateTime.Parse(config.StartDayForDayArchive);
                if (!String.IsNullOrEmpty(config.StartDayForMonthArchive))
                    StartDayForMonthArchive = DateTime.Parse(config.StartDayForMonthArchive);

                if (!String.IsNullOrEmpty(config.StartMinuteForIntervalArchive))
                    StartMinuteForIntervalArchive = Int32.Parse(config.StartMinuteForIntervalArchive);

                if (!String.IsNullOrEmpty(config.HourPeriodType))
                    HourPeriodType = AutoReadPeriodTypes.GetFromValue(Int32.Parse(config.HourPeriodType));
                if (!String.IsNullOrEmpty(config.DayPeriodType))
                    DayPeriodType = AutoReadPeriodTypes.GetFromValue(Int32.Parse(config.DayPeriodType));
                if (!String.IsNullOrEmpty(config.MonthPeriodType))
                    MonthPeriodType = AutoReadPeriodTypes.GetFromValue(Int32.Parse(config.MonthPeriodType));
                if (!String.IsNullOrEmpty(config.IntervalPeriodType))
                    IntervalPeriodType = AutoReadPeriodTypes.GetFromValue(Int32.Parse(config.IntervalPeriodType));
            }
            catch { }
        }

        /// <summary>
        /// Creates a fresh cancellation source, starts one timer per enabled archive kind and then
        /// the consumer loop.
        /// </summary>
        private void RunTimers()
        {
            DateTime now = DateTime.Now;
            _cancellationTokenSource = new CancellationTokenSource();

            if (IsHourValueRequired)
            {
                // The hour schedule is anchored today at five minutes past the start hour.
                // Example: start hour 3, HOUR period, now 10:20 gives 03:05, stepped forward to
                // 11:05, so the first tick comes in 45 minutes.
                DateTime hourdt = new DateTime
                    (now.Year, now.Month, now.Day, StartHourForHourArchive, 5, 0);
                RunTimer(now, hourdt, HourPeriodType, out _hourTimer, RunHourExchange);

            }

            if (IsDayValueRequired)
            {
                // Day and month schedules are anchored at their chosen date, not today, and
                // RunTimer rolls a past anchor forward.
                DateTime daydt = new DateTime
                    (StartDayForDayArchive.Year, StartDayForDayArchive.Month, StartDayForDayArchive.Day, StartHourForDayArchive, 0, 0);
                RunTimer(now, daydt, DayPeriodType, out _dayTimer, RunDayExchange);
            }

            if (IsMonthValueRequired)
            {
                DateTime monthdt = new DateTime
                    (StartDayForMonthArchive.Year, StartDayForMonthArchive.Month, StartDayForMonthArchive.Day, StartHourForMonthArchive, 0, 0);
                RunTimer(now, monthdt, MonthPeriodType, out _monthTimer, RunMonthExchange);
            }

            if (IsIntervalValueRequired)
            {
                // The interval schedule is anchored today at the chosen hour and minute.
                DateTime intervaldt = new DateTime
                    (now.Year, now.Month, now.Day, StartHourForIntervalArchive, StartMinuteForIntervalArchive,0);
                RunTimer(now, intervaldt, IntervalPeriodType, out _intervalTimer, RunIntervalExchange);
            }


            // One consumer loop is started per RunTimers call, and it drains the Tasks queue.
            // StopTimers cancels it through the source created above, which the loop keeps.
            CancellationTokenSource cancellationTokenSource = _cancellationTokenSource;
            Task.Run(() => RunExchange(cancellationTokenSource));
        }

        /// <summary>
        /// Moves startDate forward until it is not earlier than now, then creates a timer that
        /// first fires at startDate and then every period.
        /// </summary>
        private void RunTimer(DateTime now, DateTime startDate, AutoReadPeriodTypes periodType, out Timer curTimer, TimerCallback timerCallback)
        {
            TimeSpan period = GetPeriodFromType(periodType);

            //Чтобы не опрашивало Месяц за слишком глубокое прошлое со столь дорогими тарифами
            if (periodType == AutoReadPeriodTypes.MONTH)
            {
                // For MONTH the start steps forward one calendar month at a time, keeping its day
                // and hour, and the period is the length of the month the start lands in.
                // Example: start 15 Jan, now 20 Mar: 15 Feb, 15 Mar, 15 Apr, and the period
                // becomes April's 30 days. The timer keeps that period for its whole life.
                while (now > startDate)
                {
                    startDate = startDate.AddMonths(1);
                }
                period = GetPeriodFromType(periodType, startDate);
            }
            else
            {
                // Whole periods are added, so the phase set by the start time is kept. Example:
                // 12:00 start, SIX_HOURS, now 15:00 gives 18:00.
                while (now > startDate)
                {
                    startDate = startDate + period;
                }
            }
            // Period types that GetPeriodFromType does not map give no timer; the field is left
            // null, which StopTimers allows for.
            if (period == TimeSpan.Zero)
            {
                curTimer = null;
                return;
            }

            // Never negative, because the loops stop once startDate is at or after now; zero fires
            // the first tick at once.
            var timeToStart = startDate - now;

            // The callback runs on a thread-pool thread, so the Run*Exchange handlers do not run
            // on the UI thread.
            curTimer = new Timer(timerCallback, null, timeToStart, period);
        }

        private void RunHourExchange(object state)
        {
            List<DataExchangeTask> tasks = DataExchangeTaskExecutor.CreateHourTasksByMeters(GetSelectedMeters());
            // Each archive type has at most one job queued or running. A tick while the flag is
            // set, or with no eligible meters, is skipped, and the task list built above is
            // discarded; an empty job would never clear the flag.
            if (_isHourTaskRunning || tasks.Count == 0) return;
            lock (_lock)
            {
                _isHourTaskRunning = true;
                Tasks.Add(tasks);
                NLogDebug.WriteLine("Adding to Tasks hour task");
            }
        }

        private void RunDayExchange(object state)
        {
            List<DataExchangeTask> tasks = DataExchangeTaskExecutor.CreateDayTasksByMeters(GetSelectedMeters());
            // Same gate as the hour tick, for day jobs.
            if (_isDayTaskRunning || tasks.Count == 0) return;
            lock (_lock)
            {
                _isDayTaskRunning = true;
                Tasks.Add(tasks);
                NLogDebug.WriteLine("Adding to Tasks day task");
            }
        }

        private void RunMonthExchange(object state)
        {
            List<DataExchangeTask> tasks = DataExchangeTaskExecutor.CreateMonthTasksByMeters(GetSelectedMeters());
            // Same gate as the hour tick, for month jobs.
            if (_isMonthTaskRunning || tasks.Count == 0) return;
            lock (_lock)
            {
                _isMonthTaskRunning = true;
                Tasks.Add(tasks);
                NLogDebug.WriteLine("Adding to Tasks month task");
            }
        }
        private void RunIntervalExchange(object state)
        {
            List<DataExchangeTask> tasks = DataExchangeTaskExecutor.CreateIntervalTasksByMeters(GetSelectedMeters());
            // Same gate as the hour tick, for interval jobs.
            if (_isIntervalTaskRunning || tasks.Count == 0) return;
            lock (_lock)
            {
                _isIntervalTaskRunning = true;
                Tasks.Add(tasks);
                NLogDebug.WriteLine("Adding to Tasks interval task");
            }
        }

        /// <summary>
        /// Consumer loop: polls the queue every 10 ms, runs one job at a time and ends only when
        /// its cancellation source is cancelled.
        /// </summary>
        private void RunExchange(CancellationTokenSource cancellationTokenSource)
        {
            try
            {
                while (true)
                {
                    // The only exit: it throws OperationCanceledException, which the outer catch
                    // absorbs.
                    cancellationTokenSource.Token.ThrowIfCancellationRequested();
                    List<DataExchangeTask> tasks = new List<DataExchangeTask>();
                    // Count is read without the lock; only the dequeue below is locked.
                    if (Tasks.Count > 0)
                    {
                        //нужно обновлять дерево после каждого выполнения

                        lock (_lock)
                        {
                            // Takes the oldest job, so jobs run in the order their ticks queued
                            // them.
                            tasks = Tasks.First();
                            Tasks.Remove(tasks);
                        }
                        if (tasks.Count == 0) continue;

                        // Set and raised on this background thread, so ExchangeExecuting handlers
                        // run off the UI thread.
                        IsCurrentScheduleExchanging = true;
                        OnExchangeStatusChanged();
                        try
                        {
                            NLogDebug.WriteLine($"starting {tasks[0].MeterValueType.Description} task");
                            // The exchange gets the loop's source, so StopTimers can also stop a
                            // job mid-run.
                            _taskExecutor.RunDataExchange(tasks, cancellationTokenSource);
                            NLogDebug.WriteLine("Finish task");
                        }
                        catch (Exception ex)
                        {
                            // A failed job, including one stopped by cancellation, is only logged;
                            // the loop keeps going, and after a cancellation it exits at the next
                            // check.
                            NLogDebug.WriteLine(ex);
                        }
                        finally
                        {
                            // Runs even after a failure, so the kind's flag is always cleared and
                            // its next tick can queue again.
                            UpdateTaskStatus(tasks[0].MeterValueType);
                            IsCurrentScheduleExchanging = false;
                            OnExchangeStatusChanged();
                            NLogDebug.WriteLine("Updating tree");
                            RefreshTree();
                        }
                    }
                    // Polling pause between passes, including passes that find the queue empty.
                    Thread.Sleep(10);
                }
            }
            catch (OperationCanceledException)
            {

            }
        }

        /// <summary>
        /// Invoke blocks the consumer loop until the UI thread has reloaded the selected meters'
        /// data and redrawn the tree.
        /// </summary>
        private void RefreshTree()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                _metersTreeViewModel.UpdateMetersData(GetSelectedMeters());
                _metersTreeViewModel.UpdateTree();
            });
        }

        /// <summary>
        /// Clears the flag of the job's type, so the next tick of that type is queued again. The
        /// type comes from the job's first task, so every task in one job must share a
        /// MeterValueType.
        /// </summary>
        private void UpdateTaskStatus(MeterValueType meterValueType)
        {
            if (meterValueType == MeterValueType.HOUR)
                _isHourTaskRunning = false;
            if (meterValueType == MeterValueType.DAY)
                _isDayTaskRunning = false;
            if (meterValueType == MeterValueType.MONTH)
                _isMonthTaskRunning = false;
            if (meterValueType == MeterValueType.INTERVAL)
                _isIntervalTaskRunning = false;
        }

        /// <summary>
        /// Returns the tree's selected meters except those whose device uses the GSM modem transfer
        /// type; called from timer threads and from the UI thread.
        /// </summary>
        private List<Meter> GetSelectedMeters()
        {
            List<Meter> result = new List<Meter>();
            foreach (var meter in _metersTreeViewModel.GetSelectedMeters())
            {
                // The model type is compared with GSM_MODEM's Value, not with the enum object
                // itself.
                if (meter.Device.DataTransferDeviceModelType != DataTransferDeviceModelType.GSM_MODEM.Value)
                {
                    result.Add(meter);
                }
            }
            return result;
        }

        /// <summary>
        /// Maps a period type to its length; startDate matters only for MONTH and defaults to now.
        /// </summary>
        private TimeSpan GetPeriodFromType(AutoReadPeriodTypes period, DateTime? startDate = null)
        {
            startDate = startDate ?? DateTime.Now;

            if (period == AutoReadPeriodTypes.HOUR)
                return TimeSpan.FromHours(1);
            if (period == AutoReadPeriodTypes.TWO_HOURS)
                return TimeSpan.FromHours(2);
            if (period == AutoReadPeriodTypes.SIX_HOURS)
                return TimeSpan.FromHours(6);
            if (period == AutoReadPeriodTypes.TWELVE_HOURS)
                return TimeSpan.FromHours(12);
            if (period == AutoReadPeriodTypes.DAY)
                return TimeSpan.FromDays(1);
            if (period == AutoReadPeriodTypes.WEEK)
                return TimeSpan.FromDays(7);
            // MONTH lasts as long as the month of startDate. Example: a start in February 2024
            // gives 29 days.
            if (period == AutoReadPeriodTypes.MONTH)
                return TimeSpan.FromDays(DateTime.DaysInMonth(((DateTime)startDate).Year, ((DateTime)startDate).Month));
            if (period == AutoReadPeriodTypes.THIRTY_MINUTES)
                return TimeSpan.FromMinutes(30);
            // Any other period type gives zero, which RunTimer takes to mean no timer.
            return TimeSpan.Zero;
        }

        /// <summary>
        /// Tears the schedule down: disposes timers that exist, cancels the loop and the running
        /// exchange, empties the queue and clears every busy flag.
        /// </summary>
        private void StopTimers()
        {
            _hourTimer?.Dispose();
            _dayTimer?.Dispose();
            _monthTimer?.Dispose();
            _intervalTimer?.Dispose();
            // Cancelling ends the RunExchange loop, and the running exchange was given the same
            // source. Clearing the queue drops jobs not yet started, and their flags with them.
            _cancellationTokenSource?.Cancel();

            Tasks.Clear();
            _isHourTaskRunning = _isDayTaskRunning = _isMonthTaskRunning = _isIntervalTaskRunning = false;
        }
        #endregion

        /// <summary>
        /// Raises both events so subscribers pick up the current state, for example when a view
        /// attaches.
        /// </summary>
        public void InitStatus()
        {
            OnStatusChanged();
            OnExchangeStatusChanged();
        }

        /// <summary>
        /// Fills the choice lists: month archives can only be read monthly, hour archives from
        /// hourly to monthly, day archives daily, weekly or monthly, and interval archives from
        /// every 30 minutes to daily.
        /// </summary>
        private void InitPeriodsForArchives()
        {
            AllowedHourArchivePeriodTypes = new ObservableCollection<AutoReadPeriodTypes>();
            AllowedHourArchivePeriodTypes.Add(AutoReadPeriodTypes.HOUR);
            AllowedHourArchivePeriodTypes.Add(AutoReadPeriodTypes.TWO_HOURS);
            AllowedHourArchivePeriodTypes.Add(AutoReadPeriodTypes.SIX_HOURS);
            AllowedHourArchivePeriodTypes.Add(AutoReadPeriodTypes.TWELVE_HOURS);
            AllowedHourArchivePeriodTypes.Add(AutoReadPeriodTypes.DAY);
            AllowedHourArchivePeriodTypes.Add(AutoReadPeriodTypes.WEEK);
            AllowedHourArchivePeriodTypes.Add(AutoReadPeriodTypes.MONTH);

            AllowedDayArchivePeriodTypes = new ObservableCollection<AutoReadPeriodTypes>();
            AllowedDayArchivePeriodTypes.Add(AutoReadPeriodTypes.DAY);
            AllowedDayArchivePeriodTypes.Add(AutoReadPeriodTypes.WEEK);
            AllowedDayArchivePeriodTypes.Add(AutoReadPeriodTypes.MONTH);

            AllowedMonthArchivePeriodTypes = new ObservableCollection<AutoReadPeriodTypes>();
            AllowedMonthArchivePeriodTypes.Add(AutoReadPeriodTypes.MONTH);
            AllowedIntervalArchivePeriodTypes = new ObservableCollection<AutoReadPeriodTypes>();
            AllowedIntervalArchivePeriodTypes.Add(AutoReadPeriodTypes.THIRTY_MINUTES);
            AllowedIntervalArchivePeriodTypes.Add(AutoReadPeriodTypes.HOUR);
            AllowedIntervalArchivePeriodTypes.Add(AutoReadPeriodTypes.TWO_HOURS);
            AllowedIntervalArchivePeriodTypes.Add(AutoReadPeriodTypes.SIX_HOURS);
            AllowedIntervalArchivePeriodTypes.Add(AutoReadPeriodTypes.TWELVE_HOURS);
            AllowedIntervalArchivePeriodTypes.Add(AutoReadPeriodTypes.DAY);
        }
        #region Events
        /// <summary>
        /// Raised after an apply that finished or was rejected by an exception, after each toggle,
        /// and by InitStatus; read AutoReadStatus to get the new label.
        /// </summary>
        public event EventHandler StatusChanged;
        private void OnStatusChanged()
        {
            StatusChanged(this, null);
        }


        /// <summary>
        /// Raised when a job starts and when it ends, with IsCurrentScheduleExchanging already
        /// updated, and also by InitStatus.
        /// </summary>
        public event EventHandler ExchangeExecuting;
        private void OnExchangeStatusChanged()
        {
            ExchangeExecuting(this, null);
        }


        /// <summary>
        /// Static, so every instance shares one lock for adding to and removing from its Tasks
        /// queue.
        /// </summary>
        private static Object _lock = new Object();
        #endregion
    }
}
