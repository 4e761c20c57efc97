/*
 * Backs the meter period editor. It builds the readings table and its columns from the report's
 * HTML template and the TBK100 parameter list, creates one checkbox model per reading timestamp,
 * and loads the meter's stored periods for the chosen range. A period-type choice on a row is
 * merged into MeterPeriods by MeterPeriodHelper; all checkbox models are then refilled from those
 * periods, and the rows that start a period are marked. Saving deletes stored periods that are
 * missing from the edited list, then writes the list, trying up to three times. MeterPeriods,
 * PeriodCheckboxes and CHECKOUT_HOUR are the state these steps share.
 */
using System.Collections.Generic;
using Welnolin.Common.Interfaces;
using Welnolin.WpfCommon.MVVM;
using Welnolin.WpfCommon.Tools;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.IRepositories;
using Welnolin.Common;
using Welnolin.WpfCommon.DynamicGrid;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Welnolin.Base.Dispatcher.Reports;
using Welnolin.Base.Dispatcher.Reports.Model;
using Welnolin.Common.Enums;
using Welnolin.M2M.Tbk.ArchiveProtocols.Tbk.Configuration;
using EnumHelper = Welnolin.Common.Enums.EnumHelper;

namespace Welnolin.Base.Dispatcher.Reports.WpfUI
{
    public class MeterPeriodViewModel : BaseReportService, IReportService, INotifyPropertyChanged,
        IDetectChanges<MeterPeriod>
    {
        private readonly Meter _currentMeter;
        private readonly IMeterPeriodRepository _meterPeriodRepository;
        private ObservableCollection<MeterPeriodCheckboxModel> _periodCheckboxCheckboxes;
        private ObservableCollection<string> _periodTypeStrings;
        /// <summary>
        /// Raised after the save command's SaveObjects call returns, whether or not saving
        /// succeeded; OnClose is raised the same way by save-and-quit.
        /// </summary>
        public EventHandler OnPeriodsSave;
        public EventHandler OnClose;

        /// <summary>
        /// Hours added to a checkbox's PeriodStart before comparing it with stored period starts;
        /// read from the meter only for DAY values, otherwise 0. With CheckoutHour 8, a row at
        /// midnight matches a period that starts at 08:00.
        /// </summary>
        private int CHECKOUT_HOUR = 0;

        public bool IsFormValid { get; set; }
        /// <summary>
        /// Set by any period combobox selection and cleared only after a successful save;
        /// IsFormChanged reports it to the closing prompt.
        /// </summary>
        private bool IsFormChangedValue { get; set; }

        public ObservableCollection<string> PeriodTypeStrings
        {
            get => _periodTypeStrings;
            set
            {
                _periodTypeStrings = value;
                OnPropertyChanged("PeriodTypeStrings");
            }
        }

        public List<MeterPeriod> MeterPeriods { get; set; }
        public List<MeterPeriod> InitialMeterPeriods { get; set; }

        public RelayCommand OnSaveCommand { get; set; }
        public RelayCommand OnSaveAndQuitCommand { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<MeterPeriodCheckboxModel> PeriodCheckboxes
        {
            get => _periodCheckboxCheckboxes;
            set
            {
                _periodCheckboxCheckboxes = value;
                OnPropertyChanged("PeriodCheckboxes");
            }
        }

        /// <summary>
        /// Starts empty; CreateReport replaces its Columns, and the view turns them into grid
        /// columns on load.
        /// </summary>
        public ColumnConfig ReportColumnsConfig { get; set; } = new ColumnConfig()
        {
            Columns = new List<Column>()
        };


        public MeterPeriodViewModel(Meter currentMeter, IMeterPeriodRepository meterPeriodRepository,
            ReportContext reportContext, BasePeriodViewModel period, TBK100ConfigurationList configurationList,
            MeterValueType meterValueType)
        {
            _currentMeter = currentMeter;
            _meterPeriodRepository = meterPeriodRepository;
            ValuesPeriod = period;
            MeterValueType = meterValueType;

            // CHECKOUT_HOUR is set before InitCheckBoxes, which uses it to match rows to periods.
            if (MeterValueType == MeterValueType.DAY)
            {
                CHECKOUT_HOUR = GetCheckoutHour(currentMeter);
            }

            PeriodTypeStrings = new ObservableCollection<string>
            {
                EnumHelper.Description(MeterPeriodType.MORE90),
                EnumHelper.Description(MeterPeriodType.LESSOREQUAL90)
            };
            // The report is created before the checkboxes, which FillDefaultValues builds from
            // ReportRows.
            InitCommands();
            this.ReportContext = reportContext;
            CreateReport(ReportContext, configurationList);

            MeterPeriods = GetMeterPeriods(currentMeter);
            // Both properties refer to the same list until a successful save replaces
            // InitialMeterPeriods with deep copies.
            InitialMeterPeriods = MeterPeriods;

            DefaultPeriodType = MeterPeriodType.MORE90;
            InitCheckBoxes(MeterPeriods);
        }

        /// <summary>
        /// A missing or non-numeric CheckoutHour, or any exception during the lookup, gives 0,
        /// since TryParse writes 0 on failure.
        /// </summary>
        private int GetCheckoutHour(Meter currentMeter)
        {
            int CHECKOUT_HOUR = 0;
            try
            {
                if (Int32.TryParse(
                    currentMeter.PropertiesList.Find(kv => kv.Key == "CheckoutHour").Value,
                    out CHECKOUT_HOUR))
                {
                    return CHECKOUT_HOUR;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

            return CHECKOUT_HOUR;
        }

        public BasePeriodViewModel ValuesPeriod { get; set; }

        public MeterValueType MeterValueType { get; }
        public MeterPeriodType DefaultPeriodType { get; set; }

        private void InitCheckBoxes(List<MeterPeriod> meterPeriods)
        {
            PeriodCheckboxes = new ObservableCollection<MeterPeriodCheckboxModel>();

            FillDefaultValues(PeriodCheckboxes);
            // The range end plus one hour is passed as the boundary; it is null when the end is
            // unknown.
            FillCheckboxesAccordingToMeterPeriods(PeriodCheckboxes, meterPeriods, DefaultPeriodType,
                ValuesPeriod.EndDateAndHour?.AddHours(1));
            SetCheckboxesThatCorrespondToPeriods(MeterPeriods, PeriodCheckboxes);
        }

        /// <summary>
        /// Rows without a #{ReadTimestamp} value get no checkbox, so there can be fewer checkboxes
        /// than rows; DateTime.Parse uses the current culture and throws on text it cannot read.
        /// </summary>
        private void FillDefaultValues(ObservableCollection<MeterPeriodCheckboxModel> periodCheckboxes)
        {
            foreach (ReportRow reportRow in ReportRows)
            {
                if (reportRow.TemplateToValueMap.TryGetValue("#{ReadTimestamp}",
                    out string readTime))
                {
                    var meterPeriodCheckboxModel = new MeterPeriodCheckboxModel(DateTime.Parse(readTime),
                        DefaultPeriodType);
                    periodCheckboxes.Add(meterPeriodCheckboxModel);
                }
            }
        }

        private List<MeterPeriod> GetMeterPeriods(Meter currentMeter)
        {
            // Without both range bounds the user is told and the editor starts with no periods; a
            // null result from the repository also becomes an empty list.
            if (ValuesPeriod.StartDateAndHour == null || ValuesPeriod.EndDateAndHour == null)
            {
                DialogShower.ShowInfoOk("Не удалось получить начало и конец периода показаний");
                return new List<MeterPeriod>();
            }
            return _meterPeriodRepository.FindAllByMeterAndPeriodsWithStartingPeriod(currentMeter,
                ValuesPeriod.StartDateAndHour.Value, ValuesPeriod.EndDateAndHour.Value) ?? new List<MeterPeriod>();
        }

        private void InitCommands()
        {
            OnSaveCommand = new RelayCommand(ExecuteOnSaveCommand, IsCanOnSaveCommand);
            OnSaveAndQuitCommand = new RelayCommand(ExecuteSaveAndQuitCommand, IsCanOnSaveCommand);
        }

        private void ExecuteSaveAndQuitCommand(object obj)
        {
            SaveObjects();
            OnClose?.Invoke(this, EventArgs.Empty);
        }

        private bool IsCanOnSaveCommand(object arg)
        {
            return true;
        }

        private void ExecuteOnSaveCommand(object obj)
        {
            SaveObjects();

            OnPeriodsSave?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Stored periods in the range whose Id is no longer in MeterPeriods are removed before
        /// MeterPeriods is written, possibly together with the next period after the range. A
        /// failed lookup or delete shows an error and saves nothing.
        /// </summary>
        public void SaveObjects()
        {
            if (ValidatePeriods(MeterPeriods))
            {
                IsFormValid = false;
                return;
            }

            IsFormValid = true;

            try
            {
                List<MeterPeriod> existingPeriods = _meterPeriodRepository.FindAllByMeterAndPeriod(_currentMeter,
                    ValuesPeriod.StartDateAndHour, ValuesPeriod.EndDateAndHour);
                var periodsToDelete = GetPeriodsToDelete(existingPeriods, MeterPeriods);

                _meterPeriodRepository.DeleteAll(periodsToDelete);
            }
            catch (Exception)
            {
                DialogShower.ShowError("Не удалось сохранить периоды!");
                return;
            }

            var isPeriodsSaved = false;
            // SaveAll runs at most three times: each failure lowers the count to 2, then 1, then
            // 0, where the error is shown and the baseline and changed flag stay as they were.
            var attemptsLeft = 3;

            //Убирает проблемы с выполнением задачи, когда отменяется транзакция
            while (!isPeriodsSaved)
            {
                try
                {
                    _meterPeriodRepository.SaveAll(MeterPeriods);
                    isPeriodsSaved = true;
                }
                catch (Exception)
                {
                    isPeriodsSaved = false;
                    if (--attemptsLeft == 0)
                    {
                        DialogShower.ShowError("Не удалось сохранить периоды!");
                        return;
                    }
                }
            }

            // Only after a successful save do the current periods become the new baseline and the
            // form count as unchanged.
            SetInitialObjects(MeterPeriods);
            IsFormChangedValue = false;

            DialogShower.ShowInfoOk("Периоды успешно сохранены!");
        }

        /// <summary>
        /// Collects each stored period whose Id matches no edited period; for example, stored Ids
        /// 1, 2, 3 against edited Ids 2, 3 yield period 1.
        /// </summary>
        private List<MeterPeriod> GetPeriodsToDelete(List<MeterPeriod> existingPeriods, List<MeterPeriod> editedPeriods)
        {
            List<MeterPeriod> periodsToDelete = new List<MeterPeriod>();

            foreach (MeterPeriod existingPeriod in existingPeriods)
            {
                if (editedPeriods.All(p => p.Id != existingPeriod.Id))
                {
                    periodsToDelete.Add(existingPeriod);
                }
            }

            //Удаляем первый период после заданного диапазона дат, если его тип совпадает с типом последнего периода
            DeleteSameTypePeriodAfterSelectedDateRange(editedPeriods, periodsToDelete);

            return periodsToDelete;
        }

        /// <summary>
        /// Which edited period counts as the last one depends only on the list's order; nothing is
        /// added when the list is empty or no stored period follows the range end.
        /// </summary>
        private void DeleteSameTypePeriodAfterSelectedDateRange(List<MeterPeriod> editedPeriods,
            List<MeterPeriod> periodsToDelete)
        {
            if (editedPeriods.Count == 0)
            {
                return;
            }

            MeterPeriod periodAfter =
                _meterPeriodRepository.FindFirstPeriodAfterGivenPeriod(_currentMeter,
                    ValuesPeriod.EndDateAndHour.Value);

            if (periodAfter == null)
                return;

            if (editedPeriods[editedPeriods.Count - 1].PeriodType == periodAfter.PeriodType)
                periodsToDelete.Add(periodAfter);
        }

        private bool ValidatePeriods(List<MeterPeriod> meterPeriods)
        {
            return false;
        }

        /// <summary>
        /// The form is marked changed and valid before the guards, so even an ignored call counts
        /// as a change. OnPeriodComboboxSelectCommandExecuting blocks nested calls while the
        /// checkbox models are refilled and notified.
        /// </summary>
        public void ExecuteOnPeriodComboboxSelect(object arg, MeterPeriodType selectedType)
        {
            IsFormValid = true;
            IsFormChangedValue = true;

            if (OnPeriodComboboxSelectCommandExecuting || arg == null)
                return;

            OnPeriodComboboxSelectCommandExecuting = true;

            MeterPeriodCheckboxModel checkboxModel = arg as MeterPeriodCheckboxModel;
            if (checkboxModel == null)
                return;

            int checkboxIndex = PeriodCheckboxes.IndexOf(checkboxModel);
            PeriodCheckboxes[checkboxIndex].CurrentPeriodType = selectedType;

            if (checkboxIndex <= PeriodCheckboxes.Count - 1)
            {
                AddOrMergeNewPeriod(checkboxModel);
            }

            // Every row's type is rebuilt from the updated MeterPeriods, not just the chosen row,
            // and each item is then told its type changed.
            FillCheckboxesAccordingToMeterPeriods(PeriodCheckboxes, MeterPeriods, DefaultPeriodType,
                ValuesPeriod.EndDateAndHour.Value.AddHours(1));

            foreach (MeterPeriodCheckboxModel item in PeriodCheckboxes)
            {
                item.OnCurrentPeriodTypeChange();
            }

            SetCheckboxesThatCorrespondToPeriods(MeterPeriods, PeriodCheckboxes);

            OnPropertyChanged("PeriodCheckboxes");

            OnPeriodComboboxSelectCommandExecuting = false;
        }

        /// <summary>
        /// Every row's mark is cleared first and then set where some period starts exactly at the
        /// row's start plus CHECKOUT_HOUR, so marks from earlier edits do not linger.
        /// </summary>
        private void SetCheckboxesThatCorrespondToPeriods(List<MeterPeriod> meterPeriods,
            ObservableCollection<MeterPeriodCheckboxModel> periodCheckboxes)
        {
            foreach (MeterPeriodCheckboxModel checkbox in periodCheckboxes)
            {
                checkbox.IsExistingPeriodStart = false;

                if (meterPeriods.Any(p => p.PeriodStart == checkbox.PeriodStart.AddHours(CHECKOUT_HOUR)))
                {
                    checkbox.IsExistingPeriodStart = true;
                }
            }
        }

        private void FillCheckboxesAccordingToMeterPeriods(ObservableCollection<MeterPeriodCheckboxModel> periodCheckboxes,
            List<MeterPeriod> meterPeriods, MeterPeriodType defaultPeriodType, DateTime? valuesPeriodEndDateAndHour)
        {
            MeterPeriodHelper.FillCheckboxesAccordingToMeterPeriods(periodCheckboxes, meterPeriods, defaultPeriodType,
                valuesPeriodEndDateAndHour, MeterValueType, CHECKOUT_HOUR);
            OnPropertyChanged("PeriodCheckboxes");
        }

        /// <summary>
        /// Add or merge the period selected in the given checkbox into the meter periods
        /// </summary>
        /// <param name="checkboxModel"></param>
        private void AddOrMergeNewPeriod(MeterPeriodCheckboxModel checkboxModel)
        {
            MeterPeriods = MeterPeriodHelper.AddOrMergeNewPeriod(checkboxModel, MeterPeriods, _currentMeter, MeterValueType, CHECKOUT_HOUR);
        }

        public bool OnPeriodComboboxSelectCommandExecuting { get; set; }

        /// <summary>
        /// Adds a column for each summer and winter parameter name in the template other than the
        /// text "null", then turns every column into a binding to the row's TemplateToValueMap
        /// entry for its template.
        /// </summary>
        public object CreateReport(IReportContext reportContext, TBK100ConfigurationList configurationList)
        {
            ReportContext = reportContext;

            var additionalInfo = HtmlParser.HtmlUtilParser.GetAdditionalParametersFromTemplate(reportContext.HtmlTemplate);

            var templateToName = new Dictionary<string, string>();

            // Maps parameter name to description; when a name repeats, the first entry is kept.
            foreach (Tbk100ItemInfo item in configurationList.TbkConfigurationList)
            {
                if (!templateToName.ContainsKey(item.Name))
                {
                    templateToName.Add(item.Name, item.Description);
                }
            }

            var simpleColumns = GetSimpleTable();

            var columns = new List<Column>();
            foreach (var item in additionalInfo)
            {
                if (item.Value.SummerParamName != "null")
                {
                    // Inserting at index 1 keeps the first column first and puts each new column
                    // right after it, so later parameters appear left of earlier ones, and each
                    // winter column left of its summer column; for example, A then B gives first,
                    // B winter, B summer, A winter, A summer.
                    simpleColumns.Insert(1, new SimpleColumn(GetParamTitle(templateToName, item.Value.SummerParamName), $"#{{{item.Value.SummerParamName}}}"));
                }

                if (item.Value.WinterParamName != "null")
                {
                    simpleColumns.Insert(1, new SimpleColumn(GetParamTitle(templateToName, item.Value.WinterParamName), $"#{{{item.Value.WinterParamName}}}"));
                }
            }
            CreateReport(reportContext, simpleColumns);

            foreach (SimpleColumn simpleColumn in simpleColumns)
            {
                // An indexer path such as TemplateToValueMap[#{Name}] binds each cell to that
                // template's value in its row.
                columns.Add(new Column
                {
                    Header = simpleColumn.Title,
                    DataField = "TemplateToValueMap[" + simpleColumn.ValueTemplate + "]",
                    Width = GetColumnWidth(simpleColumn)
                    
                });
            }
            
            ReportColumnsConfig.Columns = columns;

            OnPropertyChanged("ReportColumnsConfig");
            OnPropertyChanged("ReportRows");
            OnPropertyChanged("PeriodCheckboxes");

            return true;
        }

        /// <summary>
        /// DAY reports use 70 for every column; otherwise the timestamp column gets 120 and the
        /// rest 75.
        /// </summary>
        private int GetColumnWidth(SimpleColumn simpleColumn)
        {
            if (MeterValueType == MeterValueType.DAY)
                return 70;

            if (!simpleColumn.ValueTemplate.Contains("ReadTimestamp"))
            {
                return 75;
            }
            return 120;
        }

        /// <summary>
        /// Falls back to the raw parameter name when it has no description, and turns each space
        /// into a line break so headers wrap one word per line.
        /// </summary>
        private static string GetParamTitle(Dictionary<string, string> templateToName, string paramTemplate)
        {
            return (templateToName.ContainsKey(paramTemplate)
                ? templateToName[paramTemplate]
                : paramTemplate).Replace(" ", "\r\n");
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public ICollection<MeterPeriod> GetInitialObjects()
        {
            return InitialMeterPeriods;
        }

        /// <summary>
        /// The baseline is built from deep copies of the current MeterPeriods, so later edits to
        /// those periods leave it unchanged.
        /// </summary>
        public void SetInitialObjects(ICollection<MeterPeriod> objects)
        {
            InitialMeterPeriods = new List<MeterPeriod>();
            foreach (MeterPeriod meterPeriod in MeterPeriods)
            {
                InitialMeterPeriods.Add(meterPeriod.DeepClone());
            }
        }

        public bool IsFormChanged()
        {
            return IsFormChangedValue;
        }
    }
}
