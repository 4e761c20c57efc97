/*
 * Imports readings from TBK project files into the repositories through two calls that must come
 * in this order. ReadProjectsWithMeterAndAddressCheck opens each named project and matches it to a
 * meter by serial number, module and series. When no meter matches, dialogs let the user create an
 * address, device and meter or skip the project. ImportProjects then walks the kept projects and,
 * for each meter, converts and saves hour, day, month and interval archives, winter and summer
 * emergency events, current readings and settings, each stage with its own catch. The only-new
 * flag chooses whether rows already stored, matched by timestamp, are skipped or updated, and a
 * shared cancellation token is checked between stages and between save batches. Results are
 * reported through log entries and the ImportResult field.
 */
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.Entities.Utils;
using Welnolin.Base.Dispatcher.IRepositories;
using Welnolin.Base.Dispatcher.ViewModels;
using Welnolin.Base.Dispatcher.ViewModels.DTO;
using Welnolin.Base.Dispatcher.ViewModels.ViewModels;
using Welnolin.Programs.Tbk.TbkDispatcher.Entities;
using Welnolin.Programs.Tbk.TbkService.TbkProject;
using Welnolin.Programs.Tbk.TbkService.TbkProject.DTO;
using Welnolin.Programs.Tbk.TbkService.TbkProject.Imp;
using Welnolin.Programs.Tbk.TbkService.TbkProjectIO;
using Welnolin.M2M.Tbk.ArchiveProtocols.Tbk;
using Welnolin.M2M.Tbk.ArchiveProtocols.Tbk.Configuration;
using Welnolin.M2M.Tbk.ArchiveStatus.Converter;
using Welnolin.M2M.Tbk.TbkProtocol;
using Welnolin.M2M.Tbk.TbkProtocol.Configuration;
using Welnolin.WpfCommon.Controls.Logger;
using Welnolin.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using CommonUtils = Welnolin.Common.Utils;

namespace Welnolin.Base.Dispatcher.Views.Import
{
    /// <summary>
    /// Instances keep state between calls: the result, the only-new flag set by ImportProjects, the
    /// token fixed at construction and caches of reflected property setters that live as long as
    /// the instance.
    /// </summary>
    public class TbkImportService
    {
        /// <summary>
        /// Keys of a project's TypeToDateToArchiveItemsMap that FillArchives reads for the hour,
        /// day, month and interval archives; a project lacking a key just has that archive skipped.
        /// </summary>
        private static string HOUR_VALUE_KEY = "1";
        private static string DAY_VALUE_KEY = "2";
        private static string MONTH_VALUE_KEY = "3";
        private static string INTERVAL_VALUE_KEY = "4";

        private static string WINTER_EMERGENCY_EVENT_KEY = "events96";
        private static string SUMMER_EMERGENCY_EVENT_KEY = "events367";

        /// <summary>
        /// Every progress, count and error message goes to this log view model, while exception
        /// messages and stack traces go to NLogDebug.
        /// </summary>
        private readonly LogViewerModel _logger;
        private readonly IAddressRepository _addressRepository;
        private readonly IMeterEventRepository _meterEventRepository;
        private readonly IMeterRepository _meterRepository;
        private readonly IDeviceRepository _deviceRepository;
        private readonly IMeterValueRepository _meterValueRepository;
        private readonly IMeterSettingsValueRepository _meterSettingsValueRepository;
        /// <summary>
        /// Reset to NONE by ReadProjectsWithMeterAndAddressCheck but not by ImportProjects, so
        /// errors found while reading carry over. Set to ERROR on failures and to CANCELED when the
        /// token fires; a later assignment overwrites an earlier one, so CANCELED can replace
        /// ERROR.
        /// </summary>
        public ImportResult ImportResult;

        /// <summary>
        /// Set by ImportProjects and read by every Fill and Save step: true skips values and events
        /// that already exist, false updates them and adds the rest.
        /// </summary>
        private bool _isImportOnlyNewData;
        /// <summary>
        /// Checked between projects, between stages and between save batches; a repository call
        /// that is already running is not interrupted by it.
        /// </summary>
        private CancellationToken _cancellationToken { get; set; }

        /// <summary>
        /// Opens project files in CheckMeterAndAddressExistence.
        /// </summary>
        private readonly ProjectManager projectManager = new ProjectManager();
        /// <summary>
        /// Caches open-instance setter delegates by property name, built by GetAction and
        /// GetSettingAction. A name whose lookup failed is cached with a null delegate, so its
        /// error is logged only once per instance.
        /// </summary>
        private readonly Dictionary<string, Action<TbkValue, double?>> _propertyToAction = new Dictionary<string, Action<TbkValue, double?>>();
        private readonly Dictionary<string, Action<TbkSettingsValue, string>> _propertySettingToAction = new Dictionary<string, Action<TbkSettingsValue, string>>();

        public TbkImportService(LogViewerModel logger,
            IAddressRepository addressRepository,
            IMeterEventRepository meterEventRepository,
            IMeterRepository meterRepository,
            IMeterValueRepository meterValueRepository,
            IDeviceRepository deviceRepository,
            IMeterSettingsValueRepository meterSettingsValueRepository,
            CancellationToken cancellationToken)
        {
            _logger = logger;
            _addressRepository = addressRepository;
            _meterEventRepository = meterEventRepository;
            _meterRepository = meterRepository;
            _deviceRepository = deviceRepository;
            _meterValueRepository = meterValueRepository;
            _meterSettingsValueRepository = meterSettingsValueRepository;
            _cancellationToken = cancellationToken;
        }

        /// <summary>
        /// First of the two calls. It resets ImportResult and returns the projects to pass to
        /// ImportProjects; an empty name list only logs a prompt and returns an empty list. Because
        /// reading can show dialogs and create addresses, devices and meters, this call already
        /// writes to the repositories.
        /// </summary>
        public List<ImportProjectFileDto> ReadProjectsWithMeterAndAddressCheck(IList<string> projectsNames)
        {
            ImportResult = ImportResult.NONE;

            if (projectsNames.Count == 0)
            {
                _logger.AddEntry("Выберите проекты");
                return new List<ImportProjectFileDto>();
            }

            _logger.AddEntry("Чтение проектов...");
            var projects = CheckMeterAndAddressExistence(projectsNames);

            _logger.AddEntry($"Количество прочитанных проектов: {projects.Count}");
            return projects;
        }

        /// <summary>
        /// Second call, taking the list returned by ReadProjectsWithMeterAndAddressCheck. Any
        /// exception that escapes the per-stage handlers is caught here, logged and turned into
        /// ERROR, and the finish message is logged either way.
        /// </summary>
        public void ImportProjects(List<ImportProjectFileDto> projects, bool isImportOnlyNewData)
        {
            _isImportOnlyNewData = isImportOnlyNewData;

            if (projects.Count == 0)
            {
                _logger.AddEntry("Нет проектов для импорта.\nИМПОРТ ЗАВЕРШЕН!\n\n");
                return;
            }

            _logger.AddEntry("\nНАЧАЛО ИМПОРТА");
            _logger.AddEntry(DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString());
            if (isImportOnlyNewData)
            {
                _logger.AddEntry("\nБудут импортированы только НОВЫЕ данные!\n");
            }
            else
            {
                _logger.AddEntry("\nБудут импортированы новые данные, старые данные будут обновлены!\n");
            }

            try
            {
                FillMeterValuesAndEvents(projects);
            }
            catch (Exception ex)
            {
                NLogDebug.Write(ex.Message);
                NLogDebug.Write(ex.StackTrace);
                _logger.AddEntry(ex.Message);
                _logger.AddEntry("В процессе импорта что-то пошло не так");
                ImportResult = ImportResult.ERROR;
            }
            _logger.AddEntry("ИМПОРТ ЗАВЕРШЕН!\n\n");
        }

