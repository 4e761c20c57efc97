/*
 * Drives a WPF window that reads a TBK project's values, archives and events from a connected
 * device, reporting progress and a timestamped log through bound properties. The constructor takes
 * the connection view model and a TbkDevice from the device context, makes or accepts a project,
 * and builds two ExportSettings snapshots from the device's archive bounds and current access
 * level. ExportCommand runs ExecuteExportCommand, which validates the link and estimates how many
 * read commands are needed. It then reads plain parameters, archives grouped by archive type and
 * event groups, in that order. All reads share one CancellationTokenSource, which StopExport
 * cancels from the cancel command or from the window's Closing handler. Read errors set
 * _existError and, when StopIfError is on, can end the run through ExportException.
 */
using Welnolin.Base.Tool.DeviceContext;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
using Welnolin.Base.Tool.ProjectInterfaces.ViewModels;
using Welnolin.Common;
using Welnolin.M2M.Base.DataTransfers.ErrorHandlers;
using Welnolin.M2M.Base.DataTransfers.Exceptions;
using Welnolin.M2M.Base.DataTransfers.ViewModels;
using Welnolin.M2M.Base.Protocols.Base;
using Welnolin.M2M.Tbk.TbkProtocol;
using Welnolin.M2M.Tbk.TbkProtocol.Configuration;
using Welnolin.M2M.Tbk.TbkProtocol.Exceptions;
using Welnolin.Programs.Tbk.TbkService.Configuration;
using Welnolin.Programs.Tbk.TbkService.ImportExport.DTO;
using Welnolin.Programs.Tbk.TbkService.TbkProject.DTO;
using Welnolin.Programs.Tbk.TbkService.TbkProject.Exceptions;
using Welnolin.Programs.Tbk.TbkService.TbkProjectIO;
using Welnolin.Programs.Tbk.TbkService.WpfTbkCommon.ErrorHandlers;
using Welnolin.WpfCommon.MVVM;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;

namespace Welnolin.Programs.Tbk.TbkService.ImportExport.ViewModels
{
    /// <summary>
    ///     Модель представления для окна Импорт данных.
    /// </summary>
    public class ExportViewModel : INotifyPropertyChanged
    {
        #region Private fields

        /// <summary>
        /// Passed to ExportCommand as its error handler, so exceptions rethrown by
        /// ExecuteExportCommand end up here.
        /// </summary>
        private readonly ExportErrorHandler _exportErrorHandler = new ExportErrorHandler();
        /// <summary>
        /// Gets the initial token source here; ExecuteExportCommand hands it each new source
        /// through Clean, and its FailCancel flag is what tells a lost connection apart from a user
        /// cancel.
        /// </summary>
        private readonly DataExchangeStatusErrorHandler _comStatusErrorHandler;
        /// <summary>
        /// A second settings instance built the same way as ExportSettings. GetPeriodByParam and
        /// ReadEventsParamGroup use it instead of ExportSettings when ExportSettings.AllDeep is
        /// set.
        /// </summary>
        private ExportSettings _allDeepExportSettings;
        private readonly DeviceContext _deviceContext;
        private bool _existError;
        private string _exportStatus;
        private bool _isExportStarted;
        /// <summary>
        /// Starts empty and only ever grows by one timestamped line per ChangeExportProgressStatus
        /// call until the next export clears it.
        /// </summary>
        private string _log = "";
        /// <summary>
        /// Divisor for the progress step. The 10000 default applies to status messages posted
        /// before EstimatingNumberReadCommands replaces it during an export.
        /// </summary>
        private int _numberOfReadCommands = 10000;
        private double _progressPercentage;
        private Project _project;
        /// <summary>
        /// Replaced with a fresh source at the start of every export, so a source cancelled by an
        /// earlier run never affects the next one.
        /// </summary>
        private CancellationTokenSource _stopExportCancelationToken = new CancellationTokenSource();
        /// <summary>
        /// Cast from the context's protocol device in the constructor; every read in this class
        /// goes through this one instance.
        /// </summary>
        private readonly TbkDevice _tbkDevice;
        private readonly TbkDeviceAccessManager _tbkDeviceAccessManager = TbkDeviceAccessManager.GetInstance();
        /// <summary>
        /// May be null. InitSettings checks for that, while ExecuteExportCommand calls it without a
        /// check.
        /// </summary>
        private readonly IDataExchangeConfigurationViewModel _tbkSerialConfigurationViewModel;

        /// <summary>
        /// Needed so InitSettings and CloseIfSuccess can close the window, and so the Closing
        /// handler can be attached.
        /// </summary>
        private Window _view;

        #endregion Private fields

        #region Public Constructors

        /// <summary>
        ///     Инициализирует новый экземпляр класса Import ViewModel
        /// </summary>
        public ExportViewModel(DeviceContext deviceContext, Project project, Window view)
        {
            // Assignment order matters: the connection view model must be in place before the
            // error handler is built from it, and the device must exist before InitSettings reads
            // from it.
            _deviceContext = deviceContext;
            _tbkSerialConfigurationViewModel = deviceContext.GetDataExchangeConfigurationViewModel();
            // Throws InvalidCastException if the context's protocol device is not a TbkDevice.
            _tbkDevice = (TbkDevice) deviceContext.createProtocolDevice();
            _comStatusErrorHandler =
                new DataExchangeStatusErrorHandler(_tbkSerialConfigurationViewModel, 5, _stopExportCancelationToken);
            _project = project;

            // SetupView has to run before InitSettings, because InitSettings may call
            // _view.Close() when no project can be made. If that happens, InitSettings returns
            // early and ExportSettings is left unset.
            SetupView(view);
            InitSettings();
            InitCommands();
        }

        #endregion Public Constructors

        #region Public Events

        /// <summary>
        ///     Событие PropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Public Events

        #region Public Properties

        /// <summary>
        /// Bound to the options the user edits. Its period and flag values decide what gets read
        /// and how many commands the estimate counts.
        /// </summary>
        public ExportSettings ExportSettings { get; set; }

        /// <summary>
        /// Built in InitCommands with the error handler, the access-level check and the completion
        /// callback.
        /// </summary>
        public AsyncCommand ExportCommand { get; private set; }
        public AsyncCommand CancelExportCommand { get; private set; }

