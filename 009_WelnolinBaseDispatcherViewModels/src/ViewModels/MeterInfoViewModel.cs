/*
 * Backs a WPF meter-information screen: for the selected meter it reads stored values through the
 * repositories, turns them into report rows, and renders them as an HTML report, a grid view
 * model, graphs, a timeline page and a program map. It can also export Excel files or open a
 * periods dialog. ChangeMeter and ShowArchiveCommandAsync build the report on a worker task while
 * a progress window bound to this object is updated through UpdateProgressBar; the UI controls are
 * then filled on the dispatcher. Period, MeterValueType and CurrentMeter are shared state read by
 * most methods, so CurrentMeter must be set through ChangeMeter before report commands run. Reload
 * commands read no data themselves: they bundle data exchange tasks and raise
 * CreatingDataExchangeTasks for a subscriber to run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Welnolin.Base.Dispatcher.Configuration;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Base;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.Entities.Utils;
using Welnolin.Base.Dispatcher.IRepositories;
using Welnolin.Base.Dispatcher.Reports;
using Welnolin.Base.Dispatcher.Reports.Excel;
using Welnolin.Base.Dispatcher.Reports.HtmlParser;
using Welnolin.Base.Dispatcher.Reports.Model;
using Welnolin.Base.Dispatcher.Reports.WpfUI;
using Welnolin.Base.Dispatcher.ViewModels.DTO;
using Welnolin.Base.Dispatcher.ViewModels.Utils;
using Welnolin.Common;
using Welnolin.Common.Enums;
using Welnolin.M2M.Base.DataExchangeCore;
using Welnolin.M2M.Tbk.ArchiveProtocols.Tbk.Configuration;
using Welnolin.WpfCommon.DynamicGrid;
using Welnolin.WpfCommon.MVVM;
using Welnolin.WpfCommon.Tools;
using Welnolin.WpfCommon.Utils;
using Welnolin.Base.Dispatcher.Reports.Excel;
using Welnolin.Base.Dispatcher.Reports.Html;
using Welnolin.Programs.Tbk.BdTbkIO.Exceptions;
using System.IO;
using System.Text.Json;
using static Welnolin.Base.Dispatcher.Entities.Enums.MeterPeriodType;
using Expression = System.Linq.Expressions.Expression;

namespace Welnolin.Base.Dispatcher.ViewModels.ViewModels
{
    public class MeterInfoViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Number of trailing values CompleteValuesToDate averages to fill in missing days; 0 turns
        /// completion off, and a value larger than the list is cut down to the list length.
        /// </summary>
        public int AveragedDays
        {
            get
            {
                return _averagedDays;
            }

            set
            {
                _averagedDays = value;
                OnPropertyChanged("AveragedDays");
            }
        }

        /// <summary>
        /// Digits after the decimal point for report and graph numbers; InitReport passes it
        /// through ChangeDataFormat, so a change shows only on the next report build.
        /// </summary>
        public int AmountOfDigits
        {
            get
            {
                return _amountOfDigits;
            }

            set
            {
                _amountOfDigits = value;
                OnPropertyChanged("AmountOfDigits");
            }
        }
        /// <summary>
        /// Timestamp up to which CompleteNonExistentValuesWithAverage appends averaged daily
        /// values; it is used only while IsNeedToCompleteToDate is true.
        /// </summary>
        public DateTime CompleteToDateEnd
        {
            get
            {
                return _completeToDateEnd;
            }

            set
            {
                _completeToDateEnd = value;
                OnPropertyChanged("CompleteToDateEnd");
            }
        }

        /// <summary>
        /// Set by ChangeMeter from the meter's ModelType; false when ModelType is empty or contains
        /// '91' followed by two word characters.
        /// </summary>
        public bool IsSchemaNeeded
        {
            get
            {
                return _isSchemaNeeded;
            }

            set
            {
                _isSchemaNeeded = value;
                OnPropertyChanged("IsSchemaNeeded");
            }
        }

        /// <summary>
        /// When true, GetMeterValuesWithinSelectedPeriod pads the fetched values with averaged ones
        /// up to CompleteToDateEnd.
        /// </summary>
        public bool IsNeedToCompleteToDate
        {
            get
            {
                return _isNeedToCompleteToDate;
            }

            set
            {
                _isNeedToCompleteToDate = value;
                OnPropertyChanged("IsNeedToCompleteToDate");
            }
        }

        /// <summary>
        /// Chooses between CreateAllParametersReport, which also takes the device configuration
        /// list and MeterValueType, and the plain CreateReport whenever report view models are
        /// built.
        /// </summary>
        public bool IsAllParametersReport
        {
            get
            {
                return _isAllParametersReport;
            }

            set
            {
                _isAllParametersReport = value;
                OnPropertyChanged("IsAllParametersReport");
            }
        }
        /// <summary>
        /// Defaults: three values are averaged for completion and three decimal digits are shown; a
        /// digit count of 3 maps to the optional-digit format in ChangeDataFormat.
        /// </summary>
        private int _averagedDays = 3;
        private int _amountOfDigits = 3;
        /// <summary>
        /// Period type given to a value that falls into no stored meter period in
        /// GetMeterValuesWithPeriods, and passed as the fallback to the hourly accumulation.
        /// </summary>
        private static MeterPeriodType DEFAULT_METER_PERIOD_TYPE = MeterPeriodType.RATE;
        private bool _isSchemaNeeded;
        private bool _isNeedToCompleteToDate;
        /// <summary>
        /// Initialised to the construction time, so completion without a user change pads up to the
        /// moment the view model was created.
        /// </summary>
        private DateTime _completeToDateEnd = DateTime.Now;
        private bool _isNowSummerPeriod;
        private bool _isNowWinterPeriod;
        private bool _isPeriodChecked;
        private bool _isAllParametersReport = true;

        private readonly IMeterEventRepository _meterEventRepository;
        private readonly IMeterPeriodRepository _meterPeriodRepository;
        private readonly IMeterValueRepository _meterValueRepository;
        private readonly IMeterSettingsValueRepository _meterSettingsValueRepository;
        private ReportViewModel _reportViewModel;
        private GraphViewModel _graphViewModel;
        /// <summary>
        /// Row count of the last fetched value list; it is written before GetHtmlReport runs and
        /// read by UpdateProgressBar to size each progress step, so it must be set first.
        /// </summary>
        private int _amountOfValues;
        private ArchivePeriodType _selectedPeriodType;
        private bool _isBusy;
        private bool _isRestrictionNotNeeded;
        private double _progressPercentage;
        private string _status;
        /// <summary>
        /// Latest progress window; CreateProgressWindow overwrites it and CloseProgressWindow
        /// closes whatever it holds, so each create call must be paired with one close.
        /// </summary>
        private Window ProgressWindow;

        /// <summary>
        /// Order matters here: the configuration supplies the starting MeterValueType, Period must
        /// exist before ExecuteConfigurePeriodDatesCommand reads Period.StartDate, and the commands
        /// are created afterwards.
        /// </summary>
        public MeterInfoViewModel(
            MeterInfoViewConfiguration meterInfoViewConfiguration,
            IMeterValueRepository meterValueRepository,
            IMeterEventRepository meterEventRepository,
            IMeterPeriodRepository meterPeriodRepository,
            IMeterSettingsValueRepository settingsValueRepository
        )
        {
            ViewConfiguration = meterInfoViewConfiguration;
            MeterValueType = meterInfoViewConfiguration.DefaultMeterValueType;
            _meterValueRepository = meterValueRepository;
            _meterEventRepository = meterEventRepository;
            _meterPeriodRepository = meterPeriodRepository;
            _meterSettingsValueRepository = settingsValueRepository;
            // The field is written directly rather than through IsRestrictionNotNeeded, because
            // that setter executes ConfigurePeriodDatesCommand, which is still null at this point.
            // A missing or unparsable setting leaves the field false.
            bool.TryParse(new TbkDispatcherConfiguration().IsRestrictionNotNeeded, out _isRestrictionNotNeeded);
            // The default range is the last 30 days ending now; the date configuration below may
            // then clamp Period.EndDate for the current archive type.
            Period = new Welnolin.WpfCommon.MVVM.BasePeriodViewModel()
            {
                StartDate = DateTime.Now.AddDays(-30),
                EndDate = DateTime.Now,
            };
            EndDate = DateTime.Now;
            EndHour = 23;
            // Called directly rather than through ConfigurePeriodDatesCommand, since that command
            // is assigned a few lines later.
            ExecuteConfigurePeriodDatesCommand(null);

            // Each command pairs its action with a predicate; most predicates require
            // CurrentMeter, while CanDownloadAllData and CanConfigureDates always return true.
            ShowArchiveCommand = new RelayCommand(ShowArchiveCommandAsync, CanShowArchiveAll);
            ShowMeterPeriodWindowCommand = new RelayCommand(ExecuteShowMeterPeriodWindowCommand, CanShowMeterPeriodWindowCommand);
            DownloadReportCommand = new RelayCommand(DownloadReportCommandAsync, CanDownloadReport);
            DownloadProgramMapCommand = new RelayCommand(DownloadProgramMapCommandAsync, CanDownloadProgramMap);
            DownloadAllDataCommand = new RelayCommand(DownloadAllDataCommandAsync, CanDownloadAllData);
            EventsReloadCommand = new RelayCommand(EventsReloadCommandAsync, CanEventsReload);
            ProgramMapReloadCommand = new RelayCommand(ProgramMapReloadCommandAsync, CanProgramMapReload);
            CurrentReloadCommand = new RelayCommand(CurrentReloadCommandAsync, CanCurrentReload);
            ArchiveReloadCommand = new RelayCommand(ArchiveReloadCommandAsync, CanArchiveReload);
            ConfigurePeriodDatesCommand = new RelayCommand(ExecuteConfigurePeriodDatesCommand, CanConfigureDates);
            // Decides between the summer and winter period from the configured boundary dates;
            // int.Parse there throws if those settings are not numeric, which aborts construction.
            InitPeriodData();
        }

        private bool CanDownloadAllData(object arg) => true;

        private void DownloadAllDataCommandAsync(object obj)
        {
            // Writes the workbook under a timestamped file name relative to the working directory
            // and opens it with the shell's associated application.
            Process.Start(new ProcessStartInfo(CreateAllDataExcelReport()) { UseShellExecute = true });
        }

        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }

            set
            {
                _isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        private bool CanShowMeterPeriodWindowCommand(object arg)
        {
            // The periods dialog is offered only for hourly and daily archives, and only once a
            // meter is selected.
            return CurrentMeter != null && (MeterValueType == MeterValueType.HOUR || MeterValueType == MeterValueType.DAY);
        }

        private void ExecuteShowMeterPeriodWindowCommand(object obj)
        {
            if (CurrentMeter == null)
            {
                return;
            }

            // The dialog gets a report context built from the currently selected Period and
            // archive type, plus the device configuration list for the meter's model.
            string htmlTemplate = GetHtmlTemplate();
            ReportContext reportContext = new ReportContext(htmlTemplate, GetMeterValues(htmlTemplate), new Dictionary<string, object>());
            TBK100ConfigurationList tbkConfigurationList = Tbk100SupportedModules.GetConfigurationList(CurrentMeter.ModelType);
            MeterPeriodViewModel viewModel = new MeterPeriodViewModel(CurrentMeter, _meterPeriodRepository, reportContext, Period, tbkConfigurationList, MeterValueType);
            MeterPeriodView view = new MeterPeriodView()
            {
                DataContext = viewModel
            };

            // The handlers capture viewModel and view: saving rebuilds the report from fresh data,
            // and closing shuts the window and reloads the event list, whose filtering depends on
            // stored periods.
            viewModel.OnPeriodsSave += (object s, System.EventArgs args) => OnPeriodsSave(s, viewModel);
            viewModel.OnClose += (object s, System.EventArgs args) => OnPeriodClose(s, view);

            // The tallest column header, counted in '\n'-separated lines, sets the header row
            // height; headers 'A' and 'B\nC' give a height for 2 lines. Max throws if Columns is
            // empty.
            int maxNumberOfLinesInPeriodHeader = viewModel.ReportColumnsConfig.Columns.Max(c => c.Header.Split('\n').Length);
            view.UpdatePeriodHeaderHeight(maxNumberOfLinesInPeriodHeader);

            // ShowDialog blocks until the window closes, so OnPeriodClose and OnPeriodsSave run
            // while this method is still on the stack.
            view.ShowDialog();
        }

        public DateTime EndDate { get; set; }
        public DateTime StartDate { get; set; }
        public int EndHour { get; set; }

        /// <summary>
        /// Derives the furthest allowed end date for the current archive type from Period.StartDate
        /// and clamps Period.EndDate to it; Period.StartDate must have a value. With restrictions
        /// off, EndDate becomes DateTime.MaxValue and Period.EndDate is left as it is.
        /// </summary>
        private void ExecuteConfigurePeriodDatesCommand(object obj)
        {
            EndHour = 23; // Почасовики надо читать с 23-х часов.

            if (IsRestrictionNotNeeded)
            {
                EndDate = DateTime.MaxValue;
            }
            else
            {
                if (MeterValueType == MeterValueType.DAY)
                {
                    // Daily archives may span twelve months: a start of 1 March gives a limit of 1
                    // March of the next year.
                    this.EndDate = Period.StartDate.Value.AddMonths(12);
                }
                else if (MeterValueType == MeterValueType.MONTH)
                {
                    EndDate = DateTime.MaxValue;
                }
                else if (MeterValueType == MeterValueType.INTERVAL)
                {
                    // Interval archives allow two hours: a start of 10:00 gives EndDate 12:00 and
                    // EndHour 12, overriding the 23 set above.
                    EndDate = Period.StartDate.Value.AddHours(2);
                    EndHour = EndDate.Hour;
                }
                else if (MeterValueType == MeterValueType.HOUR)
                {
                    // Hourly archives allow 30 days: a start of 1 March gives a limit of 31 March.
                    EndDate = Period.StartDate.Value.AddDays(30);
                }

                // An end past the limit, or before the start, is replaced by the limit. For an
                // archive type not listed above, EndDate keeps its previous value and still serves
                // as the limit.
                if (Period.EndDate > EndDate || Period.EndDate < Period.StartDate)
                {
                    Period.EndDate = EndDate;
                }
            }

            // StartDate mirrors Period.StartDate. These three properties have plain setters, so
            // their changes are announced here explicitly.
            StartDate = Period.StartDate.Value;

            OnPropertyChanged("StartDate");
            OnPropertyChanged("EndDate");
            OnPropertyChanged("EndHour");
        }

        private bool CanConfigureDates(object arg)
        {
            return true;
        }



        public bool IsRestrictionNotNeeded
        {
            get
            {
                return _isRestrictionNotNeeded;
            }

            set
            {
                // Every set re-runs the date configuration with the new value and then stores it
                // back in the dispatcher configuration as a string, which the constructor reads
                // again through bool.TryParse. No PropertyChanged is raised for this property
                // itself.
                TbkDispatcherConfiguration configuration = new TbkDispatcherConfiguration();
                _isRestrictionNotNeeded = value;

                // Обновляем даты
                this.ConfigurePeriodDatesCommand.Execute(null);

                configuration.IsRestrictionNotNeeded = _isRestrictionNotNeeded.ToString();
            }
        }

        public double ProgressPercentage
        {
            // Readers see the value rounded to three decimals, while the final-step formula in
            // UpdateProgressBar uses the unrounded field.
            get => Math.Round(_progressPercentage, 3);
            set
            {
                _progressPercentage = value;
                OnPropertyChanged("ProgressPercentage");
            }
        }
        public string Status
        {
            get => _status;
            set
            {
                _status = value;
                OnPropertyChanged("Status");
            }
        }


        private void OnPeriodClose(object sender, MeterPeriodView view)
        {
            view.Close();
            // Events are reloaded after closing because their filtering depends on meter periods
            // that the dialog may have changed.
            InitEvents();
        }

        private void OnPeriodsSave(object sender, MeterPeriodViewModel viewModel)
        {
            // Values are read again from the repository so that the dialog's report reflects the
            // periods just saved; events are refiltered afterwards.
            string htmlTemplate = GetHtmlTemplate();
            ReportContext reportContext = new ReportContext(htmlTemplate, GetMeterValues(htmlTemplate), new Dictionary<string, object>());
            viewModel.CreateReport(reportContext);
            InitEvents();
        }

        public bool IsPeriodChecked
        {
            get
            {
                return _isPeriodChecked;
            }

            set
            {
                _isPeriodChecked = value;
                OnPropertyChanged("IsPeriodChecked");
            }
        }

        public bool IsNowWinterPeriod
        {
            get
            {
                return _isNowWinterPeriod;
            }

            set
            {
                _isNowWinterPeriod = value;
                OnPropertyChanged("IsNowWinterPeriod");
            }
        }

        public bool IsNowSummerPeriod
        {
            get
            {
                return _isNowSummerPeriod;
            }

            set
            {
                _isNowSummerPeriod = value;
                OnPropertyChanged("IsNowSummerPeriod");
            }
        }
        public List<MeterEvent> MeterEvents { get; set; }
        /// <summary>
        /// These controls and View are assigned from outside and must be set before a report is
        /// built, because InitReport navigates and assigns them directly.
        /// </summary>
        public WebBrowser ReportBrowser { get; set; }



        public BasePeriodViewModel Period { get; set; }
        public MeterValueType MeterValueType { get; set; }
        public Meter CurrentMeter { get; set; }
        public WebBrowser CurrentBrowser { get; set; }
        public Welnolin.Base.Dispatcher.Reports.WpfUI.ReportView ReportView { get; set; }
        public Welnolin.Base.Dispatcher.Reports.WpfUI.GraphView GraphView { get; set; }
        public WebBrowser ProgramMapBrowser { get; set; }


        #region commands

        public RelayCommand ShowArchiveCommand { get; }
        public RelayCommand ShowMeterPeriodWindowCommand { get; }
        public RelayCommand DownloadReportCommand { get; }
        public RelayCommand DownloadProgramMapCommand { get; }
        public RelayCommand DownloadAllDataCommand { get; }
        public RelayCommand EventsReloadCommand { get; }
        public RelayCommand ProgramMapReloadCommand { get; }
        public RelayCommand CurrentReloadCommand { get; }
        public RelayCommand ArchiveReloadCommand { get; }
        public RelayCommand ConfigurePeriodDatesCommand { get; }

        #endregion

        public MeterInfoViewConfiguration ViewConfiguration { get; set; }

        public ArchivePeriodType SelectedPeriodType
        {
            get
            {
                return _selectedPeriodType;
            }
            set
            {
                _selectedPeriodType = value;
                // Only the ranges handled by UpdatePeriod change Period; any other value is stored
                // without touching it, and no PropertyChanged is raised.
                UpdatePeriod(value);
            }
        }

        public System.Windows.Controls.UserControl View { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler CreatingDataExchangeTasks;

        /// <summary>
        /// Sets the season flags from the configured summer and winter start dates in the current
        /// year: summer when now lies in [summer start, winter start), winter otherwise. With
        /// summer on 1 April and winter on 15 October, 1 July gives summer and 1 November gives
        /// winter. If the summer start falls after the winter start, the range is empty and winter
        /// is always chosen.
        /// </summary>
        public void InitPeriodData()
        {
            IsPeriodChecked = true;
            DateTime now = DateTime.Now;

            TbkDispatcherConfiguration config = new TbkDispatcherConfiguration();
            // int.Parse throws on non-numeric settings, and a month outside 1 to 12 makes the
            // DateTime constructor throw.
            int configWinterMonth = int.Parse(config.WinterMonth);
            int configSummerMonth = int.Parse(config.SummerMonth);

            int configWinterDay = int.Parse(config.WinterDay);
            int configSummerDay = int.Parse(config.SummerDay);

            DateTime winterStartDate = new DateTime(DateTime.Now.Year, configWinterMonth, 1);
            DateTime summerStartDate = new DateTime(DateTime.Now.Year, configSummerMonth, 1);
            winterStartDate = SetDay(configWinterDay, winterStartDate);
            summerStartDate = SetDay(configSummerDay, summerStartDate);
            if (now >= summerStartDate && now < winterStartDate)
            {
                IsNowWinterPeriod = false;
                IsNowSummerPeriod = true;
            }
            else
            {
                IsNowWinterPeriod = true;
                IsNowSummerPeriod = false;
            }
        }

        /// <summary>
        /// Moves a first-of-month date to the given day. Day 15 in April gives 15 April; day 31
        /// exceeds April's 30 days and gives the last tick of 30 April; day 0 steps back to 31
        /// March through AddDays(-1).
        /// </summary>
        private static DateTime SetDay(int summerDay, DateTime summerStartDate)
        {
            if (summerDay > DateTime.DaysInMonth(summerStartDate.Year, summerStartDate.Month))
            {
                return summerStartDate.AddMonths(1).AddTicks(-1);
            }

            return summerStartDate.AddDays(summerDay - 1);
        }

        private bool CanArchiveReload(object arg)
        {
            if (CurrentMeter == null)
            {
                return false;
            }
            return true;
        }

        private void CurrentReloadCommandAsync(object obj)
        {
            // Puts the current-values task in SelectedDataExchangeTasks and the day, interval,
            // hour, month and event tasks in AllDataExchangeTasks; no settings task is added here.
            // Nothing runs until a subscriber of CreatingDataExchangeTasks handles the arguments.
            CreatingDataExchangeTasksEventArgs eventArgs = new CreatingDataExchangeTasksEventArgs();

            // Выбранная задача создается отдельно для того чтобы в будущем можно было
            // при изменении типа выводимой информации перегружать удаленную. 
            // На данный момент список одинаковых задач
            // Создаем на опрос только выделенный элемента. В дальнейшем можно перегружать все 

            eventArgs.SelectedDataExchangeTasks.Add(DataExchangeTaskCreator.CreateCurrentTask(CurrentMeter));
            eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateDayTask(CurrentMeter));
            eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateIntervalTask(CurrentMeter));
            eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateHourTask(CurrentMeter));
            eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateMonthTask(CurrentMeter));
            eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateEventTask(CurrentMeter));
            eventArgs.CurrentMeter = CurrentMeter;

            OnCreatingDataExchangeTasks(eventArgs);
        }

        private bool CanCurrentReload(object arg)
        {
            if (CurrentMeter == null)
            {
                return false;
            }
            return true;
        }

        private void ArchiveReloadCommandAsync(object obj)
        {
            // Each of the five archive kinds goes into SelectedDataExchangeTasks when it matches
            // MeterValueType and into AllDataExchangeTasks otherwise, so at most one task is
            // selected. If MeterValueType is none of the five, Selected stays empty and all seven
            // tasks go to AllDataExchangeTasks.
            CreatingDataExchangeTasksEventArgs eventArgs = new CreatingDataExchangeTasksEventArgs();

            // Выбранная задача создается отдельно для того чтобы в будущем можно было
            // при изменении типа выводимой информации перегружать удаленную. 
            // На данный момент список одинаковых задач
            // Создаем на опрос только выделенный элемента. В дальнейшем можно перегружать все 
            // Загружаются недочитанные данные по необходимости в зависимости от типа архива

            // DAY
            if (MeterValueType == MeterValueType.DAY)
            {
                eventArgs.SelectedDataExchangeTasks.Add(DataExchangeTaskCreator.CreateDayTask(CurrentMeter));
            }
            else
            {
                eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateDayTask(CurrentMeter));
            }

            // INTERVAL
            if (MeterValueType == MeterValueType.INTERVAL)
            {
                eventArgs.SelectedDataExchangeTasks.Add(DataExchangeTaskCreator.CreateIntervalTask(CurrentMeter));
            }
            else
            {
                eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateIntervalTask(CurrentMeter));
            }

            // HOUR
            if (MeterValueType == MeterValueType.HOUR)
            {
                eventArgs.SelectedDataExchangeTasks.Add(DataExchangeTaskCreator.CreateHourTask(CurrentMeter));
            }
            else
            {
                eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateHourTask(CurrentMeter));
            }

            // MONTH
            if (MeterValueType == MeterValueType.MONTH)
            {
                eventArgs.SelectedDataExchangeTasks.Add(DataExchangeTaskCreator.CreateMonthTask(CurrentMeter));
            }
            else
            {
                eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateMonthTask(CurrentMeter));
            }

            // CURRENT
            if (MeterValueType == MeterValueType.CURRENT)
            {
                eventArgs.SelectedDataExchangeTasks.Add(DataExchangeTaskCreator.CreateCurrentTask(CurrentMeter));
            }
            else
            {
                eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateCurrentTask(CurrentMeter));
            }

            eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateEventTask(CurrentMeter));
            eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateSettingsTask(CurrentMeter));
            eventArgs.CurrentMeter = CurrentMeter;

            OnCreatingDataExchangeTasks(eventArgs);
        }

        private bool CanEventsReload(object arg)
        {
            if (CurrentMeter == null)
            {
                return false;
            }
            return true;
        }

        private bool CanProgramMapReload(object arg)
        {
            if (CurrentMeter == null)
            {
                return false;
            }
            return true;
        }

        private void EventsReloadCommandAsync(object obj)
        {
            // Same shape as the other reloads, with the event task selected and the day, interval,
            // hour, month, current and settings tasks in AllDataExchangeTasks.
            CreatingDataExchangeTasksEventArgs eventArgs = new CreatingDataExchangeTasksEventArgs();

            // Выбранная задача создается отдельно для того чтобы в будущем можно было
            // при изменении типа выводимой информации перегружать удаленную. 
            // На данный момент список одинаковых задач
            // Создаем на опрос только выделенный элемента. В дальнейшем можно перегружать все 

            eventArgs.SelectedDataExchangeTasks.Add(DataExchangeTaskCreator.CreateEventTask(CurrentMeter));
            eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateDayTask(CurrentMeter));
            eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateIntervalTask(CurrentMeter));
            eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateHourTask(CurrentMeter));
            eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateMonthTask(CurrentMeter));
            eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateCurrentTask(CurrentMeter));
            eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateSettingsTask(CurrentMeter));
            eventArgs.CurrentMeter = CurrentMeter;

            OnCreatingDataExchangeTasks(eventArgs);
        }

        private void ProgramMapReloadCommandAsync(object obj)
        {
            // Selects the settings task and lists the event, day, interval, hour, month and
            // current tasks in AllDataExchangeTasks.
            CreatingDataExchangeTasksEventArgs eventArgs = new CreatingDataExchangeTasksEventArgs();

            // Выбранная задача создается отдельно для того чтобы в будущем можно было
            // при изменении типа выводимой информации перегружать удаленную. 
            // На данный момент список одинаковых задач
            // Создаем на опрос только выделенный элемента. В дальнейшем можно перегружать все 

            eventArgs.SelectedDataExchangeTasks.Add(DataExchangeTaskCreator.CreateSettingsTask(CurrentMeter));
            eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateEventTask(CurrentMeter));
            eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateDayTask(CurrentMeter));
            eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateIntervalTask(CurrentMeter));
            eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateHourTask(CurrentMeter));
            eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateMonthTask(CurrentMeter));
            eventArgs.AllDataExchangeTasks.Add(DataExchangeTaskCreator.CreateCurrentTask(CurrentMeter));
            eventArgs.CurrentMeter = CurrentMeter;

            OnCreatingDataExchangeTasks(eventArgs);
        }

        /// <summary>
        /// Each known ArchivePeriodType calls the matching Period preset; the checks are separate
        /// ifs, but any given value can match only one of them.
        /// </summary>
        private void UpdatePeriod(ArchivePeriodType selectedPeriodType)
        {
            if (selectedPeriodType == ArchivePeriodType.TODAY)
            {
                Period.SetToToday();
            }

            if (selectedPeriodType == ArchivePeriodType.TWO_DAYS)
            {
                Period.SetToTwoLastDays();
            }

            if (selectedPeriodType == ArchivePeriodType.TWO_WEEKS)
            {
                Period.SetToTwoLastWeeks();
            }

            if (selectedPeriodType == ArchivePeriodType.LAST_30_DAYS)
            {
                Period.SetToLast30Days();
            }
            if (selectedPeriodType == ArchivePeriodType.FROM_MONTH_BEGINNING)
            {
                Period.SetToMonthBegining();
            }

            if (selectedPeriodType == ArchivePeriodType.LAST_MONTH)
            {
                Period.SetToLastMonth();
            }
        }

        private bool CanDownloadReport(object arg)
        {
            return CurrentMeter != null;
        }

        private bool CanDownloadProgramMap(object arg)
        {
            return CurrentMeter != null;
        }

        private bool CanShowArchiveAll(object arg)
        {
            return CurrentMeter != null;
        }

        /// <summary>
        /// Because this is async void, the template, rows and HTML are built on a worker task, and
        /// exceptions from that task surface at the await and are caught here. The progress window
        /// is created first so that UpdateProgressBar has a target; on failure it is closed before
        /// returning.
        /// </summary>
        private async void ShowArchiveCommandAsync(object obj)
        {
            CreateProgressWindow();
            Status = "Идёт подготовка к чтению" + '\n' + "Пожалуйста, не закрывайте это окно";
            
            string htmlTemplate = "";
            List<ReportContextRow> meterValues = new List<ReportContextRow>();
            string report = "";
            try
            {
                // The lambda writes the captured locals, which are read only after the await has
                // completed.
                await Task.Run(() =>
                {
                    htmlTemplate = GetHtmlTemplate();
                    meterValues = GetMeterValues(htmlTemplate);
                    _amountOfValues = meterValues.Count;
                    report = GetHtmlReport(meterValues);
                });
            }
            catch (Exception ex)
            {
                Trace.WriteLine(DateTime.Now.ToString());
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.StackTrace);
                DialogShower.ShowError("Не удалось построить отчет");
                CloseProgressWindow();
                return;
            }
            // UI controls are filled on the dispatcher under a wait cursor; InitReport still
            // builds the view models there, so the UI thread is busy while it runs.
            Application.Current.Dispatcher.Invoke(() =>
            {
                using (new OverrideCursor(Cursors.Wait))
                {
                    InitReport(htmlTemplate, meterValues, report);
                }
            });
            CloseProgressWindow();
        }

        private void DownloadReportCommandAsync(object obj)
        {
            Process.Start(new ProcessStartInfo(CreateExcelReport()) { UseShellExecute = true });
        }

        private void DownloadProgramMapCommandAsync(object obj)
        {
            Process.Start(new ProcessStartInfo(CreateExcelProgramMap()) { UseShellExecute = true });
        }

        /// <summary>
        /// Switches the screen to another meter. A null DTO does nothing, and a DTO with a null
        /// Meter clears CurrentMeter without rebuilding. Otherwise the report is built as in
        /// ShowArchiveCommandAsync and the events are reloaded as well, with every window call
        /// going through the dispatcher.
        /// </summary>
        public async void ChangeMeter(TreeMeterDto meterDto)
        {
            if (meterDto != null)
            {
                CurrentMeter = meterDto.Meter;

                if (CurrentMeter != null)
                {
                    if (!string.IsNullOrEmpty(CurrentMeter.ModelType))
                    {
                        // Regex test: a ModelType containing '91' followed by two letters, digits
                        // or underscores hides the schema, and any other non-empty ModelType shows
                        // it.
                        IsSchemaNeeded = !new Regex("91\\w\\w").IsMatch(CurrentMeter.ModelType);
                    }
                    else
                    {
                        IsSchemaNeeded = false;
                    }
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        CreateProgressWindow();
                    });
                    Status = "Идёт подготовка к чтению" + '\n' + "Пожалуйста, не закрывайте это окно";

                    string htmlTemplate = "";
                    List<ReportContextRow> meterValues = new List<ReportContextRow>();
                    string report = "";
                    try
                    {
                        // Runs on a worker thread; UpdateProgressBar, subscribed in GetHtmlReport,
                        // sets ProgressPercentage and Status from this thread.
                        await Task.Run(() =>
                        {
                            htmlTemplate = GetHtmlTemplate();
                            meterValues = GetMeterValues(htmlTemplate);
                            _amountOfValues = meterValues.Count;
                            report = GetHtmlReport(meterValues);
                        });
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(DateTime.Now.ToString());
                        Trace.WriteLine(ex.Message);
                        Trace.WriteLine(ex.StackTrace);
                        DialogShower.ShowError("Не удалось построить отчет");
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            CloseProgressWindow();
                        });
                        return;
                    }
                    // Report controls and the event list are refreshed in one dispatcher call;
                    // InitEvents also queries the repositories, so that work happens on the UI
                    // thread here.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        using (new OverrideCursor(Cursors.Wait))
                        {
                            InitReport(htmlTemplate, meterValues, report);
                            InitEvents();
                        }
                    });
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        CloseProgressWindow();
                    });
                }
            }
        }

        public void UpdateEventsData()
        {
            InitEvents();
        }

        private void InitEvents()
        {
            if (CurrentMeter != null)
            {
                // Events are fetched for the meter regardless of dates and then narrowed by the
                // selected Period. If filtering throws, MeterEvents keeps its previous list, but
                // PropertyChanged is still raised.
                List<MeterEvent> items = _meterEventRepository.FindAllSorted(CurrentMeter.Id);
                try
                {
                    MeterEvents = FilterEventsByPeriod(items);
                }
                catch (Exception ex)
                {
                    NLogDebug.WriteLine(ex.Message);
                    NLogDebug.WriteLine(ex.StackTrace);
                    Trace.WriteLine(DateTime.Now.ToString());
                    Trace.WriteLine(ex.Message);
                    Trace.WriteLine(ex.StackTrace);
                    DialogShower.ShowError("Неудалось отфильтровать нештатные ситуации по периодам");
                }
            }
            else
            {
                MeterEvents = new List<MeterEvent>();
            }
            OnPropertyChanged("MeterEvents");
        }

        private List<MeterEvent> FilterEventsByPeriod(List<MeterEvent> allMeterEvents)
        {
            List<MeterEvent> filteredMeterEvents = new List<MeterEvent>();

            // Without both Period bounds, no events are shown at all.
            if (!Period.StartDate.HasValue || !Period.EndDate.HasValue) return filteredMeterEvents;

            List<MeterPeriod> periods = _meterPeriodRepository.FindAllByMeterAndPeriodsWithStartingPeriod(CurrentMeter, Period.StartDate.Value, Period.EndDate.Value);
            filteredMeterEvents = MeterPeriodsHelper.FilterMeterEventsByPeriod(allMeterEvents, periods);

            return filteredMeterEvents;
        }

        /// <summary>
        /// Synchronous variant that fetches the values and builds everything in one call, resetting
        /// ProgressPercentage to 0 at the start and to 100 in finally through the application
        /// dispatcher. Unlike the three-argument overload, it sets no data format and loads no
        /// program map.
        /// </summary>
        private void InitReport()
        {
            try
            {
                IsBusy = true;
                Application.Current.Dispatcher.Invoke(() => { ProgressPercentage = 0; });
                string initReportHtmlTemplate = GetHtmlTemplate();
                List<ReportContextRow> initReportMeterValues = GetMeterValues(initReportHtmlTemplate);
                _amountOfValues = initReportMeterValues.Count;
                string report = GetHtmlReport(initReportMeterValues);
                ReportContext reportContext = new ReportContext(initReportHtmlTemplate, initReportMeterValues, new Dictionary<string, object>());

                _reportViewModel = new ReportViewModel();
                _graphViewModel = new GraphViewModel();

                var tbkCfgList = Tbk100SupportedModules.GetConfigurationList(CurrentMeter.ModelType);
                if (IsAllParametersReport)
                {
                    _reportViewModel.CreateAllParametersReport(reportContext, tbkCfgList, MeterValueType);
                }
                else
                    _reportViewModel.CreateReport(reportContext);
                var graphValues = _graphViewModel.CreateGraphValues(reportContext.Values, tbkCfgList, MeterValueType);

                // Control access goes through View.Dispatcher, and each view model is filled
                // before it is assigned.
                View.Dispatcher.Invoke(() =>
                {
                    ReportView.DataContext = _reportViewModel;
                });

                _graphViewModel.CreateGraphs(graphValues);

                View.Dispatcher.Invoke(() =>
                {
                    GraphView.DataContext = _graphViewModel;
                });

                View.Dispatcher.Invoke(() =>
                {
                    ReportBrowser.NavigateToString("<html><head><meta charset = 'utf-8'></head>" + report + " </html>");
                    CurrentBrowser.NavigateToString(GetTimeline(_reportViewModel));
                });

                return;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(DateTime.Now.ToString());
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.StackTrace);
                DialogShower.ShowError("Не удалось построить отчет");
            }
            finally
            {
                IsBusy = false;
                Application.Current.Dispatcher.Invoke(() => { ProgressPercentage = 100; });
            }
        }

        /// <summary>
        /// Builds fresh report and graph view models from the rows and HTML prepared by the caller
        /// and pushes them into the views and browsers. IsBusy is true while this runs, and finally
        /// resets it on every path, including the early return.
        /// </summary>
        private void InitReport(string htmlTemplate, List<ReportContextRow> meterValues, string report)
        {
            try
            {
                // The views keep whatever they showed for the previous meter.
                if (CurrentMeter.ModelType == null)
                {
                    // Если прибор новый (добавлен только что), то ничего не делаем. Информации о нем нет. Нужно опросить
                    DialogShower.ShowInfoOk("Добавлено новое устройство.\nОпросите его, чтобы получить информацию об устройстве.");
                    return;
                }
                IsBusy = true;
                ReportContext reportContext = new ReportContext(htmlTemplate, meterValues, new Dictionary<string, object>());

                _graphViewModel = new GraphViewModel();
                _reportViewModel = new ReportViewModel();
                // The same format string goes to both view models, so the table and the graph
                // round alike; AmountOfDigits 2 gives '{0:0.00}'.
                string dataFormat = ChangeDataFormat(AmountOfDigits);
                _reportViewModel.ChangeDataFormat(dataFormat);
                _graphViewModel.ChangeDataFormat(dataFormat);
                TBK100ConfigurationList tbkConfigurationList = Tbk100SupportedModules.GetConfigurationList(CurrentMeter.ModelType);
                if (IsAllParametersReport)
                {
                    _reportViewModel.CreateAllParametersReport(reportContext, tbkConfigurationList, MeterValueType);
                }
                else
                {
                    _reportViewModel.CreateReport(reportContext);
                }
                GraphValues graphValues = _graphViewModel.CreateGraphValues(reportContext.Values, tbkConfigurationList, MeterValueType);
                // The program map is built here, outside the dispatcher callback that navigates
                // ProgramMapBrowser to it; the result is an empty string when ProgramMap.template
                // is absent.
                string programMapTemplate = GetProgramMap(tbkConfigurationList);
                View.Dispatcher.Invoke(() =>
                {
                    ReportView.DataContext = _reportViewModel;
                });

                _graphViewModel.CreateGraphs(graphValues);

                View.Dispatcher.Invoke(() =>
                {
                    GraphView.DataContext = _graphViewModel;
                });


                View.Dispatcher.Invoke(() =>
                {
                    ReportBrowser.NavigateToString("<html><head><meta charset = 'utf-8'></head>" + report + " </html>");
                    CurrentBrowser.NavigateToString(GetTimeline(_reportViewModel));
                    ProgramMapBrowser.NavigateToString(programMapTemplate);
                });

                return;
            }
            catch (BdTbkIOException ex)
            {
                // BdTbkIOException messages are shown to the user as they are; file and other
                // errors get fixed texts. All three cases are logged to NLogDebug and Trace.
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
                Trace.WriteLine(DateTime.Now.ToString());
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.StackTrace);
                DialogShower.ShowError(ex.Message);
                
            }
            catch (FileNotFoundException ex)
            {
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
                Trace.WriteLine(DateTime.Now.ToString());
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.StackTrace);
                DialogShower.ShowError("При построении отчёта не удалось найти файл конфигурации.");
            }
            catch (Exception ex)
            {
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
                Trace.WriteLine(DateTime.Now.ToString());
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.StackTrace);
                DialogShower.ShowError("Не удалось построить отчет");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Builds a composite format string for the given digit count. 3 maps to '{0:0.###}', which
        /// drops trailing zeros; 2 gives '{0:0.00}' with fixed zeros; 0 or any negative count gives
        /// '{0:0}', an integer display.
        /// </summary>
        public string ChangeDataFormat(int format)
        {
            if (format == 3)
            {
                return "{0:0.###}";
            }
            string resultFormat = "{0:0";
            if (format > 0)
            {
                resultFormat += ".";

                // new char[format] holds format null characters, and each is replaced by '0',
                // giving a run of format zeros.
                string formatPart = new string(new char[format]).Replace("\0", "0");
                resultFormat += formatPart;
            }
            resultFormat += "}";
            return resultFormat;
        }

        private void CreateProgressWindow()
        {
            // DataContext is this object so the window can bind to ProgressPercentage and Status;
            // the percentage restarts at 0 for each new window.
            ProgressWindow = new ProgressBarView();
            ProgressWindow.DataContext = this;
            ProgressPercentage = 0;
            ProgressWindow.Show();
        }

        private void CloseProgressWindow()
        {
            ProgressWindow.Close();
        }

        /// <summary>
        /// Exports every parameter: the rows come from CreateAllParametersReport, and a header row
        /// built from the column headers is inserted at index 0. The file name carries the current
        /// time to the second, so two exports within the same second get the same name.
        /// </summary>
        private string CreateAllDataExcelReport()
        {
            string htmlTemplate = GetHtmlTemplate();
            ReportContext reportContext = new ReportContext(htmlTemplate, GetMeterValues(htmlTemplate), new Dictionary<string, object>());
            Dictionary<string, object> values = GetValueFromProperties(CurrentMeter);
            ExcelReportContext excelReportContext = new ExcelReportContext(GetExcelBlank("blank.xls"), htmlTemplate, reportContext.Values, values);

            var reportVM = new ReportViewModel();
            TBK100ConfigurationList tBK100ConfigurationList = Tbk100SupportedModules.GetConfigurationList(CurrentMeter.ModelType);
            reportVM.CreateAllParametersReport(reportContext, tBK100ConfigurationList, this.MeterValueType);
            var excelReportService = new ExcelReportService();
            excelReportService.ReportRows = reportVM.ReportRows;
            ReportRow firstRow = FillFirstReportRow(excelReportService.ReportRows, reportVM.ReportColumnsConfig);
            excelReportService.ReportRows.Insert(0, firstRow);
            excelReportContext.FileName = "Отчёт_ВСЕ_ДАННЫЕ" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".xls";
            excelReportService.CreateAllDataSimpleReport(excelReportContext);
            return excelReportContext.FileName;
        }

        /// <summary>
        /// Builds a header row whose keys match the first data row's keys. Each value is the header
        /// of the first column for the current MeterValueType whose DataField contains the key, or
        /// the key itself if there is none. The match is by substring, so key 'T1' also matches a
        /// DataField containing 'T10'. Returns null when there are no rows.
        /// </summary>
        private ReportRow FillFirstReportRow(List<ReportRow> rows, ColumnConfig reportColumnsConfig)
        {
            if (rows.Count == 0)
            {
                return null;
            }
            ReportRow firstRow = new ReportRow();
            Dictionary<string, string> rowValues = rows[0].TemplateToValueMap;
            foreach (var rowKey in rowValues.Keys)
            {
                var column = reportColumnsConfig.Columns.Where(c => c.ValueType == MeterValueType).FirstOrDefault(c => c.DataField.Contains(rowKey));
                firstRow.TemplateToValueMap.Add(rowKey, column?.Header ?? rowKey);
            }
            return firstRow;
        }

        /// <summary>
        /// Wraps the period's rows between two 'all' group rows, the first marked true and the last
        /// false, each also given the first data row or null when there are none, and fills the
        /// Excel blank with them.
        /// </summary>
        private string CreateExcelReport()
        {
            string htmlTemplate = GetHtmlTemplate();
            List<ReportContextRow> meterValues = new List<ReportContextRow>();
            List<ReportContextRow> valuesFromDb = GetMeterValues(htmlTemplate);
            ReportContextGroupRow periodStart = new ReportContextGroupRow(valuesFromDb, true, "all", valuesFromDb.Count > 0 ? valuesFromDb[0] : null);
            ReportContextGroupRow periodEnd = new ReportContextGroupRow(valuesFromDb, false, "all", valuesFromDb.Count > 0 ? valuesFromDb[0] : null);
            meterValues.Add(periodStart);
            meterValues.AddRange(valuesFromDb);
            meterValues.Add(periodEnd);
            Dictionary<string, object> values = GetValueFromProperties(CurrentMeter);

            ExcelReportContext excelReportContext = new ExcelReportContext(
                GetExcelBlank("blank.xls"), htmlTemplate, meterValues, values);

            var excelReportService = new ExcelReportService();
            excelReportContext.FileName = "Отчёт" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".xls";
            excelReportService.CreateReport(excelReportContext);
            return excelReportContext.FileName;
        }

        /// <summary>
        /// Renders the program-map HTML and passes it to CreateProgramMap together with an empty
        /// row list, the meter properties and mapBlank.xls. The file name is built from ModelType
        /// and Number, so a repeat export for the same meter reuses the name.
        /// </summary>
        private string CreateExcelProgramMap()
        {
            string programMapHtmlTemplate = GetProgramMap(Tbk100SupportedModules.GetConfigurationList(CurrentMeter.ModelType));
            List<ReportContextRow> meterValues = new List<ReportContextRow>();

            Dictionary<string, object> values = GetValueFromProperties(CurrentMeter);

            ExcelReportContext excelReportContext = new ExcelReportContext(
                GetExcelBlank("mapBlank.xls"), programMapHtmlTemplate, meterValues, values);

            var excelReportService = new ExcelReportService();
            excelReportContext.FileName = "Карта программирования_" + CurrentMeter.ModelType + "_" + CurrentMeter.Number + ".xls";
            excelReportService.CreateProgramMap(excelReportContext);
            return excelReportContext.FileName;
        }

        /// <summary>
        /// Keys are the lowercased property codes plus fixed keys for the meter number, model,
        /// period bounds and current time. Dictionary.Add throws if two codes lowercase to the same
        /// key, or if a code lowercases to one of the fixed keys such as 'meternumber'. A null
        /// meter gives an empty dictionary.
        /// </summary>
        private Dictionary<string, object> GetValueFromProperties(Meter meter)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            if (meter == null)
            {
                return values;
            }
            foreach (var prop in meter.PropertiesList)
            {
                values.Add(prop.Code.ToLower(), prop.Value);
            }
            values.Add("MeterNumber".ToLower(), meter.Number);
            values.Add("MeterModel".ToLower(), meter.Model);
            values.Add("PeriodStart".ToLower(), Period.StartDate);
            values.Add("PeriodEnd".ToLower(), Period.EndDate);
            values.Add("CurrentDate".ToLower(), DateTime.Now);
            return values;
        }

        /// <summary>
        /// Fills the current-values template with the last stored CURRENT value, after blanking the
        /// head and body part placeholders that GetTimeline fills instead.
        /// </summary>
        private string GetCurrent()
        {
            string htmlTemplate = GetCurrentTemplateByModule(CurrentMeter.ModelType);
            htmlTemplate = htmlTemplate.Replace("#{headPart}", "");
            htmlTemplate = htmlTemplate.Replace("#{bodyPart}", "");
            HtmlCurrentService htmlReportService = new HtmlCurrentService();
            MeterValue meterValue = _meterValueRepository.FindLastByMeterValueType(CurrentMeter, MeterValueType.CURRENT);
            htmlTemplate = htmlReportService.CreateHtmlCurrent(htmlTemplate, meterValue);
            return htmlTemplate;
        }

        /// <summary>
        /// Returns '' when ProgramMap.template is missing; otherwise #{tbody} is replaced with the
        /// rows from CreateBodyPart before the settings placeholders are filled.
        /// </summary>
        private string GetProgramMap(TBK100ConfigurationList configurationList)
        {
            string htmlProgramMap;
            string templateFile = Path.Combine(".", "ReportsTemplates", "ProgramMap.template");
            if (File.Exists(templateFile))
            {
                htmlProgramMap = File.ReadAllText(templateFile, Encoding.UTF8);
            }
            else
            {
                return "";
            }
            // The program map is filled from a single row: the settings value stored for this
            // meter.
            MeterSettingsValue value = _meterSettingsValueRepository.FindByMeterId(CurrentMeter.Id);
            string bodyPart = CreateBodyPart(configurationList);
            htmlProgramMap = htmlProgramMap.Replace("#{tbody}", bodyPart);
            List<ReportContextRow> settingsValues = new List<ReportContextRow>();
            settingsValues.Add(new ReportContextRow(value));

            HtmlReportContext reportContext = new HtmlReportContext(htmlProgramMap, settingsValues, new Dictionary<string, object>());
            HtmlReportService service = new HtmlReportService();
            htmlProgramMap = service.createProgramMap(reportContext).ToString();

            return htmlProgramMap;
        }

        /** Создает <tbody> для карты программирования прибора
         * 
         **/
        private string CreateBodyPart(TBK100ConfigurationList configurationList)
        {
            // Only settings-type entries of the device configuration appear in the map.
            var configList = configurationList.WherePeriodeType(MeterValueType.SETTINGS);
            var bodyBuilder = new StringBuilder();
            /* Сохраняем порядок расположения настроек как в файле device
             * Если есть маска, то рисуем по половинке.
             * Добавляем открывающую строку в список на создание таблицы.
             * Список добавляем в словарь с ключем заголовка
             * В результате все группируется по заголовку с порядком появления.
             * (В файле device должны быть параметры ВМЕСТЕ по порядку)
             */
            var settingsBlocks = new Dictionary<string, List<string>>();
            foreach (var setting in configList)
            {
                if (!settingsBlocks.ContainsKey(setting.Description))
                    settingsBlocks.Add(setting.Description, new List<string>());

                // A masked setting produces a title row of class 'mask' plus one row per mask key;
                // every such row repeats the same #{Name} placeholder and carries its key in an
                // index attribute. Mask {1:'A', 2:'B'} gives three rows.
                if (setting.Mask != null)
                {
                    settingsBlocks[setting.Description].Add("<tr><td class=\"mask\">" + setting.StrParamName + "</td>\n" +
                        "<td class=\"mask\">#{" + setting.Name + "}</td></tr>");
                    foreach (var maskKey in setting.Mask.Keys)
                    {
                        settingsBlocks[setting.Description].Add("<tr><td>" + setting.Mask[maskKey] + "</td>\n" +
                        "<td index=\"" + maskKey + "\">#{" + setting.Name + "}</td></tr>");
                    }
                    continue;
                }
                settingsBlocks[setting.Description].Add("<tr><td>" + setting.StrParamName + "</td>\n" +
                    "<td>#{" + setting.Name + "}</td></tr>");
            }
            // Each description becomes a highlighted full-width heading row, followed by its
            // setting rows.
            foreach (var key in settingsBlocks.Keys)
            {
                bodyBuilder.AppendLine("<tr><td class=\"highlited\" colspan=\"2\">" + key + "</td></tr>\n");
                foreach (var row in settingsBlocks[key])
                {
                    bodyBuilder.AppendLine(row);
                }
            }
            return bodyBuilder.ToString();
        }

        /// <summary>
        /// Builds the timeline page. The module template gets its body and head parts from optional
        /// files, with the placeholders blanked when a file is absent, and then the report rows as
        /// JSON and the archive type value.
        /// </summary>
        private string GetTimeline(ReportViewModel reportViewModel)
        {
            string template = GetCurrentTemplateByModule(CurrentMeter.ModelType);
            string bodyFilePath = Path.Combine(".", "ReportsTemplates", "Current", "timelineBody.part");
            if (File.Exists(bodyFilePath))
            {
                string bodyPart = File.ReadAllText(bodyFilePath, Encoding.UTF8);
                template = template.Replace("#{bodyPart}", bodyPart);
            }
            else
            {
                template = template.Replace("#{bodyPart}", "");
            }
            string headFilePath = Path.Combine(".", "ReportsTemplates", "Current", "timelineHead.part");
            if (File.Exists(headFilePath))
            {
                string headPart = File.ReadAllText(headFilePath, Encoding.UTF8);
                template = template.Replace("#{headPart}", headPart);
            }
            else
            {
                template = template.Replace("#{headPart}", "");
            }
            
            // The JSON holds the rows of the report view model just built, so the timeline is fed
            // the same rows as the table.
            string json = JsonSerializer.Serialize(reportViewModel.ReportRows);
            template = template.Replace("#{json}", json);
            template = template.Replace("#{archiveType}", MeterValueType.Value.ToString());
            // For an element with id="x" whose tag is followed by #{name}, the match becomes
            // id="x" data-placeholder="name" data-template="#{name}" plus the rest of the tag, and
            // the #{name} text after the tag is dropped. <span id="t1" class="a">#{temp} becomes
            // <span id="t1" data-placeholder="temp" data-template="#{temp}"  class="a">.
            var regex = new Regex("(id=\")([A-Za-z0-9_-]*)(\")(([^\\>]*\\>)\\s*#\\{([^\\}]*)(}))");
            template = regex.Replace(template, "$1$2$3 data-placeholder=\"$6\" data-template=\"#{$6}\" $5");
            return template;
        }

        /// <summary>
        /// The moduleType argument is overwritten at once, so the result depends only on
        /// CurrentMeter.ModelType, or the default type when that is null. current.template.html is
        /// preferred; Base/&lt;type&gt;_basic.current.template is read only when it is absent, and
        /// '' results when neither file exists.
        /// </summary>
        private string GetCurrentTemplateByModule(string moduleType)
        {
            string DefaultModuleType = "8002";
            moduleType = CurrentMeter.ModelType ?? DefaultModuleType;

            string templateFile = Path.Combine(".", "ReportsTemplates", "Current", "current.template.html");
            string imageFile = Path.Combine(".", "ReportsTemplates", "Current", moduleType + ".svg");
            string template = "";
            if (File.Exists(templateFile))
            {
                template = File.ReadAllText(templateFile, Encoding.UTF8);
                if (File.Exists(imageFile))
                {
                    string svgFromFile = File.ReadAllText(imageFile, Encoding.UTF8);
                    //make image 100%
                    var regex = new Regex("style=\"");
                    // Only the first style=" in the SVG gets a width and height of 100%; if the
                    // SVG file is missing, #{svg} stays in the template.
                    svgFromFile = regex.Replace(svgFromFile, "style=\"width:100%;height:100%;", 1);
                    template = template.Replace("#{svg}", svgFromFile);
                }
            }
            else
            {
                string basicTemplateFile = Path.Combine(".", "ReportsTemplates", "Base", moduleType + "_basic.current.template");
                if (File.Exists(basicTemplateFile))
                {
                    template = File.ReadAllText(basicTemplateFile, Encoding.UTF8);
                }
            }
            return template;
        }

        /// <summary>
        /// Surrounds the rows with 'all' group rows, as CreateExcelReport does, and renders them
        /// through HtmlReportService with UpdateProgressBar subscribed to its
        /// ProgressBarUpdateHandler.
        /// </summary>
        private string GetHtmlReport(
            List<ReportContextRow> meterValues)
        {
            // The template is read again from disk here rather than taken from the caller.
            string htmlTemplate = GetHtmlTemplate();
            List<ReportContextRow> meterValuesWithGroups = new List<ReportContextRow>();
            List<ReportContextRow> valuesFromDb = meterValues;
            ReportContextGroupRow periodStart = new ReportContextGroupRow(valuesFromDb, true, "all", valuesFromDb.Count > 0 ? valuesFromDb[0] : null);
            ReportContextGroupRow periodEnd = new ReportContextGroupRow(valuesFromDb, false, "all", valuesFromDb.Count > 0 ? valuesFromDb[0] : null);
            meterValuesWithGroups.Add(periodStart);
            meterValuesWithGroups.AddRange(valuesFromDb);
            meterValuesWithGroups.Add(periodEnd);

            HtmlReportContext reportContext = new HtmlReportContext(htmlTemplate, meterValuesWithGroups, new Dictionary<string, object>());

            HtmlReportService htmlReportService = new HtmlReportService();
            htmlReportService.ProgressBarUpdateHandler += UpdateProgressBar;
            string report = htmlReportService.createReport(reportContext).ToString();
            return report;
        }

        /// <summary>
        /// A missing blank file yields an empty byte array rather than an exception.
        /// </summary>
        private byte[] GetExcelBlank(string file)
        {
            string templateFile = Path.Combine(".", "ReportsTemplates", file);
            Byte[] excelBlank = new Byte[0];
            if (File.Exists(templateFile))
            {
                excelBlank = File.ReadAllBytes(templateFile);
            }
            return excelBlank;
        }

        /// <summary>
        /// Chooses how rows are built. A template that declares no additional parameters, or whose
        /// parsing failed, gets plain per-value rows; otherwise the values are split by meter
        /// periods. No meter gives an empty list.
        /// </summary>
        private List<ReportContextRow> GetMeterValues(string htmlTemplate)
        {
            if (CurrentMeter == null)
            {
                return new List<ReportContextRow>();
            }

            Dictionary<string, AdditionalParametersInfo> additionalParametersInfo = GetAdditionalValuesFromTemplate(htmlTemplate);

            if (additionalParametersInfo.Count == 0)
            {
                return GetMeterValuesByOldLogicWithoutPeriods();
            }

            return GetMeterValuesWithPeriods(additionalParametersInfo);
        }

        /// <summary>
        /// Reads the CheckoutHour property as an integer; an absent or unparsable entry, or any
        /// exception during the lookup, gives 0.
        /// </summary>
        private int GetCheckoutHour(Meter currentMeter)
        {
            int checkoutHour = 0;
            try
            {
                string checkoutHourString = currentMeter.PropertiesList.Find(kv => kv.Key == "CheckoutHour").Value;
                bool flgParse = int.TryParse(checkoutHourString, out checkoutHour);
                if (flgParse)
                {
                    return checkoutHour;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            return checkoutHour;
        }

        /// <summary>
        /// For each value in the selected range, finds the meter periods between its start and end.
        /// Zero or one period gives one row tagged with that period's type or with RATE. Several
        /// periods within one value are resolved from the hourly records between start and end; if
        /// there are none, the additional values are left empty.
        /// </summary>
        public List<ReportContextRow> GetMeterValuesWithPeriods(Dictionary<string, AdditionalParametersInfo> additionalParametersInfo)
        {
            List<ReportContextRow> contextRows = new List<ReportContextRow>();
            List<MeterPeriod> meterPeriods = _meterPeriodRepository.FindAllByMeterAndPeriodsWithStartingPeriod(CurrentMeter, Period.StartDate.Value, Period.EndDate.Value);
            List<MeterValue> meterValues = GetMeterValuesWithinSelectedPeriod();

            foreach (MeterValue value in meterValues)
            {
                // The checkout hour is read again from the meter's properties for every value.
                MeterPeriodsHelper.SetStartHourAndEndHour(MeterValueType, value, out DateTime start, out DateTime end, GetCheckoutHour(CurrentMeter));

                List<MeterPeriod> dates = MeterPeriodsHelper.GetPeriodsByValueBetweenDates(start, end, meterPeriods);

                // если тип отчёта не почасовой или часовой период встречается в отчете только один раз, то просто добавляем строку
                if (dates.Count <= 1)
                {
                    MeterPeriodType periodType = dates.Count == 1 ? dates[0].PeriodType : DEFAULT_METER_PERIOD_TYPE; // По умолчанию ставим основной период.

                    ReportContextRow reportContextRow = MeterPeriodsHelper.GetReportContextRowWithAdditionalValues(value, periodType, additionalParametersInfo);
                    contextRows.Add(reportContextRow);
                    continue;
                }

                // Если тип почасовой или часовой и в отчете встречается несколько периодов (внутри часа может для одного часа может быть несколько периодов, например, из-за смены полупериода)
                // Ищем в получаем все почасовые записи за запрошенный период (неважно какой у нас получается тип отчета)
                List<MeterValue> hourValues = _meterValueRepository.Find(CurrentMeter.Id, MeterValueType.HOUR, start, end);
                if (hourValues.Count == 0)
                {
                    ReportContextRow reportContextRow = MeterPeriodsHelper.GetReportContextRowWithEmptyAdditionalValues(value, additionalParametersInfo);
                    contextRows.Add(reportContextRow);
                    continue;
                }

                Dictionary<string, double> periodAccumulatedValues = MeterPeriodsHelper.GetHourAccumulatedValues(hourValues, additionalParametersInfo, dates, DEFAULT_METER_PERIOD_TYPE);
                ReportContextRow newContextRow = MeterPeriodsHelper.GetReportContextRow(value, periodAccumulatedValues);
                contextRows.Add(newContextRow);
            }

            return contextRows;
        }

        /// <summary>
        /// One row per value, with no period splitting.
        /// </summary>
        private List<ReportContextRow> GetMeterValuesByOldLogicWithoutPeriods()
        {
            List<MeterValue> meterValues = GetMeterValuesWithinSelectedPeriod();
            List<ReportContextRow> contextRows = new List<ReportContextRow>();
            foreach (MeterValue value in meterValues)
            {
                contextRows.Add(new ReportContextRow(value));
            }

            return contextRows;
        }

        /// <summary>
        /// Both Period bounds must be set, since the casts throw when either is null. Completion
        /// with averages is applied afterwards, so the padded values come after the fetched ones.
        /// </summary>
        private List<MeterValue> GetMeterValuesWithinSelectedPeriod()
        {
            List<MeterValue> meterValues = _meterValueRepository.Find(CurrentMeter.Id, MeterValueType, (DateTime)Period.StartDate, (DateTime)Period.EndDate);
            if (IsNeedToCompleteToDate)
            {
                meterValues = CompleteValuesToDate(meterValues, CompleteToDateEnd, AveragedDays);
            }
            return meterValues;
        }

        /// <summary>
        /// A parse error is shown to the user and treated as 'no additional parameters', which
        /// sends GetMeterValues down the plain-row path.
        /// </summary>
        private Dictionary<string, AdditionalParametersInfo> GetAdditionalValuesFromTemplate(string htmlTemplate)
        {
            try
            {
                return HtmlUtilParser.GetAdditionalParametersFromTemplate(htmlTemplate);
            }
            catch (AdditionalParametersParseException ex)
            {
                DialogShower.ShowError(ex.Message);
            }
            return new Dictionary<string, AdditionalParametersInfo>();
        }

        /// <summary>
        /// Compiles item1.P += item2.P for every property of type double? in props. Lifted addition
        /// means a null on either side makes that sum null, and it stays null for all later
        /// additions.
        /// </summary>
        public static Action<T, T> MakePropertyAccumulationAction<T>(PropertyInfo[] props)
        {
            ParameterExpression item1 = Expression.Parameter(typeof(T));
            ParameterExpression item2 = Expression.Parameter(typeof(T));
            var assignExpressions = new List<Expression>();

            foreach (PropertyInfo p in props.Where(p => p.PropertyType == typeof(double?)))
            {
                MemberExpression item1Prop = Expression.Property(item1, p.Name);
                MemberExpression item2Prop = Expression.Property(item2, p.Name);
                assignExpressions.Add(Expression.AddAssign(item1Prop, item2Prop));
            }

            // The delegate is compiled anew on every call, so each helper below pays the
            // compilation cost each time it is used.
            LambdaExpression lambda = Expression.Lambda<Action<T, T>>(Expression.Block(assignExpressions), item1, item2);
            return (Action<T, T>)lambda.Compile();
        }

        /// <summary>
        /// Compiles item.P /= divisor for each double? property; a null divisor or property leaves
        /// that property null, and a zero divisor gives infinity or NaN, as double division does.
        /// </summary>
        public static Action<T, double?> MakePropertyDivisionAction<T>(PropertyInfo[] props)
        {
            ParameterExpression item1 = Expression.Parameter(typeof(T));
            ParameterExpression item2 = Expression.Parameter(typeof(double?));
            var assignExpressions = new List<Expression>();

            foreach (PropertyInfo p in props.Where(p => p.PropertyType == typeof(double?)))
            {
                MemberExpression item1Prop = Expression.Property(item1, p.Name);
                assignExpressions.Add(Expression.DivideAssign(item1Prop, item2));
            }

            LambdaExpression lambda = Expression.Lambda<Action<T, double?>>(Expression.Block(assignExpressions), item1, item2);
            return (Action<T, double?>)lambda.Compile();
        }

        /// <summary>
        /// Compiles an action that sets each double? property to 0; properties of other types are
        /// left untouched.
        /// </summary>
        public static Action<T> MakePropertyZeroingAction<T>(PropertyInfo[] props)
        {
            ParameterExpression item1 = Expression.Parameter(typeof(T));
            var assignExpressions = new List<Expression>();

            double? zeroValue = 0;

            foreach (PropertyInfo p in props.Where(p => p.PropertyType == typeof(double?)))
            {
                MemberExpression item1Prop = Expression.Property(item1, p.Name);
                assignExpressions.Add(Expression.Assign(item1Prop, Expression.Constant(zeroValue, typeof(double?))));
            }

            LambdaExpression lambda = Expression.Lambda<Action<T>>(Expression.Block(assignExpressions), item1);
            return (Action<T>)lambda.Compile();
        }

        /// <summary>
        /// Pads the values up to a date with the average of the last averageDaysAmount entries.
        /// With 10 values and 3 days the start index is 7, and entries 7 to 9 are summed and
        /// divided by 3; with 2 values and 3 days the start drops to 0 and the divisor to 2. Empty
        /// input or 0 days returns the list unchanged. The list passed in is extended in place and
        /// also returned.
        /// </summary>
        private List<MeterValue> CompleteValuesToDate(List<MeterValue> meterValues, DateTime endOfCompletingValues, int averageDaysAmount)
        {
            if (meterValues.Count == 0 || averageDaysAmount == 0)
            {
                return meterValues;
            }

            // Получаем индекс элемента, с которого будет начинаться усреднение
            int indexFromWhichToAccumulateAverage = meterValues.Count - averageDaysAmount;

            if (indexFromWhichToAccumulateAverage < 0)
            {
                indexFromWhichToAccumulateAverage = 0;
                averageDaysAmount = meterValues.Count;
            }

            // The sum object has the runtime type of the first value, which needs a public
            // parameterless constructor for Activator.CreateInstance; its properties are found
            // with non-public instance binding flags.
            MeterValue accumulatedValue = (MeterValue)Activator.CreateInstance(meterValues[0].GetType());
            // Устанавливаем у аккумулированного значения все значения в 0, чтобы при сложении значение в NULL не портило картину
            SetZeroToAccumulatedValue(accumulatedValue);
            AccumulateMeterValues(meterValues, accumulatedValue, indexFromWhichToAccumulateAverage);
            MeterValue averageAccumulatedValue = AverageAccumulatedValue(accumulatedValue, averageDaysAmount);
            CompleteNonExistentValuesWithAverage(meterValues, endOfCompletingValues, averageAccumulatedValue);
            return meterValues;
        }

        /// <summary>
        /// Starting from the last value's timestamp, each step adds a day and appends a deep copy,
        /// so the shared average object itself is never stored. A last value at 10 Jan 00:00 and an
        /// end of 12 Jan 12:00 append 11, 12 and 13 Jan, because the check comes before the
        /// increment.
        /// </summary>
        private static void CompleteNonExistentValuesWithAverage(List<MeterValue> meterValues, DateTime endOfCompletingValues, MeterValue accumulatedValue)
        {
            DateTime readTimestampOfLastValue = meterValues[meterValues.Count - 1].ReadTimestamp;
            accumulatedValue.ReadTimestamp = readTimestampOfLastValue;
            while (accumulatedValue.ReadTimestamp < endOfCompletingValues)
            {
                accumulatedValue.ReadTimestamp = accumulatedValue.ReadTimestamp.AddDays(1);
                meterValues.Add(accumulatedValue.DeepClone());
            }
        }

        /// <summary>
        /// Divides the sum in place and returns the same object, not a copy.
        /// </summary>
        private static MeterValue AverageAccumulatedValue(MeterValue accumulatedValue, int accumulatedValuesCount)
        {
            MeterValue AverageAccumulatedValue = accumulatedValue;
            PropertyInfo[] props = AverageAccumulatedValue.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Instance);
            MakePropertyDivisionAction<MeterValue>(props).Invoke(AverageAccumulatedValue, accumulatedValuesCount);
            return AverageAccumulatedValue;
        }

        /// <summary>
        /// Adds the entries from the start index to the end of the list into the sum; this runs
        /// before padding, so only fetched values are included.
        /// </summary>
        private static void AccumulateMeterValues(List<MeterValue> meterValues, MeterValue accumulatedValue, int indexFromWhichToAccumulateAverage)
        {
            PropertyInfo[] accumulatedValueProps = accumulatedValue.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Instance);
            var accumulatedValueAccumulationAction = MakePropertyAccumulationAction<MeterValue>(accumulatedValueProps);

            for (int i = indexFromWhichToAccumulateAverage; i < meterValues.Count; i++)
            {
                MeterValue oldObject = meterValues[i];
                accumulatedValueAccumulationAction.Invoke(accumulatedValue, oldObject);
            }
        }

        private static void SetZeroToAccumulatedValue(MeterValue accumulatedValue)
        {
            PropertyInfo[] AccumulatedValueProps = accumulatedValue.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Instance);
            MakePropertyZeroingAction<MeterValue>(AccumulatedValueProps).Invoke(accumulatedValue);
        }

        /// <summary>
        /// Looks for ReportsTemplates/&lt;type&gt;.template under the working directory, then
        /// Base/&lt;type&gt;_basic.template, and returns '' when neither exists; a null ModelType
        /// uses the default type. CurrentMeter must be set.
        /// </summary>
        private string GetHtmlTemplate()
        {
            string DefaultModuleType = "8002";
            string templateFile;
            string moduleType = CurrentMeter.ModelType != null ? CurrentMeter.ModelType : DefaultModuleType;

            templateFile = Path.Combine(".", "ReportsTemplates", moduleType + ".template");

            string htmlTemplate = "";

            if (File.Exists(templateFile))
            {
                htmlTemplate = File.ReadAllText(templateFile, Encoding.UTF8);
            }
            else
            {
                string basicTemplateFile = Path.Combine(".", "ReportsTemplates", "Base", moduleType + "_basic.template");
                if (File.Exists(basicTemplateFile))
                {
                    htmlTemplate = File.ReadAllText(basicTemplateFile, Encoding.UTF8);
                }
            }
            return htmlTemplate;
        }

        /// <summary>
        /// Progress step per rendered row: with 200 rows each call adds 0.5 until the value reaches
        /// 99, and after that each adds 1/200 of the remaining gap, so it approaches 100 without a
        /// fixed end. With no rows there is no update.
        /// </summary>
        private void UpdateProgressBar(object sender, EventArgs e)
        {
            int amountOfValues = _amountOfValues;
            if (amountOfValues == 0)
            {
                return;
            }

            if (ProgressPercentage < 99)
            {
                ProgressPercentage += 100d / amountOfValues;
            }
            else
            {
                ProgressPercentage += ((100 - _progressPercentage) / amountOfValues);
            }

            Status = string.Format("Создание отчёта: {0}%", ProgressPercentage);
        }

        /// <summary>
        /// Subscribers receive the task lists; with none attached, the reload commands have no
        /// effect.
        /// </summary>
        protected virtual void OnCreatingDataExchangeTasks(CreatingDataExchangeTasksEventArgs e)
        {
            CreatingDataExchangeTasks?.Invoke(this, e);
        }

        /// <summary>
        /// Property names are passed as strings, so renaming a property means updating its string
        /// at each call.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