        /// <summary>
        /// Processes projects one at a time. For each it checks cancellation, requires a serial
        /// number, finds the meter and loads the module configuration. It then runs archives,
        /// events, current readings and settings in that order. Each stage has its own catch, so an
        /// exception in one is logged as ERROR and the next stage still runs.
        /// </summary>
        private void FillMeterValuesAndEvents(List<ImportProjectFileDto> projects)
        {
            var projectCounter = 0;
            foreach (var fileDataTransferObject in projects)
            {
                projectCounter++;
                _logger.AddEntry($"\nИмпорт проекта {fileDataTransferObject.ModuleName}");

                // Checked before each project, so a cancel stops the loop before any work is done
                // on the next project.
                if (_cancellationToken.IsCancellationRequested)
                {
                    _logger.AddEntry("Процесс импорта прерван. Количество обработаных " + $"проектов: {projectCounter}.");
                    ImportResult = ImportResult.CANCELED;
                    return;
                }

                // Projects without a serial number are skipped with ERROR, the same rule applied
                // while reading.
                if (String.IsNullOrEmpty(GetSerialNumberFromProject(fileDataTransferObject)))
                {
                    _logger.AddEntry("ОШИБКА: в проекте не указан серийный номер! Импорт этого проекта не будет произведен.");
                    ImportResult = ImportResult.ERROR;
                    continue;
                }

                // The meter is looked up again with the same three keys used while reading,
                // because the DTO list carries no meter; meters created during reading are found
                // here.
                var meter = _meterRepository.FindBySerialNumberAndModuleAndSeries(GetSerialNumberFromProject(fileDataTransferObject),
                    GetModuleFromProject(fileDataTransferObject),
                    GetSeriesNumberFromProject(fileDataTransferObject));

                // Projects kept without a meter, for instance when the dialog was closed without a
                // choice, end here; this is logged but does not set ERROR.
                if (meter == null)
                {
                    _logger.AddEntry($"Счечтик с серийным номером '{GetSerialNumberFromProject(fileDataTransferObject)}' не удалось найти в базе данных");
                    _logger.AddEntry($"Путь до проекта: {fileDataTransferObject.FileName}");

                    continue;
                }

                _logger.AddEntry($"Серийный номер счетчика: {meter.Number}");

                // The configuration maps parameter addresses to property names and formats;
                // without one nothing in the project can be converted, so the whole project is
                // skipped.
                var configList = Tbk100SupportedModules.GetConfigurationListWithoutDefault(fileDataTransferObject.ModuleName);
                if (configList == null)
                {
                    _logger.AddEntry($"ОШИБКА: Не удалось найти конфигурацию модуля '{fileDataTransferObject.ModuleName}'\n");
                    ImportResult = ImportResult.ERROR;
                    continue;
                }

                try
                {
                    FillArchives(fileDataTransferObject, configList, meter);
                }
                catch (Exception ex)
                {
                    NLogDebug.Write(ex.Message);
                    NLogDebug.Write(ex.StackTrace);
                    _logger.AddEntry($"При импорте архивов произошла ошибка\n");
                    ImportResult = ImportResult.ERROR;
                }

                // Cancellation is checked after archives and after events, but not between current
                // readings and settings.
                if (_cancellationToken.IsCancellationRequested)
                {
                    _logger.AddEntry("Процесс импорта прерван. Количество обработаных " + $"проектов: {projectCounter - 1}.\n");
                    ImportResult = ImportResult.CANCELED;
                    return;
                }

                try
                {
                    FillEvents(fileDataTransferObject, meter);
                }
                catch (Exception ex)
                {
                    NLogDebug.Write(ex.Message);
                    NLogDebug.Write(ex.StackTrace);
                    _logger.AddEntry($"При импорте нештатных ситуаций произошла ошибка: {ex.Message}\n");
                    ImportResult = ImportResult.ERROR;
                }

                if (_cancellationToken.IsCancellationRequested)
                {
                    _logger.AddEntry("ПРОЦЕСС ИМПОРТА ПРЕРВАН. Количество обработаных " + $"проектов: {projectCounter - 1}.\n");
                    ImportResult = ImportResult.CANCELED;
                    return;
                }

                try
                {
                    FillCurrent(fileDataTransferObject, configList, meter);
                }
                catch (Exception ex)
                {
                    NLogDebug.Write(ex.Message);
                    NLogDebug.Write(ex.StackTrace);
                    _logger.AddEntry($"При импорте текущих произошла ошибка\n");
                    ImportResult = ImportResult.ERROR;
                }

                try
                {
                    FillSettings(fileDataTransferObject, configList, meter);
                }
                catch (Exception ex)
                {
                    NLogDebug.Write(ex.Message);
                    NLogDebug.Write(ex.StackTrace);
                    _logger.AddEntry($"При импорте настроек произошла ошибка\n");
                    ImportResult = ImportResult.ERROR;
                }
            }
        }

        /// <summary>
        /// Builds one CURRENT value from the project's flat address-to-hex map and saves it. The
        /// timestamp comes from the date and time parameters; when those are missing or cannot be
        /// parsed, ConvertToTbkValue returns null and nothing is saved.
        /// </summary>
        private void FillCurrent(ProjectFileDTO project, TBK100ConfigurationList configList, Meter meter)
        {
            var tbkValues = new List<MeterValue>();
            _logger.AddEntry("Чтение текущих показаний...");

            var tbkValueCurrent = ConvertToTbkValue(project.ParamAddressToValueMap,
                configList.WherePeriodeType(MeterValueType.CURRENT),
                meter);

            if (tbkValueCurrent == null)
            {
                _logger.AddEntry($"Не удалось прочитать текущие показания!\n");
                return;
            }

            // In only-new mode, any stored CURRENT row for this meter at exactly this
            // ReadTimestamp (the query range starts and ends at the same instant) means the
            // reading was already imported.
            if (_isImportOnlyNewData)
            {
                var oldValuesForPeriod = _meterValueRepository.FindAllByMeterAndTypeReadingDateBetweenDescending(meter, MeterValueType.CURRENT,
                    tbkValueCurrent.ReadTimestamp, tbkValueCurrent.ReadTimestamp);

                if (oldValuesForPeriod.Count > 0)
                {
                    _logger.AddEntry("Новых значений текущих показаний нет.\n");
                    return;
                }
            }

            tbkValues.Add(tbkValueCurrent);

            if (_cancellationToken.IsCancellationRequested)
            {
                _logger.AddEntry("Импорт текущих показаний прерван.\n");
                return;
            }

            if (tbkValues.Count == 0)
            {
                _logger.AddEntry("Значений текущих показаний нет.\n");
                return;
            }

            _logger.AddEntry($"Всего текущих показаний будет загружено: {tbkValues.Count}.");
            _logger.AddEntry($"СОХРАНЕНИЕ ТЕКУЩИХ ПОКАЗАНИЙ...");

            // Goes through the same batching path as the archives; a one-element list makes a
            // single batch.
            SaveObjectsWithBatchingForMeterAndValueType(meter, MeterValueType.CURRENT.Value, tbkValues, _meterValueRepository);

            _logger.AddEntry($"СОХРАНЕНИЕ ТЕКУЩИХ ПОКАЗАНИЙ ЗАКОНЧЕНО!\n");
        }

        /// <summary>
        /// Builds one settings object for the meter from the flat map, using each configuration
        /// item's own data format, and saves it with a single call. The only-new flag plays no part
        /// here.
        /// </summary>
        private void FillSettings(ProjectFileDTO project, TBK100ConfigurationList configList, Meter meter)
        {
            _logger.AddEntry("Чтение настроек...");
            var tbkSettingsValue = ConvertToTbkSettingsValue(
                project.ParamAddressToValueMap,
                configList.WherePeriodeType(MeterValueType.SETTINGS),
                meter);

            if (tbkSettingsValue == null)
            {
                _logger.AddEntry($"Не удалось прочитать настройки!\n");
                return;
            }

            if (_cancellationToken.IsCancellationRequested)
            {
                _logger.AddEntry("Импорт настроек прерван.\n");
                return;
            }

            _logger.AddEntry($"СОХРАНЕНИЕ НАСТРОЕК...");

            SaveSettingsObjectsForMeter(meter, tbkSettingsValue, _meterSettingsValueRepository);

            _logger.AddEntry($"СОХРАНЕНИЕ НАСТРОЕК ЗАКОНЧЕНО!\n");
        }

        /// <summary>
        /// Not batched: the single settings object is saved with SaveData, framed by a 0% and a
        /// 100% progress line. Cancellation is checked once, before the save.
        /// </summary>
        private void SaveSettingsObjectsForMeter(Meter meter, MeterSettingsValue meterSettingsValue, IMeterSettingsValueRepository meterSettingsValueRepository)
        {
            _logger.AddEntry($"ПРОГРЕСС СОХРАНЕНИЯ {0}%...");
            if (_cancellationToken.IsCancellationRequested)
            {
                _logger.AddEntry("Процесс сохранения прерван!");
                return;
            }

            meterSettingsValueRepository.SaveData(meterSettingsValue);

            _logger.AddEntry($"ПРОГРЕСС СОХРАНЕНИЯ {100}%...");
        }