        /// <summary>
        /// Each set raises PropertyChanged, so the appended log refreshes in the view after every
        /// status line.
        /// </summary>
        public string Log
        {
            get => _log;
            set
            {
                _log = value;
                OnPropertyChanged(nameof(Log));
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification. ExecuteExportCommand sets it to
        /// Launched, Success or Error, and CloseIfSuccess reads it afterwards.
        /// </summary>
        public ProcessStatus ProcessStatus { get; set; }
        public Project ExportedProject { get; set; }

        /// <summary>
        /// Read by the Closing handler and cleared both by StopExport and by the finally block of
        /// ExecuteExportCommand.
        /// </summary>
        public bool IsExportStarted
        {
            get => _isExportStarted;
            set
            {
                _isExportStarted = value;
                OnPropertyChanged(nameof(IsExportStarted));
            }
        }

        #region Importing Status and Progress Bar

        public string ExportStatus
        {
            get => _exportStatus;
            set
            {
                _exportStatus = value;
                OnPropertyChanged(nameof(ExportStatus));
            }
        }

        /// <summary>
        /// Kept in the 0–100 range by ChangeExportProgressStatus's step rule. ExecuteExportCommand
        /// resets it to 0 at the start and pins it to 100 at the end.
        /// </summary>
        public double ProgressPercentage
        {
            get => _progressPercentage;
            set
            {
                _progressPercentage = value;
                OnPropertyChanged(nameof(ProgressPercentage));
            }
        }

        #endregion Importing Status and Progress Bar

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        ///     Метод устанавливает окно, привязанное к ViewModel этого окна
        /// </summary>
        /// <param name="window"></param>
        public void SetupView(Window window)
        {
            // Keeps the window for closing and attaches the Closing handler once per call.
            _view = window;
            _view.Closing += (sender, e) =>
            {
                // While an export runs, closing needs confirmation: Yes cancels the token and lets
                // the window close, No sets e.Cancel and keeps it open. When no export is running,
                // the window closes without a prompt.
                if (_isExportStarted)
                    if (ShowOnCancelExportDialog() == MessageBoxResult.Yes)
                        StopExport();
                    else
                        e.Cancel = true;
            };
        }
        #endregion Public Methods

        #region Private и Protected методы

        /// <summary>
        /// Runs after an export. On Success it offers to close the window; on any other status it
        /// warns only when reads failed (_existError). A cancel with no read errors therefore shows
        /// nothing here.
        /// </summary>
        private void CloseIfSuccess()
        {
            if (ProcessStatus == ProcessStatus.Success)
            {
                if (MessageBox.Show("Импорт завершён! Закрыть окно импорта?", "Импорт завершён", MessageBoxButton.YesNo,
                        MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                    _view.Close();
            }
            else
            {
                if (_existError)
                    MessageBox.Show("Импорт завершён с ошибками!", "Импорт завершён", MessageBoxButton.OK,
                        MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        ///     Метод, вызывающийся при старте IM.
        ///     Инициализация настроек IM.
        /// </summary>
        private void InitSettings()
        {
            // A project without a ModuleName is treated as absent, and a new project is built from
            // whatever the connected device reports.
            if (_project?.ModuleName == null)
            {
                try
                {
                    var projectManager = _deviceContext.GetProjectManager();
                    // A new project is built only when the connection configuration reports OK.
                    // Otherwise the status text, or a fallback message when the view model is
                    // null, is shown and the window closes.
                    if (_tbkSerialConfigurationViewModel != null && _tbkSerialConfigurationViewModel.isOk())
                    {
                        _project =
                            (Project) projectManager.CreateNewProjectFromDevice(_tbkDevice);
                    }
                    else
                    {
                        MessageBox.Show(_tbkSerialConfigurationViewModel?.CurrentStatusText ??
                                        "Не удалось получить статус соединения.",
                            "Не получилось создать проект", MessageBoxButton.OK);
                        // After Close the method returns, so the settings below are never built in
                        // this branch.
                        _view.Close();
                        return;
                    }
                }
                catch (DeviceCommunicationException)
                {
                    MessageBox.Show(
                        "Не получилось создать проект из подключенного прибора. Проверьте подключение устройства.",
                        "Не получилось создать проект", MessageBoxButton.OK);

                    _view.Close();
                    return;
                }
                catch (BdTbkException ex)
                {
                    MessageBox.Show(
                        $"Ошибка. {ex.Message}",
                        "Ошибка при работе с БД ТБК",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);

                    _view.Close();
                    return;
                }
            }

            try
            {
                int.Parse(_project?.ModuleName, System.Globalization.NumberStyles.HexNumber);
            }
            catch (FormatException)
            {
            }

            // Two separate calls give two independent objects, so user edits to ExportSettings do
            // not change _allDeepExportSettings.
            ExportSettings = GetExportSettings();
            _allDeepExportSettings = GetExportSettings();
        }


        private ExportSettings GetExportSettings()
        {
            // Pushes the context's device state into the device first; the state is then read back
            // from the context for the dates used below.
            _tbkDevice.RefreshDeviceState(_deviceContext.GetDeviceState());
            var deviceState = _deviceContext.GetDeviceState();
            var exportSettings =
                new ExportSettings(deviceState.CurrentDateTime, _project);

            // Every archive flag starts off. A flag is turned on only when the project has a group
            // of that archive type and the device reports a start date for it.
            exportSettings.ArchiveDay = false;
            exportSettings.ArchiveMonth = false;
            exportSettings.ArchiveInterval = false;
            exportSettings.ArchiveHour = false;

            // Several groups can share one archive type. The period for that type is then rebuilt
            // once per matching group, with the same values each time.
            foreach (var paramGroup in _project.ParamGroups)
            {
                if (paramGroup.ArchiveType == ArchiveType.Hour)
                    if (deviceState.HourArchiveStartDate != null)
                    {
                        FillHourPeriode(deviceState, exportSettings);

                        exportSettings.HasHourArchive = true;
                        exportSettings.ArchiveHour = true;
                    }

                if (paramGroup.ArchiveType == ArchiveType.Day)
                    if (deviceState.DayArchiveStartDate != null)
                    {
                        FillDayPeriode(deviceState, exportSettings);

                        exportSettings.HasDayArchive = true;
                        exportSettings.ArchiveDay = true;
                    }

                if (paramGroup.ArchiveType == ArchiveType.Month)
                    if (deviceState.MonthArchiveStartDate != null)
                    {
                        FillMonthPeriode(deviceState, exportSettings);

                        exportSettings.HasMonthArchive = true;
                        exportSettings.ArchiveMonth = true;
                    }

                if (paramGroup.ArchiveType == ArchiveType.Interval)
                    if (deviceState.IntervalArchiveStartDate != null)
                    {
                        FillIntervalPeriode(deviceState, exportSettings);

                        exportSettings.HasIntervalArchive = true;
                        exportSettings.ArchiveInterval = true;
                    }
            }

            // Relies on the ordering of ParamAccessType values. For example, an access level at or
            // above Factory turns on both Factory flags, and because Debug is also compared with
            // >=, the Debug flags follow the same rule.
            var isAccessTypeFactoryOrHigh = _tbkDeviceAccessManager.CurrentAccessType >= ParamAccessType.Factory;
            exportSettings.InFactory = isAccessTypeFactoryOrHigh;
            exportSettings.OutFactory = isAccessTypeFactoryOrHigh;

            var isAccessTypeDebugOrHigh = _tbkDeviceAccessManager.CurrentAccessType >= ParamAccessType.Debug;
            exportSettings.InDebug = isAccessTypeDebugOrHigh;
            exportSettings.OutDebug = isAccessTypeDebugOrHigh;
            return exportSettings;
        }

        /// <summary>
        /// Builds two periods for the hour archive: HourPeriod, the range to read, and
        /// AvailableHourPeriod, the bounds the device allows. Both come from the device's start and
        /// end dates.
        /// </summary>
        private static void FillHourPeriode(IDeviceState deviceState, ExportSettings exportSettings)
        {
            var periodHour = new PeriodViewModel();
            var periodHourAvailable = new PeriodViewModel();
            // When the start date is missing or is the device's default, the period to read gets
            // no start, and the available start opens down to DateTime.MinValue.
            if (deviceState.HourArchiveStartDate.HasValue && !deviceState.IsDefaultHourStartDateSet)
            {
                periodHour.StartDate = deviceState.HourArchiveStartDate.Value;
                periodHour.StartHour = deviceState.HourArchiveStartDate.Value.Hour;
                periodHourAvailable.StartDate = deviceState.HourArchiveStartDate.Value;
                periodHourAvailable.StartHour = deviceState.HourArchiveStartDate.Value.Hour;
            }
            else
            {
                periodHourAvailable.StartDate = DateTime.MinValue;
                periodHourAvailable.StartHour = 0;
            }

            // A missing end opens the available range up to DateTime.MaxValue and leaves the
            // period's end unset.
            if (deviceState.HourArchiveEndDate.HasValue)
            {
                periodHour.EndDate = deviceState.HourArchiveEndDate.Value;
                periodHour.EndHour = deviceState.HourArchiveEndDate.Value.Hour;
                periodHourAvailable.EndDate = deviceState.HourArchiveEndDate.Value;
                periodHourAvailable.EndHour = deviceState.HourArchiveEndDate.Value.Hour;
            }
            else
            {
                periodHourAvailable.EndDate = DateTime.MaxValue;
                periodHourAvailable.EndHour = 0;
            }

            // An inverted available range clears both dates of the period to read. The reading
            // code then sees a null StartDate and reports the archive as missing instead of
            // reading it.
            if (periodHourAvailable.StartDate > periodHourAvailable.EndDate)
            {
                periodHour.StartDate = null;
                periodHour.EndDate = null;
            }


            exportSettings.HourPeriod = periodHour;
            exportSettings.AvailableHourPeriod = periodHourAvailable;
        }

        /// <summary>
        /// Same rules as FillHourPeriode, applied to the day archive dates and the day
        /// default-start flag.
        /// </summary>
        private static void FillDayPeriode(IDeviceState deviceState, ExportSettings exportSettings)
        {
            var periodDay = new PeriodViewModel();
            var periodDayAvailable = new PeriodViewModel();

            if (deviceState.DayArchiveStartDate.HasValue && !deviceState.IsDefaultDayStartDateSet)
            {
                periodDay.StartDate = deviceState.DayArchiveStartDate.Value;
                periodDay.StartHour = deviceState.DayArchiveStartDate.Value.Hour;
                periodDayAvailable.StartDate = deviceState.DayArchiveStartDate.Value;
                periodDayAvailable.StartHour = deviceState.DayArchiveStartDate.Value.Hour;
            }
            else
            {
                periodDayAvailable.StartDate = DateTime.MinValue;
                periodDayAvailable.StartHour = 0;
            }

            if (deviceState.DayArchiveEndDate.HasValue)
            {
                periodDay.EndDate = deviceState.DayArchiveEndDate.Value;
                periodDay.EndHour = deviceState.DayArchiveEndDate.Value.Hour;
                periodDayAvailable.EndDate = deviceState.DayArchiveEndDate.Value;
                periodDayAvailable.EndHour = deviceState.DayArchiveEndDate.Value.Hour;
            }
            else
            {
                periodDayAvailable.EndDate = DateTime.MaxValue;
                periodDayAvailable.EndHour = 0;
            }

            if (periodDayAvailable.StartDate > periodDayAvailable.EndDate)
            {
                periodDay.StartDate = null;
                periodDay.EndDate = null;
            }

            exportSettings.DayPeriod = periodDay;
            exportSettings.AvailableDayPeriod = periodDayAvailable;
        }

        /// <summary>
        /// Same rules as the hour and day versions, with one extra case: when the month archive has
        /// no start date at all, both periods become a single instant at DateTime.Now.
        /// </summary>
        private static void FillMonthPeriode(IDeviceState deviceState, ExportSettings exportSettings)
        {
            var periodMonth = new PeriodViewModel();
            var periodMonthAvailable = new PeriodViewModel();

            // In this branch the start and end are set to DateTime.Now by separate calls, so they
            // can differ by a few ticks.
            if (!deviceState.MonthArchiveStartDate.HasValue)
            {
                periodMonth.StartDate = DateTime.Now;
                periodMonth.EndDate = DateTime.Now;
                periodMonthAvailable.StartDate = DateTime.Now;
                periodMonthAvailable.EndDate = DateTime.Now;
            }
            else
            {
                if (deviceState.MonthArchiveStartDate.HasValue && !deviceState.IsDefaultMonthStartDateSet)
                {
                    periodMonth.StartDate = deviceState.MonthArchiveStartDate.Value;
                    periodMonth.StartHour = deviceState.MonthArchiveStartDate.Value.Hour;
                    periodMonthAvailable.StartDate = deviceState.MonthArchiveStartDate.Value;
                    periodMonthAvailable.StartHour = deviceState.MonthArchiveStartDate.Value.Hour;
                }
                else
                {
                    periodMonthAvailable.StartDate = DateTime.MinValue;
                    periodMonthAvailable.StartHour = 0;
                }

                if (deviceState.MonthArchiveEndDate.HasValue)
                {
                    periodMonth.EndDate = deviceState.MonthArchiveEndDate.Value;
                    periodMonth.EndHour = deviceState.MonthArchiveEndDate.Value.Hour;
                    periodMonthAvailable.EndDate = deviceState.MonthArchiveEndDate.Value;
                    periodMonthAvailable.EndHour = deviceState.MonthArchiveEndDate.Value.Hour;
                }
                else
                {
                    periodMonthAvailable.EndDate = DateTime.MaxValue;
                    periodMonthAvailable.EndHour = 0;
                }

                if (periodMonthAvailable.StartDate > periodMonthAvailable.EndDate)
                {
                    periodMonth.StartDate = null;
                    periodMonth.EndDate = null;
                }
            }

            exportSettings.MonthPeriod = periodMonth;
            exportSettings.AvailableMonthPeriod = periodMonthAvailable;
        }

        /// <summary>
        /// Like the other fill methods, but it also carries minutes and seconds, aligns the end to
        /// the archive interval, and sets the step sizes for the picker from deviceState.Interval.
        /// </summary>
        private static void FillIntervalPeriode(IDeviceState deviceState, ExportSettings exportSettings)
        {
            var periodInterval = new PeriodViewModel();
            var periodIntervalAvailable = new PeriodViewModel();

            // Both periods get hour, minute and second from the device start, because interval
            // records are finer than an hour.
            if (deviceState.IntervalArchiveStartDate.HasValue && !deviceState.IsDefaultIntervalStartDateSet)
            {
                periodInterval.StartDate = deviceState.IntervalArchiveStartDate.Value;
                periodInterval.StartHour = deviceState.IntervalArchiveStartDate.Value.Hour;
                periodInterval.StartMinute = deviceState.IntervalArchiveStartDate.Value.Minute;
                periodInterval.StartSecond = deviceState.IntervalArchiveStartDate.Value.Second;

                periodIntervalAvailable.StartDate = deviceState.IntervalArchiveStartDate.Value;
                periodIntervalAvailable.StartHour = deviceState.IntervalArchiveStartDate.Value.Hour;
                periodIntervalAvailable.StartMinute = deviceState.IntervalArchiveStartDate.Value.Minute;
                periodIntervalAvailable.StartSecond = deviceState.IntervalArchiveStartDate.Value.Second;
            }
            else
            {
                periodIntervalAvailable.StartDate = DateTime.MinValue;
                periodIntervalAvailable.StartHour = 0;
                periodIntervalAvailable.StartMinute = 0;
                periodIntervalAvailable.StartSecond = 0;
            }

            if (deviceState.IntervalArchiveEndDate.HasValue)
            {
                periodInterval.EndDate = deviceState.IntervalArchiveEndDate.Value;
                periodInterval.EndHour = deviceState.IntervalArchiveEndDate.Value.Hour;
                periodInterval.EndMinute = deviceState.IntervalArchiveEndDate.Value.Minute;
                periodInterval.EndSecond = deviceState.IntervalArchiveEndDate.Value.Second;

                // ts is the end's time of day. Subtracting ts.TotalSeconds % Interval rounds the
                // end down to an interval boundary counted from midnight.
                var ts = new TimeSpan(periodInterval.EndDate.Value.Hour, periodInterval.EndDate.Value.Minute,
                    periodInterval.EndDate.Value.Second);

                // Example: end 10:07:30 and Interval 300 give ts = 36450 s; 36450 % 300 = 150, so
                // the end moves back to 10:05:00. The available end below keeps the unrounded
                // 10:07:30.
                periodInterval.EndDate =
                    periodInterval.EndDate.Value.AddSeconds(-ts.TotalSeconds % deviceState.Interval);
                periodInterval.EndHour = periodInterval.EndDate.Value.Hour;
                periodInterval.EndMinute = periodInterval.EndDate.Value.Minute;
                periodInterval.EndSecond = periodInterval.EndDate.Value.Second;

                periodIntervalAvailable.EndDate = deviceState.IntervalArchiveEndDate.Value;
                periodIntervalAvailable.EndHour = deviceState.IntervalArchiveEndDate.Value.Hour;
                periodIntervalAvailable.EndMinute = deviceState.IntervalArchiveEndDate.Value.Minute;
                periodIntervalAvailable.EndSecond = deviceState.IntervalArchiveEndDate.Value.Second;
            }
            else
            {
                periodIntervalAvailable.EndDate = DateTime.MaxValue;
                periodIntervalAvailable.EndHour = 0;
                periodIntervalAvailable.EndMinute = 0;
                periodIntervalAvailable.EndSecond = 0;
            }

            // Compares the available bounds, not the rounded end. An inverted range clears the
            // period to read, just as in the other fill methods.
            if (periodIntervalAvailable.StartDate > periodIntervalAvailable.EndDate)
            {
                periodInterval.StartDate = null;
                periodInterval.EndDate = null;
            }

            periodInterval.Interval = deviceState.Interval;
            periodIntervalAvailable.Interval = deviceState.Interval;

            // Intervals under a minute are stepped in seconds. From 60 up, seconds are not stepped
            // and minutes move by Interval / 60 with integer division, so 600 gives 10 and 90
            // gives 1.
            if (periodIntervalAvailable.Interval < 60)
            {
                periodIntervalAvailable.SecondsIncrement = deviceState.Interval;
            }
            else
            {
                periodIntervalAvailable.SecondsIncrement = 0;
                periodIntervalAvailable.MinutesIncrement = deviceState.Interval / 60;
            }

            exportSettings.IntervalPeriod = periodInterval;
            exportSettings.AvailableIntervalPeriod = periodIntervalAvailable;
        }

        /// <summary>
        ///     Метод, вызывающийся при старте IM.
        ///     Инициализация команд IM.
        /// </summary>
        private void InitCommands()
        {
            // The cancel command is always enabled. Its body asks for confirmation before
            // StopExport.
            CancelExportCommand = new AsyncCommand(ExecuteCancelExportCommand, CanExecuteCancelExportCommand);
            ExportCommand = new AsyncCommand(ExecuteExportCommand, CanExecuteExportCommand, _exportErrorHandler,
                CheckUserLevel, CloseIfSuccess);
        }

        /// <summary>
        /// Always true, so the export command is never disabled by this check.
        /// </summary>
        private bool CanExecuteExportCommand()
        {
            return true;
        }

        /// <summary>
        /// Runs the whole export synchronously on the command's thread and throws to report
        /// failure. The finally block clears IsExportStarted on every path.
        /// </summary>
        private void ExecuteExportCommand()
        {
            // Clearing the log and error flag first keeps results from an earlier run out of this
            // run's status.
            Log = "";
            _existError = false;
            ChangeExportProgressStatus("Начало импорта");
            ProgressPercentage = 0;

            IsExportStarted = true;
            // A fresh token source is created and passed to the status error handler before any
            // read, so that handler and every reader built later share the same cancellation.
            _stopExportCancelationToken = new CancellationTokenSource();
            _comStatusErrorHandler.Clean(_stopExportCancelationToken);
            ProcessStatus = ProcessStatus.Launched;
            ExportedProject = _project;
            // The inner try turns cancellation into an ExportException with a specific status. The
            // outer catches then add "interrupted", set Error and rethrow for the command's error
            // handler.
            try
            {
                try
                {
                    // Pre-checks run in order: the link configuration, a communication test, and a
                    // check that the device matches the project's ModuleName. Only then are the
                    // device state and serial number refreshed.
                    _tbkSerialConfigurationViewModel.ThrowIfDataTransferInvalid();
                    _tbkDevice.ThrowIfCommunicationTestFailed();
                    _tbkDevice.ThrowIfDeviceMismatch(_project.ModuleName);
                    _tbkDevice.RefreshDeviceState(_deviceContext.GetDeviceState());
                    DeviceUtilsService.UpdateSerial(_deviceContext);

                    // The estimate must be ready before the read loops, because each status
                    // message moves the progress bar by 100 / this count.
                    _numberOfReadCommands = EstimatingNumberReadCommands(_project);

                    _stopExportCancelationToken.Token.ThrowIfCancellationRequested();
                    ChangeExportProgressStatus("Начинаю читать параметры");
                    // Order of reads: plain parameters, then archives grouped by type, then event
                    // groups. Each checks the token and can stop early with an ExportException.
                    ReadParamGroups(_project);
                    ReadArchiveGroups(_project);
                    ReadEventsGroups(_project);
                    _stopExportCancelationToken.Token.ThrowIfCancellationRequested();
                    // A finished run is Success only if no read set _existError. A run with
                    // skipped reads still reaches 100% but with Error status.
                    if (!_existError)
                        ProcessStatus = ProcessStatus.Success;
                    else
                        ProcessStatus = ProcessStatus.Error;
                    ChangeExportProgressStatus("Импорт завершен");
                    ProgressPercentage = 100;
                    // Holds the command thread for one second after the final 100% update, before
                    // the finally block clears IsExportStarted.
                    Thread.Sleep(1000);
                }
                catch (OperationCanceledException)
                {
                    // The same OperationCanceledException can mean a lost connection or a user
                    // cancel; only the handler's FailCancel flag tells them apart.
                    if (_comStatusErrorHandler.FailCancel)
                    {
                        ChangeExportProgressStatus("Импорт прерван из-за отсутствия связи");
                        ProcessStatus = ProcessStatus.Error;
                        throw new ExportException("Импорт прерван из-за отсутствия связи");
                    }
                    // The ExportException thrown here leaves the inner try and is caught by the
                    // outer ExportException catch. The log thus gets the cancel reason followed by
                    // "Импорт прерван".
                    ChangeExportProgressStatus("Импорт отменен пользователем.");
                    ProcessStatus = ProcessStatus.Error;
                    throw new ExportException("Импорт отменен пользователем.");
                }
            }
            catch (ExportException exportException)
            {
                // This catch also gets ExportException thrown by the read methods when the user
                // chose to stop after an error.
                ChangeExportProgressStatus("Импорт прерван");
                ProcessStatus = ProcessStatus.Error;
                throw exportException;
            }
            catch (PreCommunicationException ex)
            {
                // Pre-check failures log the exception's own message first, so the user sees why
                // communication could not start.
                ChangeExportProgressStatus(ex.Message);
                ChangeExportProgressStatus("Импорт прерван");
                ProcessStatus = ProcessStatus.Error;
                throw ex;
            }
            catch (Exception ex)
            {
                // Anything not handled above is written to the debug log with its stack trace
                // before it is rethrown.
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
                ChangeExportProgressStatus("Импорт прерван");
                ProcessStatus = ProcessStatus.Error;
                throw ex;
            }
            finally
            {
                // Runs on every path, including rethrows, so the Closing handler stops asking once
                // the export has ended.
                IsExportStarted = false;
            }
        }

        /// <summary>
        /// Adds up the expected read commands: one per readable non-event parameter, archive
        /// commands by one of two formulas, and for events, parameters × EventsIndexDepth when
        /// events are enabled.
        /// </summary>
        private int EstimatingNumberReadCommands(Project project)
        {
            var num = 0;

            foreach (ParamGroup paramGroup in project.ParamGroups)
            {
                _stopExportCancelationToken.Token.ThrowIfCancellationRequested();
                foreach (ValueParam valueParam in paramGroup.Parameters)
                {
                    _stopExportCancelationToken.Token.ThrowIfCancellationRequested();

                    // Event groups are counted separately at the end, so their parameters are
                    // skipped here, just as ReadParamGroups skips them.
                    var isNeedRead = paramGroup.GroupType == GroupType.Events
                        ? false
                        : IsNeedRead(valueParam, paramGroup);

                    if (isNeedRead)
                    {
                        num++;
                    }
                }
            }

            // Stays 0 if the device refuses access to DifferenceBetweenVersions, which selects the
            // per-group estimate below.
            var parsingTpe = 0x0;
            try
            {
                // Reads the value at DifferenceBetweenVersions, takes element [3] and keeps only
                // its 0x80 bit, so parsingTpe is either 0 or 128.
                parsingTpe = _tbkDevice.ReadValue(Tbk100Consts.DifferenceBetweenVersions)[3] & 0x80;
            }
            catch (TbkDeviceAccessException)
            {
            }

            // The 128 branch counts archives grouped by archive type with the packet-based
            // formula. The other branch counts each archive group, and each subgroup of an Ungroup
            // group, one by one with the 20-records-per-command formula.
            if (parsingTpe == 128) //Если получен DifferenceBetweenVersions: 128, то как ТБК120
            {
                foreach (var item in CountParamGroupsForRead(project.ParamGroups).Values)
                {
                    num += EstimatingNumberReadCommandsForArchiveValue(item);
                }
            }
            else //ParsingType.TBK100
            {
                foreach (ParamGroup paramGroup in project.ParamGroups)
                {
                    _stopExportCancelationToken.Token.ThrowIfCancellationRequested();
                    if (paramGroup.GroupType == GroupType.Archive)
                        num += EstimatingNumberReadCommandsForArchiveValue(paramGroup);

                    if (paramGroup.GroupType == GroupType.Ungroup)
                        foreach (ParamGroup pg in paramGroup.ParamGroups)
                            num += EstimatingNumberReadCommandsForArchiveValue(pg);
                }
            }


            // Example: two event groups with 5 parameters each and EventsIndexDepth 100 add 2 × 5
            // × 100 = 1000 to the count.
            if (ExportSettings.Events)
                foreach (ParamGroup paramGroup in project.ParamGroups)
                {
                    _stopExportCancelationToken.Token.ThrowIfCancellationRequested();
                    if (paramGroup.GroupType == GroupType.Events)
                        num += paramGroup.Parameters.Count * ExportSettings.EventsIndexDepth;
                }

            return num;
        }

        /// <summary>
        /// Estimate for one archive group: the number of intervals between the effective start and
        /// the period end, divided into commands of 20 records and rounded up.
        /// </summary>
        private int EstimatingNumberReadCommandsForArchiveValue(ParamGroup paramGroup)
        {
            var num = 0;
            var valueParam = paramGroup.GetArchiveValueParam();

            _stopExportCancelationToken.Token.ThrowIfCancellationRequested();
            // Archives whose type is switched off in the settings, or whose period has no start or
            // end, add nothing.
            if (IsNeedReadArchive(valueParam))
            {
                var period = GetPeriodByParam(valueParam);
                if (period.StartDate != null)
                    if (period.EndDate != null)
                    {
                        var deviceStart = GetDeviceStartTime(valueParam.ArchiveType);
                        DateTime start;
                        // The effective start is the later of the device's first record and the
                        // chosen start, so no intervals before the archive begins are counted.
                        if (deviceStart > period.StartDate.Value)
                        {
                            start = deviceStart;
                        }
                        else
                        {
                            start = period.StartDate.Value;
                        }

                        var numberValue = period.GetIntervals(valueParam.ArchiveType,
                            _deviceContext.GetDeviceState().Interval, start);
                        // Example: 45 intervals give Math.Ceiling(45 / 20.0) = 3 commands; zero or
                        // negative counts add nothing.
                        if (numberValue > 0)
                            num += (int) Math.Ceiling(numberValue / 20.0);
                    }
            }

            return num;
        }

        /// <param name="valueParams">Все параметры должны быть одного типа интератора</param>
        private int EstimatingNumberReadCommandsForArchiveValue(List<IValueParam> valueParams)
        {
            var num = 0;
            _stopExportCancelationToken.Token.ThrowIfCancellationRequested();
            // Needs a non-empty list. CountParamGroupsForRead only creates lists that hold at
            // least one item, and all items share one archive type, so the first item's period and
            // type stand for the whole list.
            var period = GetPeriodByParam((ValueParam) valueParams[0]);
            if (period.StartDate != null)
                if (period.EndDate != null)
                {
                    var deviceStart = GetDeviceStartTime(valueParams[0].ArchiveType);
                    DateTime start;
                    if (deviceStart > period.StartDate.Value)
                    {
                        start = deviceStart;
                    }
                    else
                    {
                        start = period.StartDate.Value;
                    }

                    var numberValue = period.GetIntervals(valueParams[0].ArchiveType,
                        _deviceContext.GetDeviceState().Interval, start);
                    if (numberValue > 0)
                    {
                        var valueParamsCount = valueParams.Count;
                        // Every full block of more than 48 parameters costs one command per
                        // interval. The remaining 48 or fewer go through the packing formula
                        // below.
                        while (valueParamsCount > 0)
                        {
                            //Одна запись занимает 5 байт. 47*5=235. Есть прибавка к crc (12 байт или меняется в зависимости от прибора).
                            //За один раз можно получить не более 247 байт данных с учетом crc
                            //47*5+12=247
                            if (valueParamsCount > 48)
                            {
                                num += numberValue;
                                valueParamsCount -= 48;
                            }
                            else
                            {
                                //Подбираем максимальное количество пакетов для прочтения.
                                //i- количество пакетов данных
                                var i=1;
                                // Finds the largest i with i × (6 + 5 × count) under 247. Example:
                                // 10 parameters give 56 per packet; 4 × 56 = 224 passes and 5 × 56
                                // = 280 fails, so i = 4.
                                while (((i+1)*(6+5*valueParamsCount)) < 247)
                                {
                                    i++;
                                }
                                // With i = 4 and 100 intervals this adds 100 / 4 + 1 = 26, using
                                // integer division. Example for 100 parameters: two blocks of 48
                                // each add numberValue, then 4 remain, 9 × 26 = 234 < 247, so i =
                                // 9.
                                num += numberValue / i + 1;
                                valueParamsCount = 0;
                            }
                        }
                    }
                }

            return num;
        }

        /// <summary>
        /// Returns the device's first record time for the archive type. The nullable cast throws
        /// InvalidOperationException if the device reports no such date.
        /// </summary>
        private DateTime GetDeviceStartTime(ArchiveType archiveType)
        {
            if (archiveType == ArchiveType.Hour)
                return (DateTime) _deviceContext.GetDeviceState().HourArchiveStartDate;
            if (archiveType == ArchiveType.Day)
                return (DateTime) _deviceContext.GetDeviceState().DayArchiveStartDate;
            // Any type other than Hour, Day or Month falls to the interval archive start date.
            if (archiveType == ArchiveType.Month)
                return (DateTime) _deviceContext.GetDeviceState().MonthArchiveStartDate;
            else
                return (DateTime) _deviceContext.GetDeviceState().IntervalArchiveStartDate;
        }

        /// <summary>
        /// Raises the device access level to match the chosen options and returns false with a
        /// warning if that fails.
        /// </summary>
        private bool CheckUserLevel()
        {
            var result = true;
            // Factory options always request Factory access. Debug options request Debug only when
            // the current level is below it. With neither chosen, the level stays as it is and the
            // result is true.
            if (ExportSettings.InFactory || ExportSettings.OutFactory)
                result = ServiceResolver.GetInstance().TbkDeviceAccessManager.ChangeLevel(_tbkDevice,
                    ParamAccessType.Factory);
            else if (ExportSettings.InDebug || ExportSettings.OutDebug)
                if (ServiceResolver.GetInstance().TbkDeviceAccessManager.CurrentAccessType <
                    ParamAccessType.Debug)
                    result = ServiceResolver.GetInstance().TbkDeviceAccessManager.ChangeLevel(_tbkDevice,
                        ParamAccessType.Debug);

            // A false result is also returned to the command that called this check.
            if (!result)
            {
                const string caption = "Импорт прерван";

                MessageBox.Show(
                    "Параметры импорта - требуют более высокий доступ к прибору чем текущий",
                    caption, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            return result;
        }

        #region Проверки на нужность чтения параметров и чтение параметра

        /// <summary>
        ///     Метод проходит по всем группам.
        ///     Проверка уровня доступа.
        ///     Чтение параметров в соответствующих группах и вывод окна, если возникла ошибка.
        /// </summary>
        private void ReadParamGroups(Project project)
        {
            // Reads non-archive, non-event parameters one at a time. A failed read is logged and
            // flagged; the loop continues unless StopIfError is on and the user answers No.
            foreach (ParamGroup paramGroup in project.ParamGroups)
            {
                _stopExportCancelationToken.Token.ThrowIfCancellationRequested();
                foreach (ValueParam valueParam in paramGroup.Parameters)
                {
                    _stopExportCancelationToken.Token.ThrowIfCancellationRequested();

                    // Event parameters are never read here; ReadEventsGroups reads them later if
                    // events are enabled.
                    var isNeedRead = paramGroup.GroupType == GroupType.Events
                        ? false
                        : IsNeedRead(valueParam, paramGroup);

                    if (isNeedRead)
                    {
                        ChangeExportProgressStatus($"Читаю '{valueParam.Name}'(адрес {valueParam.Address})");
                        // Access errors get their own message without the exception text; any
                        // other failure includes ex.Message. Both then follow the same
                        // stop-or-continue rule.
                        try
                        {
                            ReadParameter(valueParam);
                        }
                        catch (TbkDeviceAccessException)
                        {
                            var error = $"Ошибка: нет доступа для чтения параметра '{valueParam.Name}'(адрес {valueParam.Address})";
                            ChangeExportProgressStatus(error);
                            _existError = true;
                            // StopIfError only adds the question. Answering Yes, or having
                            // StopIfError off, skips the parameter and goes on.
                            if (ExportSettings.StopIfError &&
                                MessageBox.Show($"При импорте возникла ошибка:\n {error}.\n Продолжить импорт?",
                                    "Ошибка импорта", MessageBoxButton.YesNo,
                                    MessageBoxImage.Asterisk) == MessageBoxResult.No)
                                throw new ExportException(error);
                        }
                        catch (Exception ex)
                        {
                            var error =
                                $"Ошибка: '{ex.Message}' при чтении параметра '{valueParam.Name}'(адрес {valueParam.Address})";
                            ChangeExportProgressStatus(error);
                            _existError = true;
                            if (ExportSettings.StopIfError &&
                                MessageBox.Show($"При импорте возникла ошибка:\n {error}.\n Продолжить импорт?",
                                    "Ошибка импорта", MessageBoxButton.YesNo,
                                    MessageBoxImage.Asterisk) == MessageBoxResult.No)
                                throw new ExportException(error);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads archives per archive type, not per group, so each type's parameters are read
        /// together in one ReadArchive call.
        /// </summary>
        private void ReadArchiveGroups(Project project)
        {
            // The reader gets the shared token source, so StopExport can also interrupt reads
            // inside ProjectReader.
            var reader = new ProjectReader(_tbkDevice, project, _stopExportCancelationToken);
            // Forwards the reader's ReadStatus changes to the status and log. Each forwarded
            // message also moves the progress bar one step.
            reader.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "ReadStatus")
                    ChangeExportProgressStatus(reader.ReadStatus);
            };

            foreach (var item in CountParamGroupsForRead(_project.ParamGroups).Values)
            {
                _stopExportCancelationToken.Token.ThrowIfCancellationRequested();
                ReadArchiveParamGroup(reader, item);
            }
        }

        /// <summary>
        /// Collects the archive value parameter of each Archive group, and of each subgroup of an
        /// Ungroup group, into lists keyed by ArchiveType. Only types enabled by IsNeedReadArchive
        /// are collected.
        /// </summary>
        private Dictionary<ArchiveType, List<IValueParam>> CountParamGroupsForRead(
            List<IParamGroup> paramGroups)
        {
            // A key is added only together with its first parameter, so no list in the result is
            // ever empty.
            var dictionaryArchive = new Dictionary<ArchiveType, List<IValueParam>>();
            foreach (ParamGroup paramGroup in paramGroups)
            {
                _stopExportCancelationToken.Token.ThrowIfCancellationRequested();
                if (paramGroup.GroupType == GroupType.Archive)
                {
                    var valueParam = paramGroup.GetArchiveValueParam();
                    if (IsNeedReadArchive(valueParam))
                    {
                        if (dictionaryArchive.ContainsKey(valueParam.ArchiveType))
                        {
                            dictionaryArchive[valueParam.ArchiveType].Add(valueParam);
                        }
                        else
                        {
                            dictionaryArchive[valueParam.ArchiveType] = new List<IValueParam>();
                            dictionaryArchive[valueParam.ArchiveType].Add(valueParam);
                        }
                    }
                }

                // Subgroups are cast to ParamGroup to reach GetArchiveValueParam; only one level
                // of nesting is visited.
                if (paramGroup.GroupType == GroupType.Ungroup)
                {
                    foreach (var item in paramGroup.ParamGroups)
                    {
                        var valueParam = ((ParamGroup)item).GetArchiveValueParam();
                        if (IsNeedReadArchive(valueParam))
                        {
                            if (dictionaryArchive.ContainsKey(valueParam.ArchiveType))
                            {
                                dictionaryArchive[valueParam.ArchiveType].Add(valueParam);
                            }
                            else
                            {
                                dictionaryArchive[valueParam.ArchiveType] = new List<IValueParam>();
                                dictionaryArchive[valueParam.ArchiveType].Add(valueParam);
                            }
                        }
                    }
                }
            }
            // An empty dictionary means no archive is read and no archive commands are counted in
            // the 128 branch of the estimate.
            return dictionaryArchive;
        }
        /// <summary>
        /// Reads each Events group with a new ProjectReader, but only when ExportSettings.Events is
        /// on.
        /// </summary>
        private void ReadEventsGroups(Project project)
        {
            var reader = new ProjectReader(_tbkDevice, project, _stopExportCancelationToken);
            reader.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "ReadStatus")
                    ChangeExportProgressStatus(reader.ReadStatus);
            };

            // With events off, no reader call is made, and the estimate counts no event commands
            // either.
            if (ExportSettings.Events)
                foreach (ParamGroup paramGroup in project.ParamGroups)
                {
                    _stopExportCancelationToken.Token.ThrowIfCancellationRequested();
                    if (paramGroup.GroupType == GroupType.Events)
                        ReadEventsParamGroup(reader, paramGroup);
                }
        }

        /// <summary>
        /// Reads one event group by index, from 0 up to EventsIndexDepth − 1, optionally bounded by
        /// a date depth.
        /// </summary>
        private void ReadEventsParamGroup(ProjectReader projectReader, ParamGroup paramGroup)
        {
            var valueParamArchive = paramGroup.GetArchiveValueParam();
            // Whether the group is read depends only on its first parameter's access and
            // input/output flags. An archive group, or a group with no parameters, never gets past
            // this line.
            if (!IsNeedRead((ValueParam) paramGroup.Parameters[0], paramGroup)) return;

            _stopExportCancelationToken.Token.ThrowIfCancellationRequested();
            // With AllDeep set, the depth comes from the stored second settings object instead of
            // the one the user edited.
            var depthSettingsViewModel = ExportSettings;
            if (ExportSettings.AllDeep) depthSettingsViewModel = _allDeepExportSettings;
            try
            {
                // Example: EventsIndexDepth 100 reads indexes 0 to 99. Without AllDeep,
                // GetEventsDateTimeDepth is passed as an extra limit.
                if (depthSettingsViewModel.AllDeep)
                    projectReader.ReadEvents(paramGroup, 0, depthSettingsViewModel.EventsIndexDepth - 1);
                else
                    projectReader.ReadEvents(paramGroup, 0, depthSettingsViewModel.EventsIndexDepth - 1,
                        depthSettingsViewModel.GetEventsDateTimeDepth());
            }
            catch (Exception ex)
            {
                var error =
                    valueParamArchive == null
                        ? $"Ошибка: '{ex.Message}' при чтении событий"
                        : $"Ошибка: '{ex.Message}' при чтении событий '{valueParamArchive.Name}'(адрес {valueParamArchive.Address})";
                ChangeExportProgressStatus(error);
                _existError = true;
                if (ExportSettings.StopIfError &&
                    MessageBox.Show($"При импорте возникла ошибка:\n {error}.\n Продолжить импорт?",
                        "Ошибка импорта", MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.No)
                    throw new ExportException(error);
            }
        }

        /// <summary>
        /// Reads one archive group's value parameter over its chosen period, using the same start
        /// rule as the estimate.
        /// </summary>
        private void ReadArchiveParamGroup(ProjectReader projectReader, ParamGroup paramGroup)
        {
            NLogDebug.WriteLine(
                $"\nQWERTY ----------------------------------------------");
            var valueParamArchive = paramGroup.GetArchiveValueParam();
            _stopExportCancelationToken.Token.ThrowIfCancellationRequested();

            // Archives whose type is not enabled are skipped without any log entry.
            if (IsNeedReadArchive(valueParamArchive))
            {
                var period = GetPeriodByParam(valueParamArchive);
                try
                {
                    // A period without a start or end, for example one cleared because its
                    // available range was inverted, is reported as missing or inaccessible instead
                    // of read.
                    if (period.StartDate != null && period.EndDate != null)
                    {
                        // The device's own start is used when it is later than the chosen start,
                        // so the read never asks for records before the archive begins.
                        var deviceStart = GetDeviceStartTime(valueParamArchive.ArchiveType);
                        DateTime start;
                        if (deviceStart > period.StartDate.Value)
                        {
                            start = deviceStart;
                        }
                        else
                        {
                            start = period.StartDate.Value;
                        }

                        // The record count comes from period.GetIntervals, the same value the
                        // estimate divides by 20.
                        projectReader.ReadArchive(valueParamArchive, start,
                            period.GetIntervals(valueParamArchive.ArchiveType,
                                _deviceContext.GetDeviceState().Interval, start));
                    }
                    else
                    {
                        var error =
                            $"Параметр по адресу '{valueParamArchive.Address}' ('{valueParamArchive.Name}') отсутсвует или недостаточный уровень доступа";
                        ChangeExportProgressStatus(error);
                        _existError = true;
                        if (ExportSettings.StopIfError &&
                            MessageBox.Show($"При импорте возникла ошибка:\n{error}.\nПродолжить импорт?",
                                "Ошибка импорта", MessageBoxButton.YesNo,
                                MessageBoxImage.Asterisk) == MessageBoxResult.No)
                            throw new ExportException(error);
                    }
                }
                catch (TbkDeviceAccessException)
                {
                    var error =
                           $"Параметр по адресу '{valueParamArchive.Address}' ('{valueParamArchive.Name}') отсутсвует или недостаточный уровень доступа";
                    ChangeExportProgressStatus(error);
                    _existError = true;
                    if (ExportSettings.StopIfError &&
                        MessageBox.Show($"При импорте возникла ошибка:\n{error}.\nПродолжить импорт?",
                            "Ошибка импорта", MessageBoxButton.YesNo,
                            MessageBoxImage.Asterisk) == MessageBoxResult.No)
                        throw new ExportException(error);
                }
                catch (Exception ex)
                {
                    // Debug log entry with the group name, written before the user-facing error.
                    NLogDebug.WriteLine($"QWERTY ReadArchiveParamGroup e.Message={ex.Message}, e.StackTrace={ex.StackTrace}, ParamGroup.Name={paramGroup.Name}");
                    var error = valueParamArchive == null
                        ? $"Ошибка: '{ex.Message}' при чтении архивов"
                        : $"Ошибка: '{ex.Message}' при чтении архивов '{valueParamArchive.Name}'(адрес {valueParamArchive.Address})";
                    ChangeExportProgressStatus(error);
                    _existError = true;
                    // Unlike the access-error branch, here StopIfError ends the export without
                    // asking the user.
                    if (ExportSettings.StopIfError)
                        throw new ExportException(error);
                }
            }

            NLogDebug.WriteLine($"QWERTY ----------------------------------------------\n");
        }

        /// <summary>
        /// Reads all parameters of one archive type in one ProjectReader call, over the period and
        /// start of the list's first item.
        /// </summary>
        private void ReadArchiveParamGroup(ProjectReader projectReader, List<IValueParam> valueParams)
        {
            NLogDebug.WriteLine($"\nQWERTY ----------------------------------------------");

            // Needs a non-empty list whose items are all ValueParam, as CountParamGroupsForRead
            // builds them.
            var period = GetPeriodByParam((ValueParam) valueParams[0]);
            try
            {

                // A missing start or end reports the whole list as missing or inaccessible,
                // without addresses.
                if (period.StartDate != null && period.EndDate != null)
                {
                    var deviceStart = GetDeviceStartTime(valueParams[0].ArchiveType);
                    DateTime start;
                    if (deviceStart > period.StartDate.Value)
                    {
                        start = deviceStart;
                    }
                    else
                    {
                        start = period.StartDate.Value;
                    }

                    // Passes the whole list, so the reader fetches every parameter's records for
                    // the same interval count.
                    projectReader.ReadArchive(valueParams, start,
                        period.GetIntervals(valueParams[0].ArchiveType,
                            _deviceContext.GetDeviceState().Interval, start));
                }
                else
                {
                    var error = $"Параметры отсутсвуют или недостаточный уровень доступа";
                    ChangeExportProgressStatus(error);
                    _existError = true;
                    if (ExportSettings.StopIfError &&
                        MessageBox.Show($"При импорте возникла ошибка:\n{error}.\nПродолжить импорт?",
                            "Ошибка импорта", MessageBoxButton.YesNo,
                            MessageBoxImage.Asterisk) == MessageBoxResult.No)
                        throw new ExportException(error);
                }
            }
            catch (TbkDeviceAccessException)
            {
                var error = $"Параметры отсутсвуют или недостаточный уровень доступа";
                ChangeExportProgressStatus(error);
                _existError = true;
                if (ExportSettings.StopIfError &&
                    MessageBox.Show($"При импорте возникла ошибка:\n{error}.\nПродолжить импорт?", "Ошибка импорта",
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Asterisk) == MessageBoxResult.No)
                    throw new ExportException(error);
            }
            catch (Exception ex)
            {
                // Builds a comma-separated address list, for example "16, 32, ", used both in the
                // debug log and in the user message.
                var valueParamsAdresses = "";
                foreach (var item in valueParams.Select(x => x.Address.ToString()))
                {
                    valueParamsAdresses += item + ", ";
                }
                NLogDebug.WriteLine($"QWERTY ReadArchiveParamGroup e.Message={ex.Message}, e.StackTrace={ex.StackTrace}, ParamGroup.Name={valueParamsAdresses}");
                var error = valueParams == null
                    ? $"Ошибка: '{ex.Message}' при чтении архивов"
                    : $"Ошибка: '{ex.Message}' при чтении архивов '{valueParamsAdresses}'";
                ChangeExportProgressStatus(error);
                _existError = true;
                // As in the single-group version, StopIfError ends the export here with no
                // question.
                if (ExportSettings.StopIfError)
                    throw new ExportException(error);
            }
            NLogDebug.WriteLine($"QWERTY ----------------------------------------------\n");
        }

        /// <summary>
        ///     Проверяет тип архива valueParam.ArchiveType
        ///     и переводит в PeriodViewModel
        /// </summary>
        private PeriodViewModel GetPeriodByParam(ValueParam valueParam)
        {
            // The device state is read fresh from the context on each call; it is not cached.
            var deviceState = _deviceContext.GetDeviceState();
            var _exportSettingsViewModel = ExportSettings;
            // With AllDeep set, the stored second settings object is used instead of the one the
            // user edited.
            if (ExportSettings.AllDeep) _exportSettingsViewModel = _allDeepExportSettings;

            // For a type with no device start date, or a type not handled below, this new empty
            // period is returned.
            var period = new PeriodViewModel();
            if (valueParam.ArchiveType == ArchiveType.Day)
            {
                if (deviceState.DayArchiveStartDate == null)
                    period.StartDate = null;
                else if (_exportSettingsViewModel.AllDeep)
                {
                    period.StartDate = deviceState.DayArchiveStartDate;
                    period.StartDateAndHour = deviceState.DayArchiveStartDate;
                }
                else
                {
                    // Not AllDeep: returns the settings' own period object, not a copy, so callers
                    // and settings share one instance.
                    period = _exportSettingsViewModel.DayPeriod;
                }
            }
            else if (valueParam.ArchiveType == ArchiveType.Hour)
            {
                if (deviceState.HourArchiveStartDate == null)
                    period.StartDate = null;
                else if (_exportSettingsViewModel.AllDeep)
                {
                    period.StartDate = deviceState.HourArchiveStartDate;
                    period.StartDateAndHour = deviceState.HourArchiveStartDate;
                }
                else
                {
                    period = _exportSettingsViewModel.HourPeriod;
                }
            }
            else if (valueParam.ArchiveType == ArchiveType.Month)
            {
                if (deviceState.MonthArchiveStartDate == null)
                    period.StartDate = null;
                else if (_exportSettingsViewModel.AllDeep)
                {
                    period.StartDate = deviceState.MonthArchiveStartDate;
                    period.StartDateAndHour = deviceState.MonthArchiveStartDate;
                }
                else
                {
                    period = _exportSettingsViewModel.MonthPeriod;
                }
            }
            else if (valueParam.ArchiveType == ArchiveType.Interval)
            {
                // The AllDeep branches build a new period from the device start. Day, hour and
                // month set StartDate and StartDateAndHour; the interval branch sets StartDate and
                // EndDate from the device's interval archive.
                if (deviceState.IntervalArchiveStartDate == null)
                    period.StartDate = null;
                else if (_exportSettingsViewModel.AllDeep)
                {
                    period.StartDate = deviceState.IntervalArchiveStartDate;
                    period.EndDate = deviceState.IntervalArchiveEndDate;
                }
                else
                {
                    period = _exportSettingsViewModel.IntervalPeriod;
                }
            }

            // Callers check StartDate and EndDate for null before reading.
            return period;
        }

        /// <summary>
        /// Gives the time that lies Dimensions archive units before now for the parameter's archive
        /// type.
        /// </summary>
        private static DateTime GetStartDateByDateTimeNow(ValueParam valueParam)
        {
            var startDate = DateTime.Now;
            // Example: Dimensions 48 gives 48 days back for Day, 48 hours for Hour and 48 months
            // for Month. Interval counts seconds, and UnknownInterval counts Dimensions / 2 hours.
            if (valueParam.ArchiveType == ArchiveType.Day)
                startDate = startDate.AddDays(-1 * valueParam.Dimensions);
            else if (valueParam.ArchiveType == ArchiveType.Hour)
                startDate = startDate.AddHours(-1 * valueParam.Dimensions);
            else if (valueParam.ArchiveType == ArchiveType.Month)
                startDate = startDate.AddMonths(-1 * valueParam.Dimensions);
            else if (valueParam.ArchiveType == ArchiveType.Interval)
                startDate = startDate.AddSeconds(-1 * valueParam.Dimensions);
            else if (valueParam.ArchiveType == ArchiveType.UnknownInterval)
                startDate = startDate.AddHours(-1 * valueParam.Dimensions / 2);

            return startDate;
        }

        /// <summary>
        /// Maps the archive type to its ExportSettings flag. The interval flag covers Interval
        /// only.
        /// </summary>
        private bool IsNeedReadArchive(ValueParam valueParam)
        {
            if (valueParam.ArchiveType == ArchiveType.Day)
                if (ExportSettings.ArchiveDay)
                    return true;

            if (valueParam.ArchiveType == ArchiveType.Hour)
                if (ExportSettings.ArchiveHour)
                    return true;

            if (valueParam.ArchiveType == ArchiveType.Interval)
                if (ExportSettings.ArchiveInterval)
                    return true;

            // UnknownInterval returns false whether or not ArchiveInterval is set, because the
            // flag-off case falls through to the final false.
            if (valueParam.ArchiveType == ArchiveType.UnknownInterval)
                if (ExportSettings.ArchiveInterval)
                    return false;

            if (valueParam.ArchiveType == ArchiveType.Month)
                if (ExportSettings.ArchiveMonth)
                    return true;
            // Types with no matching flag, or with their flag off, are not read.
            return false;
        }

        /// <summary>
        /// Decides whether a single parameter is read. Archive groups are always excluded. For the
        /// rest, the parameter's read access level is matched against the In/Out flags for that
        /// level.
        /// </summary>
        private bool IsNeedRead(ValueParam valueParam, ParamGroup paramGroup)
        {
            var result = false;
            // Archive group values are read by the archive methods, never as single parameters.
            if (paramGroup.IsArchive) return false;
            if (valueParam.Dimensions > 0 && paramGroup.IsArchive) return false;
            // Index arrays are read only when the IndexArray option is on.
            if (valueParam.IsIndexArray && !ExportSettings.IndexArray) return false;

            // FORBIDDEN is never read. Any access type not listed below also gives false.
            if (valueParam.ReadAccessType == ParamAccessType.FORBIDDEN)
            {
                result = false;
            }
            else if (valueParam.ReadAccessType == ParamAccessType.Factory)
            {
                // The input flag is checked first. A parameter marked both input and output is
                // read if either matching flag is set.
                if (valueParam.IsInputParam && ExportSettings.InFactory)
                    result = true;
                else if (valueParam.IsOutputParam && ExportSettings.OutFactory)
                    result = true;
            }
            else if (valueParam.ReadAccessType == ParamAccessType.Debug)
            {
                if (valueParam.IsInputParam && ExportSettings.InDebug)
                    result = true;
                else if (valueParam.IsOutputParam && ExportSettings.OutDebug)
                    result = true;
            }
            else if (valueParam.ReadAccessType == ParamAccessType.FACTORY_DEBUG_USER)
            {
                if (valueParam.IsInputParam && ExportSettings.InUser)
                    result = true;
                else if (valueParam.IsOutputParam && ExportSettings.OutUser)
                    result = true;
            }

            return result;
        }

        /// <summary>
        /// Reads a single parameter through OneParameterReadMethod with the shared token source, so
        /// StopExport can interrupt it.
        /// </summary>
        private void ReadParameter(ValueParam valueParam)
        {
            var readMethod = new
                Base.Tool.DeviceContext.TemplateMethods.OneParameterReadMethod(_tbkDevice, false, false);
            readMethod.Read(valueParam, null,
                _stopExportCancelationToken);
        }

        /// <summary>
        /// Reads one parameter straight from the device in one of three forms: index array, symbol
        /// array or single value. It stores both the read value and the current value.
        /// </summary>
        private void ReadParameter1(ValueParam valueParam)
        {
            if (valueParam.IsIndexArray)
            {
                // Element size for ReadArray: 1 for format 0, 4 for formats 4, 5 and 6, the low
                // three bits when 0x80 is set (0x82 gives 2), and 1 otherwise.
                var valueSize = 1;
                if (valueParam.DataFormat == 0)
                    valueSize = 1;
                else if (valueParam.DataFormat == 4 || valueParam.DataFormat == 5
                                                    || valueParam.DataFormat == 6)
                    valueSize = 4;
                else if ((valueParam.DataFormat & 0x80) == 0x80)
                    valueSize = valueParam.DataFormat & 0x7;

                // Reads ArrayDimensions elements starting at index 0.
                var readArray =
                        _tbkDevice.ReadArray(valueParam.Address, 0, valueParam.ArrayDimensions, valueSize);

                // The full array goes into both index-array properties, and its first element
                // becomes the scalar value.
                valueParam.ReadedIndexArrayValue = readArray;
                valueParam.IndexArrayValue = readArray;
                valueParam.Value = readArray[0];
                valueParam.ReadedValue = readArray[0];
            }
            else if (valueParam.IsSymbolArray)
            {
                // Symbol arrays are read as raw memory of ArrayDimensions length and stored whole
                // as the value.
                var array =
                    _tbkDevice.ReadMemoryValue(valueParam.Address, 0, valueParam.ArrayDimensions);
                valueParam.ReadedValue = array;
                valueParam.Value = array;
            }
            else
            {
                var singleElementValue =
                    _tbkDevice.ReadValue(valueParam.Address);

                valueParam.ReadedValue = singleElementValue;
                valueParam.Value = singleElementValue;
            }
        }

        #endregion Проверки на нужность чтения параметров и чтение параметра

        /// <summary>
        ///     Метод, обновляющий ProgressBar
        /// </summary>
        /// <param name="statusMessage"></param>
        private void ChangeExportProgressStatus(string statusMessage)
        {
            // Every status change also appends a "[yyyy-MM-dd HH:mm:ss] message" line to the log
            // and moves the progress bar one step.
            ExportStatus = statusMessage;
            Log = Log + DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss]") + " " + statusMessage +
                  Environment.NewLine;
            // Below 95% each call adds 100 / _numberOfReadCommands (200 commands give 0.5). From
            // 95% on it adds the remaining gap divided by the count, so the bar approaches 100
            // without passing it until the final assignment.
            if (ProgressPercentage < 95)
                ProgressPercentage += 100.0 / _numberOfReadCommands;
            else
                ProgressPercentage += (100.0 - ProgressPercentage) / _numberOfReadCommands;
        }

        /// <summary>
        /// Always true, so the cancel button is never disabled by this check.
        /// </summary>
        private bool CanExecuteCancelExportCommand()
        {
            return true;
        }

        /// <summary>
        ///     Вызывает окно о подтверждении прерывания импорта.
        /// </summary>
        private void ExecuteCancelExportCommand()
        {
            // Cancels only after the user confirms; No leaves the export running.
            if (ShowOnCancelExportDialog() == MessageBoxResult.Yes)
                StopExport();
        }

        /// <summary>
        /// Called from the cancel command and from the Closing handler once the user confirms.
        /// </summary>
        private void StopExport()
        {
            // Cleared before cancelling, so a Closing event raised right after does not ask again.
            IsExportStarted = false;
            // Cancels the source of the current export. Reads stop at their next token check, and
            // ExecuteExportCommand reports a user cancel unless the status handler marked a lost
            // connection.
            _stopExportCancelationToken.Cancel();
        }

        /// <summary>
        /// Modal Yes/No confirmation shared by the cancel command and the window's Closing handler.
        /// </summary>
        private MessageBoxResult ShowOnCancelExportDialog()
        {
            const string message = "Вы уверены что хотите отменить импорт?";
            const string caption = "Предупреджение";
            const MessageBoxButton buttons = MessageBoxButton.YesNo;
            const MessageBoxImage icon = MessageBoxImage.Exclamation;

            return MessageBox.Show(message, caption, buttons, icon);
        }

        /// <summary>
        ///     Вызывает событие PropertyChanged
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Raised on whichever thread changes the property, including the export command's
            // thread.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Private и Protected методы
    }
}