        /// <summary>
        /// Splits values into batches of 30 and saves them one batch at a time, so cancellation can
        /// take effect between batches. Only-new mode calls SaveOnlyNewArchive, otherwise
        /// UpsertArchive, and both receive the meter and value type. Callers in this class pass
        /// only non-empty lists.
        /// </summary>
        private void SaveObjectsWithBatchingForMeterAndValueType(Meter meter, int valueType, List<MeterValue> meterValues, IMeterValueRepository meterValueRepository)
        {
            var BATCH_SIZE = 30;
            var batches = BatchList(meterValues, BATCH_SIZE);
            var iterations = 0;
            // Integer arithmetic: 0 / count * 100 is 0 for any non-empty list, so this first line
            // always shows 0%.
            _logger.AddEntry($"ПРОГРЕСС СОХРАНЕНИЯ {iterations / batches.Count * 100}%...");

            foreach (var batch in batches)
            {
                if (_cancellationToken.IsCancellationRequested)
                {
                    // iterations counts completed batches. All of them are full except possibly
                    // the last, and the last is never counted before it is saved. With 65 values
                    // cancelled before the third batch, this reports 2 * 30 = 60.
                    _logger.AddEntry($"Процесс сохранения прерван! Количество сохраненных " + $"значений: {iterations * BATCH_SIZE}");
                    return;
                }

                iterations++;
                if (_isImportOnlyNewData)
                {
                    meterValueRepository.SaveOnlyNewArchive(meter, valueType, batch);
                }
                else
                {
                    meterValueRepository.UpsertArchive(meter, valueType, batch);
                }

                // Float division gives the share of batches done: with 3 batches, after the first
                // one 1 / 3 * 100 = 33.33, printed as 33.
                var processPercent = ((float)iterations / (float)batches.Count) * 100;
                _logger.AddEntry($"ПРОГРЕСС СОХРАНЕНИЯ {processPercent.ToString("0")}%...");
            }
        }

        /// <summary>
        /// Same batching loop as above, but saving through SaveOnlyNew and UpsertAll, which take no
        /// meter or value type.
        /// </summary>
        [Obsolete("This Method is Deprecated.")]
        void SaveObjectsWithBatching(List<MeterValue> meterValues, IMeterValueRepository meterValueRepository)
        {
            var BATCH_SIZE = 30;
            var batches = BatchList(meterValues, BATCH_SIZE);
            var iterations = 0;
            _logger.AddEntry($"ПРОГРЕСС СОХРАНЕНИЯ {iterations / batches.Count * 100}%...");

            foreach (var batch in batches)
            {
                if (_cancellationToken.IsCancellationRequested)
                {
                    _logger.AddEntry($"Процесс сохранения прерван! Количество сохраненных " + $"значений: {iterations * BATCH_SIZE}");
                    return;
                }

                iterations++;
                if (_isImportOnlyNewData)
                {
                    meterValueRepository.SaveOnlyNew(batch);
                }
                else
                {
                    meterValueRepository.UpsertAll(batch);
                }

                var processPercent = ((float)iterations / (float)batches.Count) * 100;
                _logger.AddEntry($"ПРОГРЕСС СОХРАНЕНИЯ {processPercent.ToString("0")}%...");
            }
        }

        /// <summary>
        /// Event counterpart of the value batching, overloaded by list type. It saves batches of 30
        /// events with SaveOnlyNew or UpsertAllForMeter, both scoped to the meter. iterations is a
        /// double here, so the progress and cancel counts are computed in floating point.
        /// </summary>
        void SaveObjectsWithBatchingForMeterAndValueType(Meter meter, List<MeterEvent> meterEvents, IMeterEventRepository meterEventRepository)
        {
            var BATCH_SIZE = 30;
            var batches = BatchList(meterEvents, BATCH_SIZE);
            var iterations = 0D;
            _logger.AddEntry($"ПРОГРЕСС СОХРАНЕНИЯ {iterations / batches.Count * 100}%...");

            foreach (var batch in batches)
            {
                if (_cancellationToken.IsCancellationRequested)
                {
                    _logger.AddEntry($"Процесс сохранения прерван! Количество сохраненных " + $"значений: {iterations * BATCH_SIZE}");
                    return;
                }

                iterations++;
                if (_isImportOnlyNewData)
                {
                    meterEventRepository.SaveOnlyNew(meter, batch);
                }
                else
                {
                    meterEventRepository.UpsertAllForMeter(meter, batch);
                }

                var processPercent = ((float)iterations / batches.Count) * 100;
                _logger.AddEntry($"ПРОГРЕСС СОХРАНЕНИЯ {processPercent.ToString("0")}%...");
            }
        }

        /// <summary>
        /// Deprecated event variant that saves with SaveNew and UpsertAll, without a meter.
        /// </summary>
        [Obsolete("This Method is Deprecated.")]
        void SaveObjectsWithBatching(List<MeterEvent> meterEvents, IMeterEventRepository meterEventRepository)
        {
            var BATCH_SIZE = 30;
            var batches = BatchList(meterEvents, BATCH_SIZE);
            var iterations = 0D;
            _logger.AddEntry($"ПРОГРЕСС СОХРАНЕНИЯ {iterations / batches.Count * 100}%...");

            foreach (var batch in batches)
            {
                if (_cancellationToken.IsCancellationRequested)
                {
                    _logger.AddEntry($"Процесс сохранения прерван! Количество сохраненных " + $"значений: {iterations * BATCH_SIZE}");
                    return;
                }

                iterations++;
                if (_isImportOnlyNewData)
                {
                    meterEventRepository.SaveNew(batch);
                }
                else
                {
                    meterEventRepository.UpsertAll(batch);
                }

                var processPercent = ((float)iterations / batches.Count) * 100;
                _logger.AddEntry($"ПРОГРЕСС СОХРАНЕНИЯ {processPercent.ToString("0")}%...");
            }
        }

        /// <summary>
        /// Groups items by index / chunkSize, keeping source order. With 65 items and chunkSize 30,
        /// indices 0-29 form batch 0, 30-59 batch 1 and 60-64 batch 2, giving sizes 30, 30 and 5.
        /// An empty source gives an empty list. chunkSize must be above zero because it is a
        /// divisor.
        /// </summary>
        public static List<List<T>> BatchList<T>(List<T> source, int chunkSize)
        {
            return source
                .Select((x, i) => new { Index = i, Value = x })
                .GroupBy(x => x.Index / chunkSize)
                .Select(x => x.Select(v => v.Value).ToList())
                .ToList();
        }

        /// <summary>
        /// Collects winter and summer events, already filtered by GetAllUpdatedEvents for the
        /// import mode, and saves them in batches; an empty set is logged and returns without
        /// touching the repository.
        /// </summary>
        private void FillEvents(ProjectFileDTO projectFile, Meter meter)
        {
            _logger.AddEntry("Чтение нештатных ситуаций...");

            var meterEvents = GetAllUpdatedEvents(projectFile, meter);

            if (_cancellationToken.IsCancellationRequested)
            {
                _logger.AddEntry("Загрузка нештатных ситуаций прервана.\nа");
                return;
            }

            if (meterEvents.Count == 0)
            {
                _logger.AddEntry($"Значений нештатных ситуаций для импорта нет.\n");
                return;
            }

            _logger.AddEntry($"Всего нештатных ситуаций будет загружено: {meterEvents.Count}.");
            _logger.AddEntry($"СОХРАНЕНИЕ НЕШТАТНЫХ СИТУАЦИЙ...");

            SaveObjectsWithBatchingForMeterAndValueType(meter, meterEvents, _meterEventRepository);

            _logger.AddEntry($"СОХРАНЕНИЕ НЕШТАТНЫХ СИТУАЦИЙ ЗАКОНЧЕНО!\n");
        }

        /// <summary>
        /// Finds which archive type holds winter events and which holds summer events by looking
        /// for their date parameter address, then reads each type it finds. Winter events come
        /// before summer ones in the result.
        /// </summary>
        private List<MeterEvent> GetAllUpdatedEvents(ProjectFileDTO projectFile, Meter meter)
        {
            var result = new List<MeterEvent>();

            var winterEventKey = FindEventKeyByParamAddress(projectFile.TypeToDateToArchiveItemsMap, Tbk100Consts.WinterEmergencyEventDate);
            // Events are read only when the returned key exists in the map, so a project without
            // winter events adds nothing here.
            if (projectFile.TypeToDateToArchiveItemsMap.ContainsKey(winterEventKey))
            {
                var winterEvents = GetUpdatedEventsByType(projectFile, meter, winterEventKey, true);
                result.AddRange(winterEvents);
            }

            var summerEventKey = FindEventKeyByParamAddress(projectFile.TypeToDateToArchiveItemsMap, Tbk100Consts.SummerEmergencyEventDate);
            if (projectFile.TypeToDateToArchiveItemsMap.ContainsKey(summerEventKey))
            {
                var summerEvents = GetUpdatedEventsByType(projectFile, meter, summerEventKey, false);
                result.AddRange(summerEvents);
            }

            return result;
        }

        /// <summary>
        /// Scans every archive type and every item in it, and returns the first type key whose item
        /// has eventParameterKey among its parameter addresses, or string.Empty when none does. If
        /// several types match, dictionary enumeration order decides which one is returned.
        /// </summary>
        private string FindEventKeyByParamAddress(Dictionary<string, Dictionary<string, ArchiveItem>> projectFileTypeToDateToArchiveItemsMap, string eventParameterKey)
        {
            foreach (var pair in projectFileTypeToDateToArchiveItemsMap)
            {
                foreach (var item in pair.Value)
                {
                    var paramAddressToValueMap = item.Value.ParamAddressToValueMap;
                    if (paramAddressToValueMap.ContainsKey(eventParameterKey))
                    {
                        return pair.Key;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Converts one event archive into MeterEvents and compares them with this meter's stored
        /// events in the span the archive covers. Only-new mode returns just the events not found;
        /// otherwise it returns all of them for upsert. isWinter only chooses the word used in the
        /// log lines.
        /// </summary>
        private List<MeterEvent> GetUpdatedEventsByType(ProjectFileDTO project, Meter meter, string eventType, bool isWinter)
        {
            var eventsFromProject = GetMeterEvents(project.TypeToDateToArchiveItemsMap[eventType], meter);
            if (eventsFromProject.Count == 0)
            {
                return eventsFromProject;
            }

            var oldEvents = _meterEventRepository.Find(meter.Id, eventsFromProject.Last().ReadTimestamp, eventsFromProject[0].ReadTimestamp);
            var newEvents = new List<MeterEvent>();

            foreach (var importedEvent in eventsFromProject)
            {
                // Both fields must match, so a winter and a summer event with the same timestamp
                // stay distinct. Example: imported events at t1 and t2 and a stored winter event
                // at t2 give t1 as new and t2 as existing, and the log shows 1 new and 1 existing.
                var searchedEvent = oldEvents.Find(e => e.IsWinter == importedEvent.IsWinter && e.ReadTimestamp == importedEvent.ReadTimestamp);

                if (searchedEvent is null)
                {
                    newEvents.Add(importedEvent);
                }
            }

            var winterSummerReportText = isWinter ? "зимних" : "летних";
            var updateSaveText = _isImportOnlyNewData ? "добавлено" : "обновлено/добавлено";

            _logger.AddEntry($"Новых {winterSummerReportText}: {newEvents.Count}; " +
                $"Существующих {winterSummerReportText}: {eventsFromProject.Count - newEvents.Count}");

            if (_isImportOnlyNewData)
            {
                eventsFromProject = newEvents;
            }

            if (eventsFromProject.Count > 0)
            {
                _logger.AddEntry($"Будет {updateSaveText} {eventsFromProject.Count}" + $" {winterSummerReportText} нештатных ситуаций");
            }

            return eventsFromProject;
        }

        /// <summary>
        /// Turns each archive entry into a MeterEvent in dictionary order. The message for entry i
        /// is built from entry i together with entry i + 1, named prev here. The final entry has no
        /// such partner and passes null for the previous bytes.
        /// </summary>
        private List<MeterEvent> GetMeterEvents(Dictionary<string, ArchiveItem> indexToEventDict, Meter meter)
        {
            var meterEvents = new List<MeterEvent>();

            for (var i = 0; i < indexToEventDict.Keys.Count; i++)
            {
                var indexToEvent = indexToEventDict.ElementAt(i);
                var prevIndexToEvent = i != (indexToEventDict.Keys.Count - 1) ? indexToEventDict.ElementAt(i + 1) : (KeyValuePair<string, ArchiveItem>?)null;
                var meterEvent = FillMeterEvent(meter, indexToEvent);
                meterEvent.Message = GetMeterEventMessage(indexToEvent, prevIndexToEvent);

                meterEvents.Add(meterEvent);
            }

            return meterEvents;
        }

        /// <summary>
        /// Pulls the two event byte arrays from the entry and, when given, from the paired entry.
        /// ArchiveStatusConverter turns them into the message text for this entry's module. Arrays
        /// the entry lacks stay null.
        /// </summary>
        private string GetMeterEventMessage(KeyValuePair<string, ArchiveItem> indexToEvent, KeyValuePair<string, ArchiveItem>? prevIndexToEvent)
        {
            byte[] event1 = null;
            byte[] event2 = null;
            byte[] prevEvent1 = null;
            byte[] prevEvent2 = null;

            GetEvents(indexToEvent, ref event1, ref event2);
            if (prevIndexToEvent != null) GetEvents(prevIndexToEvent.Value, ref prevEvent1, ref prevEvent2);

            return ArchiveStatusConverter.GetWarningAndEmergencyStatus(event1, event2, prevEvent1, prevEvent2,
                indexToEvent.Value.ModuleName);
        }

        /// <summary>
        /// Winter and summer addresses fill the same two slots, so one entry yields one pair
        /// whichever season it holds; if it held both, the address enumerated later would win.
        /// </summary>
        private static void GetEvents(KeyValuePair<string, ArchiveItem> indexToEvent, ref byte[] event1, ref byte[] event2)
        {
            foreach (var addressValuePair in indexToEvent.Value.ParamAddressToValueMap)
            {
                if (addressValuePair.Key == Tbk100Consts.WinterEmergencyEvent1) event1 = addressValuePair.Value.Value;
                else if (addressValuePair.Key == Tbk100Consts.WinterEmergencyEvent2) event2 = addressValuePair.Value.Value;
                else if (addressValuePair.Key == Tbk100Consts.SummerEmergencyEvent1) event1 = addressValuePair.Value.Value;
                else if (addressValuePair.Key == Tbk100Consts.SummerEmergencyEvent2) event2 = addressValuePair.Value.Value;
            }
        }

        /// <summary>
        /// Builds a MeterEvent from one archive entry. Its properties list gets CurrentEvent1 and
        /// CurrentEvent2 as hex, the entry's key as CurrentIndex and, once both date parts have
        /// been seen, a formatted CurrentEventDateTime. Each key is added at most once, so the
        /// first matching address wins.
        /// </summary>
        private static MeterEvent FillMeterEvent(Meter meter, KeyValuePair<string, ArchiveItem> indexToEvent)
        {
            var properties = new List<KeyValueCode>();
            byte[] year = null;
            byte[] dayAndMonth = null;
            DateTime? dateTime = null;
            // Starts as winter and becomes summer only when a summer first-event address supplies
            // CurrentEvent1; an entry with no event addresses counts as winter.
            var isWinter = true;

            foreach (var addressToValue in indexToEvent.Value.ParamAddressToValueMap)
            {
                if (addressToValue.Key == Tbk100Consts.WinterEmergencyEvent1)
                {
                    if (!properties.Exists(kv => kv.Key == "CurrentEvent1"))
                    {
                        properties.Add(new KeyValueCode("CurrentEvent1", addressToValue.Value.HexValue, Tbk100Consts.WinterEmergencyEvent1));
                    }
                }
                else if (addressToValue.Key == Tbk100Consts.WinterEmergencyEvent2)
                {
                    if (!properties.Exists(kv => kv.Key == "CurrentEvent2"))
                    {
                        properties.Add(new KeyValueCode("CurrentEvent2", addressToValue.Value.HexValue, Tbk100Consts.WinterEmergencyEvent2));
                    }
                }
                else if (addressToValue.Key == Tbk100Consts.SummerEmergencyEvent1)
                {
                    if (!properties.Exists(kv => kv.Key == "CurrentEvent1"))
                    {
                        isWinter = false;
                        properties.Add(new KeyValueCode("CurrentEvent1", addressToValue.Value.HexValue, Tbk100Consts.SummerEmergencyEvent1));
                    }
                }
                else if (addressToValue.Key == Tbk100Consts.SummerEmergencyEvent2)
                {
                    if (!properties.Exists(kv => kv.Key == "CurrentEvent2"))
                    {
                        properties.Add(new KeyValueCode("CurrentEvent2", addressToValue.Value.HexValue, Tbk100Consts.SummerEmergencyEvent2));
                    }
                }

                if (addressToValue.Key == Tbk100Consts.WinterEmergencyEventDate || addressToValue.Key == Tbk100Consts.SummerEmergencyEventDate)
                {
                    year = addressToValue.Value.Value;
                }
                else if (addressToValue.Key == Tbk100Consts.WinterEmergencyEventTime || addressToValue.Key == Tbk100Consts.SummerEmergencyEventTime)
                {
                    dayAndMonth = addressToValue.Value.Value;
                }

                // Added on the first pass through the loop, so an entry with an empty parameter
                // map gets no properties at all.
                if (!properties.Exists(kv => kv.Key == "CurrentIndex"))
                {
                    properties.Add(new KeyValueCode("CurrentIndex", indexToEvent.Key, "CurrentIndex"));
                }

                // The two date parts can arrive in either order. The date is parsed on the first
                // iteration where both are known, and later parts are ignored because the property
                // already exists.
                if (year != null && dayAndMonth != null)
                {
                    if (!properties.Exists(kv => kv.Key == "CurrentEventDateTime"))
                    {
                        dateTime = TbkDevice.ParseToDateTimeFormat1(year, dayAndMonth);
                        properties.Add(new KeyValueCode("CurrentEventDateTime", dateTime.Value.ToString("yyyy.MM.dd HH:mm:ss"), Tbk100Consts.WinterEmergencyEvent2));
                    }
                }
            }

            var result = new MeterEvent
            {
                MeterId = meter.Id,
                PropertiesList = properties,
                IsWinter = isWinter
            };

            // Without both date parts, ReadTimestamp is left as MeterEvent initialises it.
            if (dateTime != null)
            {
                result.ReadTimestamp = dateTime.Value;
            }

            return result;
        }

        /// <summary>
        /// Reads each of the four archive types the project contains through GetUpdatedValues, so
        /// every list is already filtered for the import mode. It moves the meter's last-value
        /// timestamps forward, saves each non-empty list with its value type, and finally saves the
        /// meter. All reading finishes before any saving starts.
        /// </summary>
        private void FillArchives(ProjectFileDTO project, TBK100ConfigurationList configList, Meter meter)
        {
            var tbkValuesHours = new List<MeterValue>();
            var tbkValuesDays = new List<MeterValue>();
            var tbkValuesMonth = new List<MeterValue>();
            var tbkValuesInterval = new List<MeterValue>();
            var updateSaveText = _isImportOnlyNewData ? "добавлено" : "обновлено/добавлено";

            if (project.TypeToDateToArchiveItemsMap.ContainsKey(HOUR_VALUE_KEY))
            {
                _logger.AddEntry("Чтение часовых архивов...");
                var newValues = GetUpdatedValues(configList, meter, project.TypeToDateToArchiveItemsMap[HOUR_VALUE_KEY], MeterValueType.HOUR);
                tbkValuesHours.AddRange(newValues);

                if (newValues.Count > 0)
                {
                    // Stores the last element's timestamp only when the field is empty or earlier,
                    // so the field never moves backwards. The change stays in memory until
                    // _meterRepository.Save at the end.
                    if (meter.LastHourValueTimestamp is null ||
                        meter.LastHourValueTimestamp < newValues.Last().ReadTimestamp)
                    {
                        meter.LastHourValueTimestamp = newValues.Last().ReadTimestamp;
                    }
                }

                if (newValues.Count > 0)
                {
                    _logger.AddEntry($"Будет {updateSaveText} {newValues.Count}" + $" записей часового архива");
                }
            }

            if (project.TypeToDateToArchiveItemsMap.ContainsKey(DAY_VALUE_KEY))
            {
                _logger.AddEntry("Чтение суточных архивов...");
                var newValues = GetUpdatedValues(configList, meter, project.TypeToDateToArchiveItemsMap[DAY_VALUE_KEY], MeterValueType.DAY);
                tbkValuesDays.AddRange(newValues);

                if (newValues.Count > 0)
                {
                    if (meter.LastDayValueTimestamp is null ||
                        meter.LastDayValueTimestamp < newValues.Last().ReadTimestamp)
                    {
                        meter.LastDayValueTimestamp = newValues.Last().ReadTimestamp;
                    }
                }

                if (newValues.Count > 0)
                {
                    _logger.AddEntry($"Будет {updateSaveText} {newValues.Count}" + $" записей суточных архивов");
                }
            }

            if (project.TypeToDateToArchiveItemsMap.ContainsKey(MONTH_VALUE_KEY))
            {
                _logger.AddEntry("Чтение месячных архивов...");
                var newValues = GetUpdatedValues(configList, meter, project.TypeToDateToArchiveItemsMap[MONTH_VALUE_KEY], MeterValueType.MONTH);
                tbkValuesMonth.AddRange(newValues);

                if (newValues.Count > 0)
                {
                    if (meter.LastMonthValueTimestamp is null ||
                        meter.LastMonthValueTimestamp < newValues.Last().ReadTimestamp)
                    {
                        meter.LastMonthValueTimestamp = newValues.Last().ReadTimestamp;
                    }
                }

                if (newValues.Count > 0)
                {
                    _logger.AddEntry($"Будет {updateSaveText} {newValues.Count}" + $" записей месячных архивов");
                }
            }

            if (project.TypeToDateToArchiveItemsMap.ContainsKey(INTERVAL_VALUE_KEY))
            {
                _logger.AddEntry("Чтение интервальных архивов...");
                var newValues = GetUpdatedValues(configList, meter, project.TypeToDateToArchiveItemsMap[INTERVAL_VALUE_KEY], MeterValueType.INTERVAL);
                tbkValuesInterval.AddRange(newValues);

                if (newValues.Count > 0)
                {
                    if (meter.LastIntervalValueTimestamp is null ||
                        meter.LastIntervalValueTimestamp < newValues.Last().ReadTimestamp)
                    {
                        meter.LastIntervalValueTimestamp = newValues.Last().ReadTimestamp;
                    }
                }

                if (newValues.Count > 0)
                {
                    _logger.AddEntry($"Будет {updateSaveText} {newValues.Count}" + $" записей интервального архива");
                }
            }

            // Returning here also skips _meterRepository.Save, so timestamp changes made above are
            // not persisted when the import is cancelled at this point.
            if (_cancellationToken.IsCancellationRequested)
            {
                _logger.AddEntry("Загрузка показаний прервана.\n");
                return;
            }

            // Zero means every archive was absent, empty or, in only-new mode, already stored. The
            // meter is not saved then, and its timestamps are unchanged anyway because they only
            // move when a list is non-empty.
            var allCount = tbkValuesHours.Count + tbkValuesDays.Count + tbkValuesMonth.Count + tbkValuesInterval.Count;
            if (allCount == 0)
            {
                _logger.AddEntry("Записей архивов для импорта нет\n");
                return;
            }

            _logger.AddEntry($"Всего будет {updateSaveText} {allCount} " + $" записей");

            if (tbkValuesHours.Count > 0)
            {
                _logger.AddEntry($"СОХРАНЕНИЕ ЧАСОВЫХ АРХИВОВ...");

                SaveObjectsWithBatchingForMeterAndValueType(meter, MeterValueType.HOUR.Value, tbkValuesHours, _meterValueRepository);

                _logger.AddEntry($"СОХРАНЕНИЕ ЧАСОВЫХ АРХИВОВ ЗАКОНЧЕНО!\n");
            }

            if (tbkValuesDays.Count > 0)
            {
                _logger.AddEntry($"СОХРАНЕНИЕ СУТОЧНЫХ АРХИВОВ...");

                SaveObjectsWithBatchingForMeterAndValueType(meter, MeterValueType.DAY.Value, tbkValuesDays, _meterValueRepository);

                _logger.AddEntry($"СОХРАНЕНИЕ СУТОЧНЫХ АРХИВОВ ЗАКОНЧЕНО!\n");
            }

            if (tbkValuesMonth.Count > 0)
            {
                _logger.AddEntry($"СОХРАНЕНИЕ ПОМЕСЯЧНЫХ АРХИВОВ...");

                SaveObjectsWithBatchingForMeterAndValueType(meter, MeterValueType.MONTH.Value, tbkValuesMonth, _meterValueRepository);

                _logger.AddEntry($"СОХРАНЕНИЕ ПОМЕСЯЧНЫХ АРХИВОВ ЗАКОНЧЕНО!\n");
            }

            if (tbkValuesInterval.Count > 0)
            {
                _logger.AddEntry($"СОХРАНЕНИЕ ИНТЕРВАЛЬНЫХ АРХИВОВ...");

                SaveObjectsWithBatchingForMeterAndValueType(meter, MeterValueType.INTERVAL.Value, tbkValuesInterval, _meterValueRepository);

                _logger.AddEntry($"СОХРАНЕНИЕ ИНТЕРВАЛЬНЫХ АРХИВОВ ЗАКОНЧЕНО!\n");
            }

            // Persists the last-value timestamps updated above, after all four saves.
            _meterRepository.Save(meter);
        }

        /// <summary>
        /// Converts one archive into TbkValues and loads stored values of the same meter and type
        /// between the first and last new timestamps. Stored Ids are copied onto matching new
        /// values, so Id 0 marks a value not yet in the repository. Only-new mode keeps just those;
        /// otherwise all are returned so the save upserts them.
        /// </summary>
        private List<TbkValue> GetUpdatedValues(TBK100ConfigurationList configList, Meter meter, Dictionary<string, ArchiveItem> timestampToArchive, MeterValueType valueType)
        {
            var tbkValuesNew = ConvertToTbkValue(timestampToArchive, configList.WherePeriodeType(valueType), meter, valueType);
            if (tbkValuesNew.Count == 0)
            {
                return tbkValuesNew;
            }

            var tbkValuesOld = _meterValueRepository.FindAllByMeterAndTypeReadingDateBetweenDescending
                (meter, valueType, tbkValuesNew[0].ReadTimestamp, tbkValuesNew.Last().ReadTimestamp);
            var tbkValuesUpdated = UpdateOldValues(tbkValuesNew, tbkValuesOld);

            // Example: new values at t1, t2 and t3 and a stored value at t2 with Id 17. t2 takes
            // Id 17, so newCount is 2 and oldCount is 1, and only-new mode returns t1 and t3.
            var newCount = tbkValuesUpdated.Where(v => v.Id == 0).ToList().Count;
            var oldCount = tbkValuesUpdated.Count - newCount;
            _logger.AddEntry($"Новых : {newCount}; Существующих: {oldCount}");

            if (_isImportOnlyNewData)
            {
                return tbkValuesUpdated.Where(v => v.Id == 0).ToList();
            }
            else
            {
                return tbkValuesUpdated;
            }
        }

        /// <summary>
        /// Matches on ReadTimestamp alone; the stored list is already limited to this meter and
        /// value type by the query. Values are changed in place and the same list is returned. If
        /// two stored values share a timestamp, the first match's Id is used.
        /// </summary>
        private List<TbkValue> UpdateOldValues(List<TbkValue> newTbkValues, List<MeterValue> oldTbkValues)
        {
            foreach (var newTbkValue in newTbkValues)
            {
                var existValue = oldTbkValues.Find(v => v.ReadTimestamp == newTbkValue.ReadTimestamp);
                if (existValue != null)
                {
                    newTbkValue.Id = existValue.Id;
                }
            }

            return newTbkValues;
        }

        /// <summary>
        /// Builds the single CURRENT value from a flat address-to-hex-string map. Each address
        /// found in the configuration is decoded as a 4-byte float and written to the TbkValue
        /// property named by the configuration item, while addresses with no configuration item are
        /// skipped. Returns null when the read timestamp cannot be built.
        /// </summary>
        private TbkValue ConvertToTbkValue(Dictionary<string, string> paramAddressToValue, List<Tbk100ItemInfo> configList,
            Meter meter)
        {
            var errors = new Dictionary<string, HashSet<string>>();
            var tbkValue = new TbkValue();
            tbkValue.MeterId = meter.Id;
            tbkValue.ValueType = MeterValueType.CURRENT.Value;

            try
            {
                tbkValue.ReadTimestamp = GetReadTimestampFromParams(paramAddressToValue);
            }
            catch (Exception ex)
            {
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
                return null;
            }

            // One fixed float format is used for every current parameter; settings, by contrast,
            // use each item's own DataFormat.
            var doubleParamFormat = new TbkParamFormat(
                TbkParamType.FLOAT, TbkParamPrintType.BY_FORMAT, TbkArchiveType.UKNOWN,
                TbkArrayAttribute.NONARRAY, TbkIOAttribute.READ, 4, 0);

            int successCounter = 0;

            foreach (var addressAndValue in paramAddressToValue)
            {
                var tbkConfigurationItem = configList.Find(c => c.Adress.Equals(addressAndValue.Key));
                if (tbkConfigurationItem == null)
                {
                    continue;
                }

                try
                {
                    SetValue(tbkConfigurationItem, addressAndValue, tbkValue, doubleParamFormat);
                }
                catch (Exception ex)
                {
                    // Failures are grouped by exception message, so the log gets one line per
                    // distinct message listing every parameter name that hit it. For example, two
                    // items failing with the same message produce a single line naming both.
                    if (!errors.ContainsKey(ex.Message))
                    {
                        errors.Add(ex.Message, new HashSet<string>());
                    }

                    errors[ex.Message].Add(tbkConfigurationItem.Name);
                    ImportResult = ImportResult.ERROR;
                }

                successCounter++;
            }

            foreach (var error in errors)
            {
                _logger.AddEntry($"ОШИБКА: {error.Key} при установке параметров с адресами: {string.Join(", ", error.Value)} ");
            }

            _logger.AddEntry("Успешно установленных значений: " + successCounter);

            return tbkValue;
        }

        /// <summary>
        /// Both parameters must be present: a missing address throws KeyNotFoundException, which
        /// ConvertToTbkValue turns into a null result. The hex strings become bytes, and
        /// TbkDevice.ParseToDateTimeFormat1 builds the date.
        /// </summary>
        private DateTime GetReadTimestampFromParams(Dictionary<string, string> paramAddressToValue)
        {
            var year = paramAddressToValue[Tbk100Consts.DateAddress];
            var dayAndMonth = paramAddressToValue[Tbk100Consts.TimeAddress];

            return TbkDevice.ParseToDateTimeFormat1(CommonUtils.HexToBytes(year), CommonUtils.HexToBytes(dayAndMonth));
        }

        /// <summary>
        /// Current-reading variant: formats the bytes with the given float format, parses the text
        /// with double.Parse and calls the cached setter. Any failure here, including a null
        /// setter, goes only to the debug log, so the property stays unset and no ERROR is
        /// recorded.
        /// </summary>
        private void SetValue(Tbk100ItemInfo tbk100ItemInfo, KeyValuePair<string, string> addressToValue,
            TbkValue tbkValue, TbkParamFormat doubleParamFormat)
        {
            var action = GetAction(tbk100ItemInfo.Name);

            try
            {
                var doubleValue = double.Parse(doubleParamFormat.Format(CommonUtils.HexToBytes(addressToValue.Value)));
                action.Invoke(tbkValue, doubleValue);
            }
            catch (Exception ex)
            {
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Archive variant: each dictionary key is a tick count that becomes the value's
        /// ReadTimestamp. A key that is not a number throws out of this method and ends the whole
        /// archive stage for that project before anything is saved. Every entry yields a TbkValue
        /// even when none of its addresses matched the configuration.
        /// </summary>
        private List<TbkValue> ConvertToTbkValue(Dictionary<string, ArchiveItem> timeToArchive,
            List<Tbk100ItemInfo> configList, Meter meter, MeterValueType valueType)
        {
            var errors = new Dictionary<string, HashSet<string>>();
            var tbkValues = new List<TbkValue>();

            foreach (var timeToValue in timeToArchive)
            {
                var tbkValue = new TbkValue
                {
                    ReadTimestamp = new DateTime(long.Parse(timeToValue.Key))
                };

                foreach (var addressToValue in timeToValue.Value.ParamAddressToValueMap)
                {
                    var tbkConfigurationItem =
                        configList.Find(c => c.Adress.Equals(addressToValue.Key));
                    if (tbkConfigurationItem == null)
                    {
                        continue;
                    }

                    try
                    {
                        SetValue(tbkConfigurationItem, addressToValue, tbkValue);
                    }
                    catch (Exception ex)
                    {
                        if (!errors.ContainsKey(ex.Message))
                        {
                            errors.Add(ex.Message, new HashSet<string>());
                        }

                        errors[ex.Message].Add(tbkConfigurationItem.Name);
                        ImportResult = ImportResult.ERROR;
                    }
                }

                tbkValue.MeterId = meter.Id;
                tbkValue.ValueType = valueType.Value;
                tbkValues.Add(tbkValue);
            }

            foreach (var error in errors)
            {
                _logger.AddEntry($"Ошибка {error.Key} при установке параметров {string.Join(", ", error.Value)} ");
            }

            return tbkValues;
        }

        /// <summary>
        /// Builds the settings object from the flat map, formatting each configured address with
        /// the item's own DataFormat and storing the resulting text. As with current readings,
        /// unknown addresses are skipped and failures are grouped by message.
        /// </summary>
        private TbkSettingsValue ConvertToTbkSettingsValue(Dictionary<string, string> paramAddressToValue,
            List<Tbk100ItemInfo> configList, Meter meter)
        {
            var errors = new Dictionary<string, HashSet<string>>();
            var tbkSettingsValue = new TbkSettingsValue();
            tbkSettingsValue.MeterId = meter.Id;

            foreach (var addressAndValue in paramAddressToValue)
            {
                var tbkConfigurationItem = configList.Find(c => c.Adress.Equals(addressAndValue.Key));
                if (tbkConfigurationItem == null)
                {
                    continue;
                }

                try
                {
                    TbkParamFormat paramFormat = new TbkParamFormat(tbkConfigurationItem.DataFormat);
                    SetValue(tbkConfigurationItem, addressAndValue, tbkSettingsValue, paramFormat);
                }
                catch (Exception ex)
                {
                    if (!errors.ContainsKey(ex.Message))
                    {
                        errors.Add(ex.Message, new HashSet<string>());
                    }

                    errors[ex.Message].Add(tbkConfigurationItem.Name);
                    ImportResult = ImportResult.ERROR;
                }
            }

            foreach (var error in errors)
            {
                _logger.AddEntry($"ОШИБКА: {error.Key} при установке параметров с адресами: {string.Join(", ", error.Value)} ");
            }

            return tbkSettingsValue;
        }

        /// <summary>
        /// Settings variant: keeps the formatted text with no numeric parsing and passes it to a
        /// string setter. Failures go only to the debug log.
        /// </summary>
        private void SetValue(Tbk100ItemInfo tbk100ItemInfo, KeyValuePair<string, string> addressToValue,
            TbkSettingsValue tbkSettingsValue, TbkParamFormat paramFormat)
        {
            Action<TbkSettingsValue, string> action = GetSettingAction(tbk100ItemInfo.Name);

            try
            {
                var doubleValue = paramFormat.Format(CommonUtils.HexToBytes(addressToValue.Value));
                action.Invoke(tbkSettingsValue, doubleValue);
            }
            catch (Exception ex)
            {
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Archive variant: the ArchiveItemValue carries its own format. Formatting errors are
        /// swallowed and leave stringValue null, which skips the property. Parsing and the setter
        /// call sit outside the try, so a parse failure or a null setter throws to
        /// ConvertToTbkValue, which records it under the parameter name and sets ERROR.
        /// </summary>
        private void SetValue(Tbk100ItemInfo tbk100ItemInfo, KeyValuePair<string, ArchiveItemValue> addressToValue,
            TbkValue tbkValue)
        {
            var action = GetAction(tbk100ItemInfo.Name);
            string stringValue = null;

            try
            {
                stringValue = addressToValue.Value.ParamFormat.Format(addressToValue.Value.Value);
            }
            catch (Exception ex)
            {
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
            }

            if (!string.IsNullOrEmpty(stringValue))
            {
                double doubleValue = double.Parse(stringValue);
                action.Invoke(tbkValue, doubleValue);
            }
        }

        /// <summary>
        /// Returns a setter for the TbkValue property named propertyName. CreateDelegate with a
        /// null target over an instance setter gives an open delegate whose first argument is the
        /// object to set, so one delegate serves every TbkValue. The property must exist, have a
        /// public setter and be of type double?; otherwise the lookup throws, the error is logged,
        /// ImportResult becomes ERROR and null is returned.
        /// </summary>
        private Action<TbkValue, double?> GetAction(string propertyName)
        {
            if (_propertyToAction.ContainsKey(propertyName))
            {
                return _propertyToAction[propertyName];
            }

            Action<TbkValue, double?> action = null;

            try
            {
                action = (Action<TbkValue, double?>)Delegate.CreateDelegate(typeof(Action<TbkValue, double?>), null,
                    typeof(TbkValue).GetProperty(propertyName).GetSetMethod());
            }
            catch (Exception ex)
            {
                _logger.AddEntry($"Ошибка {ex.Message} при поиске свойства {propertyName} в TbkValue");
                ImportResult = ImportResult.ERROR;
            }

            // Caching even after a failure means each bad name is reported once per instance, and
            // later calls get the same null.
            _propertyToAction.Add(propertyName, action);

            return action;
        }

        /// <summary>
        /// Same as GetAction, but for TbkSettingsValue properties of type string.
        /// </summary>
        private Action<TbkSettingsValue, string> GetSettingAction(string propertyName)
        {
            if (_propertySettingToAction.ContainsKey(propertyName))
            {
                return _propertySettingToAction[propertyName];
            }

            Action<TbkSettingsValue, string> action = null;

            try
            {
                action = (Action<TbkSettingsValue, string>)Delegate.CreateDelegate(typeof(Action<TbkSettingsValue, string>), null,
                    typeof(TbkSettingsValue).GetProperty(propertyName).GetSetMethod());
            }
            catch (Exception ex)
            {
                _logger.AddEntry($"Ошибка {ex.Message} при поиске свойства {propertyName} в TbkSettingsValue");
                ImportResult = ImportResult.ERROR;
            }

            _propertySettingToAction.Add(propertyName, action);

            return action;
        }

        /// <summary>
        /// Opens each project file, drops those that fail to open or have no serial number, and
        /// resolves the meter for each of the rest, possibly through dialogs. isApplyToAll and
        /// whatToApply carry the user's choice from one project to the next. Kept projects are
        /// returned in input order, each paired with its file name.
        /// </summary>
        private List<ImportProjectFileDto> CheckMeterAndAddressExistence(IList<string> projectsNames)
        {
            var isApplyToAll = false;
            var whatToApply = ImportDialogResult.NONE;
            var metersWithProject = new List<ImportProjectFileDto>();
            foreach (var projectsName in projectsNames)
            {
                ProjectFileDTO projectFileDataTransferObject;
                try
                {
                    // A file that fails to open is logged, sets ERROR and is left out, while the
                    // remaining files are still read.
                    projectFileDataTransferObject = projectManager.OpenFileProject(projectsName);
                }
                catch (Exception ex)
                {
                    NLogDebug.WriteLine("Error OpenProject exception:  " + ex.Message);
                    NLogDebug.WriteLine(ex.StackTrace);

                    _logger.AddEntry("При чтении проекта " + projectsName + " возникла ошибка");
                    ImportResult = ImportResult.ERROR;

                    continue;
                }

                if (String.IsNullOrEmpty(GetSerialNumberFromProject(projectFileDataTransferObject)))
                {
                    _logger.AddEntry("ОШИБКА: в проекте  " + projectsName + " не указан серийный номер! Импорт этого проекта не будет произведен.");
                    ImportResult = ImportResult.ERROR;
                    continue;
                }

                var foundMeter = CheckMeterAndAddress(projectFileDataTransferObject, ref isApplyToAll, ref whatToApply);

                // A project is kept if its meter exists or the choice is not SKIP_PROJECT. If the
                // dialog was closed without confirming, the choice stays NONE and the project is
                // still kept without a meter. FillMeterValuesAndEvents then finds no meter and
                // skips it.
                if (foundMeter != null || whatToApply != ImportDialogResult.SKIP_PROJECT)
                {
                    metersWithProject.Add(new ImportProjectFileDto(projectFileDataTransferObject, projectsName));
                }

                // Without apply-to-all the choice is cleared after each project, so the next
                // unknown meter asks again; with it, the same choice is reused for every later
                // project.
                if (!isApplyToAll)
                {
                    whatToApply = ImportDialogResult.NONE;
                }
            }

            return metersWithProject;
        }

        /// <summary>
        /// Returns the existing meter when serial number, module and series match one. Otherwise it
        /// takes a choice from the dialog or from apply-to-all, and then creates a default address,
        /// lets the user enter one, or skips the project. A NONE choice falls through and returns a
        /// null meter.
        /// </summary>
        private Meter CheckMeterAndAddress(ProjectFileDTO project, ref bool isApplyToAll, ref ImportDialogResult whatToApply)
        {
            var meter = _meterRepository.FindBySerialNumberAndModuleAndSeries(GetSerialNumberFromProject(project),
                GetModuleFromProject(project),
                GetSeriesNumberFromProject(project));

            if (meter != null)
            {
                return meter;
            }

            _logger.AddEntry($"Счетчик с серийным номером {GetSerialNumberFromProject(project)} не найден.");

            // A default name is computed for each missing meter from the suffix
            // PointRegistryViewModel derives from the address repository; it is passed to the
            // dialog and used for the new address.
            var newAddressName = PointRegistryViewModel.GetNewAddressSuffixNumber(_addressRepository);
            var defaultAddressName = "Новый адрес " + newAddressName;
            if (!isApplyToAll)
            {
                AskWhatToApply(project, defaultAddressName, ref isApplyToAll, ref whatToApply);
            }

            if (whatToApply == ImportDialogResult.CREATE_DEFAULT_ADDRESS)
            {
                // Exceptions on this path are not caught in this class and reach the caller of
                // ReadProjectsWithMeterAndAddressCheck.
                meter = CreateDefaultAddressForMeter(project, defaultAddressName);
            }
            else if (whatToApply == ImportDialogResult.CREATE_MANUAL_ADDRESS)
            {
                try
                {
                    meter = CreateManualAddress(project, defaultAddressName);
                }
                catch (Exception ex)
                {
                    NLogDebug.Write(ex.Message);
                    NLogDebug.Write(ex.StackTrace);

                    _logger.AddEntry($"Не удалось создать адрес, проект будет пропущен!\n");
                    // Setting SKIP_PROJECT makes the caller drop the project; when apply-to-all is
                    // on, this choice then stays in force for the following projects too.
                    whatToApply = ImportDialogResult.SKIP_PROJECT;
                    return null;
                }
            }
            else if (whatToApply == ImportDialogResult.SKIP_PROJECT)
            {
                return null;
            }

            return meter;
        }

        /// <summary>
        /// The dialog lives in its own method, so a known meter is checked without loading WPF.
        /// </summary>
        private void AskWhatToApply(ProjectFileDTO project, string defaultAddressName, ref bool isApplyToAll, ref ImportDialogResult whatToApply)
        {
            var dialog = new ImportDialogView(defaultAddressName, GetSerialNumberFromProject(project));
            // ShowDialog blocks until the dialog closes. Only a true result copies the chosen
            // action and the apply-to-all flag, so closing the dialog otherwise leaves both
            // unchanged.
            var dialogResult = dialog.ShowDialog();

            if (dialogResult.GetValueOrDefault())
            {
                whatToApply = dialog.Result;
                isApplyToAll = dialog.IsApplyToAll;
            }
        }

        /// <summary>
        /// Builds the meter from the project, then opens the registry form with a pre-filled
        /// address. The address saved there, captured in CreatedAddress, supplies the Id for the
        /// meter and for a new empty device. The device is saved before the meter so the meter can
        /// point at its Id.
        /// </summary>
        private Meter CreateManualAddress(ProjectFileDTO project, string defaultAddressName)
        {
            var meter = GetMeterFromProject(project);

            var address = new Address();
            address.City = defaultAddressName;
            // Cleared before the form opens, so an address saved for an earlier project cannot be
            // reused here.
            CreatedAddress = null;
            OpenPointRegistryForm(address);

            // CreatedAddress is set only by the registry form's OnSave handler. If the form closes
            // without saving, it stays null. Null throws here, and
            // CheckMeterAndAddress turns that into a skipped project.
            meter.AddressId = CreatedAddress.Id;
            meter.Address = CreatedAddress;

            var device = Device.GetEmpty();
            device.AddressId = CreatedAddress.Id;
            device.Address = address;
            device = _deviceRepository.Save(device);

            meter.DeviceId = device.Id;
            meter.Device = device;

            return _meterRepository.Save(meter);
        }

        /// <summary>
        /// Saves a new address whose City is the default name, then an empty device pointing at it,
        /// then the meter pointing at both. Each save's returned object is used, so Ids assigned by
        /// the repository flow into the next step.
        /// </summary>
        private Meter CreateDefaultAddressForMeter(ProjectFileDTO project, string defaultAddressName)
        {
            var address = new Address();
            address.City = defaultAddressName;
            address = _addressRepository.Save(address);

            var device = Device.GetEmpty();
            device.AddressId = address.Id;
            device.Address = address;
            device = _deviceRepository.Save(device);

            var meter = GetMeterFromProject(project);
            meter.AddressId = address.Id;
            meter.DeviceId = device.Id;
            meter.Device = device;
            meter = _meterRepository.Save(meter);

            return meter;
        }

        /// <summary>
        /// Builds an unsaved meter from project fields. NetworkAddress and ComSpeed go through
        /// int.Parse and throw FormatException when not numeric. Model is the module description,
        /// ModelType the raw module name, and every value-required flag is set to true.
        /// </summary>
        private Meter GetMeterFromProject(ProjectFileDTO project)
        {
            var meter = Meter.GetEmpty();
            meter.Number = GetSerialNumberFromProject(project);
            meter.NetworkAddress = int.Parse(project.NetworkAddress);
            meter.BaudRate = int.Parse(project.ComSpeed);
            meter.Model = GetModuleName(project.ModuleName);
            meter.ModelType = project.ModuleName;
            meter.Series = GetSeriesNumberFromProject(project);
            meter.HourValueRequired = true;
            meter.DayValueRequired = true;
            meter.MonthValueRequired = true;
            meter.CurrentValueRequired = true;
            meter.EventsRequired = true;
            meter.IntervalValueRequired = true;

            return meter;
        }

        /// <summary>
        /// Prefers the serial-number parameter when it is present: a 4-character string has its two
        /// 2-character halves swapped, so "1234" becomes "3412". Any other length, or a missing
        /// parameter, falls back to project.SerialNumber, and a null there becomes an empty string,
        /// which callers treat as no serial number.
        /// </summary>
        private string GetSerialNumberFromProject(ProjectFileDTO project)
        {
            if (!project.ParamAddressToValueMap.ContainsKey(Tbk100Consts.SerialNumberAddress))
            {
                return project.SerialNumber ?? string.Empty;
            }

            var serialNumber = project.ParamAddressToValueMap[Tbk100Consts.SerialNumberAddress];

            if (serialNumber != null && serialNumber.Length == 4)
            {
                var part1 = serialNumber.Substring(2, 2);
                var part2 = serialNumber.Substring(0, 2);
                return part1 + part2;
            }

            return project.SerialNumber ?? string.Empty;
        }

        private string GetModuleFromProject(ProjectFileDTO project)
        {
            return project.ModuleName ?? string.Empty;
        }

        /// <summary>
        /// Applies the same halves swap as the serial number to a 4-character series parameter.
        /// Without the parameter it returns project.Series as it is; with a parameter of another
        /// length it returns an empty string. The result is part of the meter lookup key in both
        /// reading and import.
        /// </summary>
        private string GetSeriesNumberFromProject(ProjectFileDTO project)
        {
            if (!project.ParamAddressToValueMap.ContainsKey(Tbk100Consts.SeriesNumberAddress))
            {
                return project.Series;
            }

            var series = project.ParamAddressToValueMap[Tbk100Consts.SeriesNumberAddress];

            if (series != null && series.Length == 4)
            {
                var part1 = series.Substring(2, 2);
                var part2 = series.Substring(0, 2);
                return part1 + part2;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the description from the module's configuration, or an empty string when no
        /// configuration is found for the module.
        /// </summary>
        public string GetModuleName(string moduleHex)
        {
            var config = Tbk100SupportedModules.GetConfigurationList(moduleHex);
            if (config != null) return config.ModuleDescription;
            return "";
        }

        /// <summary>
        /// Shows the point registry form modally for the given address. The only link back is the
        /// OnSave handler, which stores the saved address in CreatedAddress, so after ShowDialog
        /// returns that property shows whether anything was saved.
        /// </summary>
        private void OpenPointRegistryForm(Address address)
        {
            var viewModel =
                PointRegistryViewModel.CreateWithOnlyAddress(_addressRepository, _meterRepository, _deviceRepository,
                    CreatePointRegistryViewConfiguration(), address, true);

            var pointRegistryVieW = new PointRegistryView(viewModel);
            pointRegistryVieW.OnSave += (s, args) =>
            {
                OnPointRegistrySave(viewModel, s);
            };

            pointRegistryVieW.ShowDialog();
        }

        private void OnPointRegistrySave(PointRegistryViewModel pointRegistryViewModel, object sender)
        {
            CreatedAddress = pointRegistryViewModel.EditedAddress.Address;
        }

        /// <summary>
        /// Written by OnPointRegistrySave and cleared by CreateManualAddress before each form is
        /// opened.
        /// </summary>
        public Address CreatedAddress { get; set; }

        /// <summary>
        /// Restricts the form to four data-transfer device types and pre-fills meter defaults:
        /// model "ТБК 100", network address 1 and timeout 1000. It turns on every value type and
        /// lists the meter properties the form offers.
        /// </summary>
        private static PointRegistryViewConfiguration CreatePointRegistryViewConfiguration()
        {
            var pointRegistryViewConfiguration = new PointRegistryViewConfiguration
            {
                AllowedDeviceModelTypes = new ObservableCollection<DataTransferDeviceModelType>
                {
                    DataTransferDeviceModelType.ETHERNET_CONVERTER,
                    DataTransferDeviceModelType.CSD,
                    DataTransferDeviceModelType.SERIAL,
                    DataTransferDeviceModelType.GSM_MODEM
                },
                DefaultMeterModel = "ТБК 100",
                DefaultNetworkAddress = 1,
                DefaultTimeout = 1000,
                HourValueRequired = true,
                DayValueRequired = true,
                MonthValueRequired = true,
                CurrentValueRequired = true,
                EventsRequired = true,
                IntervalValueRequired = true,
            };

            var listProperties = new List<KeyValueCode>
            {
                new KeyValueCode("Наименование потребителя", "", "ConsumerName"),
                new KeyValueCode("№ договора теплоснабжения", "", "HeatSupplyContractNum"),
                new KeyValueCode("Объект теплоснабжения", "", "HeatSupplyObject"),
                new KeyValueCode("Адрес объекта теплоснабжения", "", "HeatSupplyAddress"),
                new KeyValueCode("Договорные нагрузки", "", "ContractLoads"),
                new KeyValueCode("Характеристика системы", "", "SystemCharacteristics"),
                new KeyValueCode("Расчетная формула", "", "CalculationFormula"),
                new KeyValueCode("Тип тепловычислителя", "", "HeatMeterType"),
                new KeyValueCode("Ответственный представитель потребителя", "", "ResponsibleConsumerRepresentative")
            };

            pointRegistryViewConfiguration.AllowedMeterProperties = listProperties;
            return pointRegistryViewConfiguration;
        }
    }
}
