/*
 * Polls one device over a TbkDevice link, reading its identity, current values, settings, event
 * records and period archives, then storing them in ArchiveDeviceData and passing them to
 * DataCollectListener. OpenDevice must run first: it checks the device identity against the stored
 * Meter, picks the configuration list by model and fills DeviceState, and the loaders rely on
 * both. The loaders walk the configuration items and read through wrappers that retry and share
 * one bad-answer counter. They map each value onto a TbkValue or TbkSettingsValue property whose
 * name matches the item's Name, using cached setter delegates. For archives, LoadValues picks
 * between one request per parameter and requests that cover many parameters, based on version
 * bytes read from the device.
 */
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.Entities.Utils;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.Common;
using Welnolin.Common.Enums;
using Welnolin.M2M.Base.ArchiveProtocols.Base;
using Welnolin.M2M.Base.DataTransfers;
using Welnolin.M2M.Base.Protocols.Base;
using Welnolin.M2M.Base.Protocols.Base.Exceptions;
using Welnolin.M2M.Tbk.ArchiveProtocols.Tbk.Configuration;
using Welnolin.M2M.Tbk.ArchiveStatus.Converter;
using Welnolin.M2M.Tbk.TbkProtocol;
using Welnolin.M2M.Tbk.TbkProtocol.Configuration;
using Welnolin.M2M.Tbk.TbkProtocol.Exceptions;
using Welnolin.Programs.Tbk.TbkDispatcher.Entities;
using Welnolin.Programs.Tbk.TbkService.TbkProject.Imp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;

namespace Welnolin.M2M.Tbk.ArchiveProtocols.Tbk
{
    /// <summary>
    /// One instance is bound to one meter and one TbkDevice. It keeps the delegate caches,
    /// configuration list and progress value between calls, so loaders called later on the same
    /// instance depend on what OpenDevice set.
    /// </summary>
    public class TbkArchiveProtocolDevice : ArchiveProtocolDevice
    {
        /// <summary>
        /// Cache from TbkValue property name to setter delegate, filled lazily by GetAction. Names
        /// that could not be bound are stored with a null delegate, so the lookup and its log line
        /// happen once per name per instance.
        /// </summary>
        private readonly Dictionary<string, Action<TbkValue, double?>> _propertyToAction = new Dictionary<string, Action<TbkValue, double?>>();
        /// <summary>
        /// Same cache for TbkSettingsValue, filled by GetSettingAction with the same
        /// null-on-failure rule.
        /// </summary>
        private readonly Dictionary<string, Action<TbkSettingsValue, string>> _propertySettingToAction = new Dictionary<string, Action<TbkSettingsValue, string>>();
        private IDataTransfer _dataTransfer;
        /// <summary>
        /// Set by OpenDevice from the model code; LoadCurrent, LoadSettings and both archive
        /// schemes read only the items it lists.
        /// </summary>
        protected TBK100ConfigurationList _tBK100ConfigurationList;
        /// <summary>
        /// Every device read and write in this class goes through this object, which the
        /// constructor builds over the same transfer.
        /// </summary>
        protected TbkDevice _tbkDevice;
        /// <summary>
        /// Running progress in percent, shared by all loaders. Each loader resets it to 0 and
        /// advances it through UpdateProgressBar.
        /// </summary>
        private double _progressPercentage;

        /// <summary>
        /// The stored meter record. OpenDevice compares its ModelType, Number and Series with the
        /// device, LoadValues falls back from its ModelType, and listener notifications carry it.
        /// </summary>
        protected Welnolin.Base.Dispatcher.Entities.Meter Meter { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="dataTransfer"></param>
        /// <param name="meter"></param>
        public TbkArchiveProtocolDevice(IDataTransfer dataTransfer, Welnolin.Base.Dispatcher.Entities.Meter meter)
        {
            _dataTransfer = dataTransfer;
            // DeviceAddress and Timeout below read and write this device's settings directly; no
            // copy is kept here.
            _tbkDevice = new TbkDevice(dataTransfer);
            this.Meter = meter;
        }

        /// <summary>
        /// Сетевой адрес
        /// </summary>
        public byte DeviceAddress
        {
            get { return _tbkDevice.NetworkDeviceAddress.Value; }
            set { _tbkDevice.NetworkDeviceAddress = value; }
        }

        public int Timeout
        {
            get { return _tbkDevice.DeviceTimeout.Value; }
            set { _tbkDevice.DeviceTimeout = value; }
        }

        /// <summary>
        /// This and the next three pass-through members check cancellation before touching the
        /// link, so a cancelled poll stops there. Unlike ReadValue they neither retry nor update
        /// the bad-answer counter.
        /// </summary>
        public override byte[] ReadByteArrValue(string deviceParameterKey)
        {
            _cancellationToken.Token.ThrowIfCancellationRequested();
            return _tbkDevice.ReadByteArrValue(deviceParameterKey);
        }

        public override byte[] ReadMemoryValue(string deviceParameterKey, int startIndex, int size)
        {
            _cancellationToken.Token.ThrowIfCancellationRequested();
            return _tbkDevice.ReadMemoryValue(deviceParameterKey, startIndex, size);
        }

        public override byte[][] ReadArray(string deviceParameterKey, int startIndex, int size, int Length, Action<int, byte[]> callbackOnIndexReaded = null, System.Threading.CancellationTokenSource cancellationTokenSource = null)
        {
            _cancellationToken.Token.ThrowIfCancellationRequested();
            return _tbkDevice.ReadArray(deviceParameterKey, startIndex, size, Length, null, null);
        }

        public override bool WriteValue(string paramKey, byte[] value)
        {
            _cancellationToken.Token.ThrowIfCancellationRequested();
            return _tbkDevice.WriteValue(paramKey, value);
        }

        /// <summary>
        /// Если True, то устройство можно опрашивать
        /// </summary>
        protected override bool CanOpenDevice()
        {
            // Always true, so this check never stops the base class from polling.
            return true;
        }

        /// <summary>
        /// Действия при запуске устройства
        /// </summary>
        protected override bool OpenDevice()
        {
            // Identity is checked in a fixed order: model, serial number, series, then clock and
            // device state. A failed read or a mismatch returns false at once, so the later reads
            // are not made.
            try
            {
                bool isModelReaded = false;
                bool isSNSeriesReaded = false;
                bool isDateReaded = false;
                string model = "";
                // A model answer is used only if it has exactly two bytes. The bytes are reversed
                // before hex conversion, so the last byte received comes first in the string.
                byte[] readValue = ReadValue(Tbk100Consts.ModuleNameAddress);
                if (readValue.Length == 2)
                {
                    model = Utils.BytesToHex(readValue.Reverse().ToArray());
                    Log("Модуль: " + model);
                    // A null stored ModelType accepts any model. A different stored value aborts
                    // the poll, so nothing is read from a device other than the one recorded for
                    // this meter.
                    if (Meter.ModelType != null && Meter.ModelType != model)
                    {
                        Log("Устройство сменилось. Опрос отменяется.");
                        return false;
                    }
                    ArchiveDeviceData.ModelType = model;
                    isModelReaded = true;
                }
                else
                {
                    // Any other length ends opening with false, including an empty answer after
                    // all retries. A null answer makes the Length check throw, which the catch
                    // below also turns into false.
                    return false;
                }
                // The serial number is accepted if its hex string has more than one character. It
                // is checked against Meter.Number with the same rule: null accepts anything, while
                // a different value aborts.
                string strSN = Utils.BytesToHex(ReadValue(Tbk100Consts.SerialNumberAddress).Reverse().ToArray());
                if (strSN.Length > 1)
                {
                    isSNSeriesReaded = true;
                    Log("SN: " + strSN);
                    if (Meter.Number != null && Meter.Number != strSN)
                    {
                        Log("Устройство сменилось. Опрос отменяется.");
                        return false;
                    }
                    ArchiveDeviceData.SerialNumber = strSN;
                }
                else
                {
                    return false;
                }
                // The series follows the same pattern against Meter.Series. It sets the same flag
                // as the serial number, so that flag records both reads.
                string strSeries = Utils.BytesToHex(ReadValue(Tbk100Consts.SeriesNumberAddress).Reverse().ToArray());

                if (strSeries.Length > 1)
                {
                    isSNSeriesReaded = true;
                    Log("Серия: " + strSeries);
                    if (Meter.Series != null && Meter.Series != strSeries)
                    {
                        Log("Устройство сменилось. Опрос отменяется.");
                        return false;
                    }
                    ArchiveDeviceData.Series = strSeries;
                }
                else
                {
                    return false;
                }
                // Must come after the model is known. Nothing below checks whether a list was
                // found, and the loaders use it without a check.
                _tBK100ConfigurationList = Tbk100SupportedModules.GetConfigurationList(model);
                // Opening fails when the device clock cannot be read; the date is only logged
                // here.
                DateTime? deviceDate = ReadDeviceDateTime();
                if (deviceDate != null)
                {
                    Log("Дата на приборе: " + deviceDate.Value.ToString("yyyy-MM-dd HH:mm:ss"));
                    isDateReaded = true;
                }
                else
                {
                    return false;
                }
                // A new state object is created on every open and filled by the device. Each of
                // the four fields below is copied as soon as it is present, even if opening then
                // fails because another one is missing.
                DeviceState = new TbkDeviceState();
                _tbkDevice.RefreshDeviceState(DeviceState);
                if (DeviceState.CheckoutHour.HasValue)
                {
                    ArchiveDeviceData.CheckoutHour = DeviceState.CheckoutHour.Value;
                }

                if (DeviceState.CheckoutDay.HasValue)
                {
                    ArchiveDeviceData.CheckoutDay = DeviceState.CheckoutDay.Value;
                }

                if (DeviceState.ReadCurrentDateTimeStamp.HasValue)
                {
                    ArchiveDeviceData.ReadCurrentDateTimeStamp = DeviceState.ReadCurrentDateTimeStamp.Value;
                }

                if (DeviceState.ReadedCurrentDate.HasValue)
                {
                    ArchiveDeviceData.ReadedCurrentDate = DeviceState.ReadedCurrentDate.Value;
                }

                // The three flags are already true by this point because of the early returns, so
                // the result depends on whether all four state fields came back.
                return isModelReaded && isSNSeriesReaded && isDateReaded && DeviceState.CheckoutHour.HasValue && DeviceState.CheckoutDay.HasValue && DeviceState.ReadCurrentDateTimeStamp.HasValue && DeviceState.ReadedCurrentDate.HasValue;
            }
            catch (Exception ex)
            {
                // Any exception becomes false instead of propagating. This covers
                // DeviceAccessException, ManyBadAnswerTogetherException and cancellation, and each
                // is reported through Warn.
                Warn(ex);
            }
            return false;
        }

        /// <summary>
        /// Читает значение из памяти устройства
        /// </summary>
        /// <param name="hexStrParamAddress"></param>
        /// <returns>Значение</returns>
        public byte[] ReadValue(string hexStrParamAddress)
        {
            // Makes up to five attempts; an attempt counts as answered only when the array is
            // non-null and non-empty. A TbkDeviceAccessException is not retried: it is rethrown at
            // once, wrapped as DeviceAccessException.
            byte[] answer = new byte[] { };
            var isAnswerRecived = false;
            for (int i = 0; i < 5; i++)
            {
                _cancellationToken.Token.ThrowIfCancellationRequested();
                try
                {
                    answer = _tbkDevice.ReadValue(hexStrParamAddress);
                }
                catch (TbkDeviceAccessException e)
                {
                    throw new DeviceAccessException(e);
                }
                if (answer != null && answer.Length != 0)
                {
                    isAnswerRecived = true;
                    break;
                }
            }
            // The counter changes once per call, not once per attempt. When all five attempts
            // fail, the last null or empty answer is still returned, so callers must check its
            // length.
            CheckBadAnswerCount(isAnswerRecived);
            return answer;
        }

        /// <summary>
        /// Counts consecutive calls whose retries all failed, across ReadValue and both ReadArchive
        /// overloads and ReadIndexArchive. Example: after five failed calls the count is 5; a sixth
        /// makes it 6, which is over 5 and throws. Any answered call resets it to 0.
        /// </summary>
        private void CheckBadAnswerCount(bool isAnswerRecived)
        {
            if (!isAnswerRecived)
            {
                _badRequestsCount++;
                if (_badRequestsCount > 5)
                {
                    throw new ManyBadAnswerTogetherException();
                }
            }
            else
            {
                _badRequestsCount = 0;
            }
        }

        /// <summary>
        /// Читает время на приборе
        /// </summary>
        /// <returns></returns>
        public virtual DateTime? ReadDeviceDateTime()
        {
            // A single attempt with no retry, and it does not touch the bad-answer counter;
            // callers treat null as a failed read.
            _cancellationToken.Token.ThrowIfCancellationRequested();
            return _tbkDevice.ReadDeviceDateTime();
        }

        /// <summary>
        /// Читает архив
        /// </summary>
        public List<TbkDeviceArchive> ReadArchive(string hexStrParamAddress, DateTime dateStart, byte count, int arechiveType)
        {
            // Asks for count records starting at dateStart. It uses the same five-attempt scheme
            // as ReadValue, except that any non-null list counts as an answer, even an empty one.
            _cancellationToken.Token.ThrowIfCancellationRequested();
            List<TbkDeviceArchive> tbkDeviceArchiveList = null;
            var isAnswerRecived = false;
            for (int i = 0; i < 5; i++)
            {
                _cancellationToken.Token.ThrowIfCancellationRequested();
                try
                {
                    tbkDeviceArchiveList = _tbkDevice.ReadArchive(hexStrParamAddress, dateStart, count, arechiveType);
                }
                catch (TbkDeviceAccessException e)
                {
                    throw new DeviceAccessException(e);
                }
                if (tbkDeviceArchiveList != null)
                {
                    isAnswerRecived = true;
                    break;
                }
            }
            CheckBadAnswerCount(isAnswerRecived);
            return tbkDeviceArchiveList;
        }

        /// <summary>
        /// Читает архив
        /// </summary>
        public List<TbkDeviceArchive2> ReadArchive(List<Tbk100ItemInfo> paramAddress, DateTime dateStart, byte count, int arechiveType)
        {
            // The multi-address form of the read above. Addresses are sent in the order of
            // paramAddress, and LoadValuesNew matches the returned entries back to items by their
            // Address.
            _cancellationToken.Token.ThrowIfCancellationRequested();
            List<TbkDeviceArchive2> tbkDeviceArchiveList = null;
            List<string> tbkAdreses = new List<string>();
            foreach (var itemInfo in paramAddress)
            {
                tbkAdreses.Add(itemInfo.Adress);
            }
            var isAnswerRecived = false;
            for (int i = 0; i < 5; i++)
            {
                _cancellationToken.Token.ThrowIfCancellationRequested();
                try
                {
                    tbkDeviceArchiveList = _tbkDevice.ReadArchive(tbkAdreses, dateStart, count, arechiveType);
                }
                catch (TbkDeviceAccessException e)
                {
                    throw new DeviceAccessException(e);
                }
                if (tbkDeviceArchiveList != null)
                {
                    isAnswerRecived = true;
                    break;
                }
            }
            CheckBadAnswerCount(isAnswerRecived);
            return tbkDeviceArchiveList;
        }

        /// <summary>
        /// Читает индексный архив
        /// </summary>
        public TbkDeviceIndexArchive ReadIndexArchive(string hexStrParamAddress, short index)
        {
            // There is no cancellation check before the loop, but each attempt checks. The fixed
            // 0x01 argument is passed on every read, and a null result after five attempts is
            // returned to the caller.
            TbkDeviceIndexArchive deviceIndexArchive = null;
            var isAnswerRecived = false;
            for (int i = 0; i < 5; i++)
            {
                _cancellationToken.Token.ThrowIfCancellationRequested();
                try
                {
                    deviceIndexArchive = _tbkDevice.ReadIndexArchive(hexStrParamAddress, index, 0x01);
                }
                catch (TbkDeviceAccessException e)
                {
                    throw new DeviceAccessException(e);
                }
                if (deviceIndexArchive != null)
                {
                    isAnswerRecived = true;
                    break;
                }
            }
            CheckBadAnswerCount(isAnswerRecived);
            return deviceIndexArchive;
        }

        /// <summary>
        /// Выполняется при закрытии устройства
        /// </summary>
        /// <returns></returns>
        protected override bool CloseDevice()
        {
            // Nothing is held open by this class, so closing only reports success.
            return true;
        }

        #region Текущие значений

        /// <summary>
        /// Вычитывает значения текущих параметров
        /// </summary>
        protected override void LoadCurrent()
        {
            // Works in two passes: every item is read first, then the values are applied. An
            // exception during reading, such as ManyBadAnswerTogetherException, leaves the method
            // before anything is applied, stored or notified.
            var tbkItemInfoToValuesMap = new Dictionary<Tbk100ItemInfo, double?>();
            var itemsInfoLisit = _tBK100ConfigurationList.WherePeriodeType(MeterValueType.CURRENT);
            UpdateProgress(0);
            _progressPercentage = 0;
            foreach (var itemInfo in itemsInfoLisit)
            {
                Log($"Читаю текущие {itemInfo.Name} ");
                // The bytes are reversed before the hex text is parsed as a double. LoadSettings,
                // by contrast, hands the raw bytes to its formatter.
                var bytes = ReadValue(itemInfo.Adress).Reverse().ToArray();
                double? parsedValue = Utils.HexToDouble(Utils.BytesToHex(bytes));
                // Dictionary.Add throws ArgumentException if the same item appears twice in the
                // list, which would end the load.
                tbkItemInfoToValuesMap.Add(itemInfo, parsedValue);
                UpdateProgressBar(itemsInfoLisit.Count);
                UpdateProgress(_progressPercentage);
            }
            UpdateProgress(100);
            var meterValue = new TbkValue();
            foreach (var itemInfo in tbkItemInfoToValuesMap.Keys)
            {
                double? parsedValue = tbkItemInfoToValuesMap[itemInfo];
                // NaN becomes null, so a value that cannot be parsed is stored as missing rather
                // than as NaN.
                if (parsedValue != null && Double.IsNaN(parsedValue.Value))
                {
                    parsedValue = null;
                }
                // Items without a name are still read and counted toward progress, but they set
                // nothing.
                if (!String.IsNullOrEmpty(itemInfo.Name))
                {
                    var setParamterValueAction = GetAction(itemInfo.Name);
                    try
                    {
                        // If GetAction cached null for this name, the call throws
                        // NullReferenceException. The catch logs it and moves on to the next item.
                        setParamterValueAction(meterValue, parsedValue);
                    }
                    catch (Exception e)
                    {
                        Log($"Ошибка {e.Message} при установке {itemInfo.Name} ");
                    }
                }

            }
            // The timestamp comes from an extra clock read. Local machine time is used only when
            // that read returns null.
            DateTime? deviceDateTime = ReadDeviceDateTime();
            meterValue.ValueType = MeterValueType.CURRENT.Value;
            if (deviceDateTime != null)
            {
                meterValue.ReadTimestamp = deviceDateTime.Value;
            }
            else
            {
                meterValue.ReadTimestamp = DateTime.Now;
            }

            ArchiveDeviceData.CurentMeterValue = meterValue;
            // The value is stored in ArchiveDeviceData even when there is no listener; otherwise
            // it is sent as a one-element list.
            DataCollectListener?.notifyMeterValue(Meter, MeterValueType.CURRENT.Value, new List<Welnolin.Base.Dispatcher.Entities.MeterValue>() { meterValue });
        }

        #endregion

        #region Настройки

        /// <summary>
        /// Вычитывает значения настроек
        /// </summary>
        protected override void LoadSettings()
        {
            // Has the same two-pass shape as LoadCurrent. Here each value becomes a string through
            // the item's DataFormat, and the result goes only to the listener, not into
            // ArchiveDeviceData.
            var tbkItemInfoToValuesMap = new Dictionary<Tbk100ItemInfo, string>();
            var itemsInfoLisit = _tBK100ConfigurationList.WherePeriodeType(MeterValueType.SETTINGS);
            UpdateProgress(0);
            _progressPercentage = 0;
            foreach (var itemInfo in itemsInfoLisit)
            {
                Log($"Читаю настройки {itemInfo.Name} ");
                var bytes = ReadValue(itemInfo.Adress);
                // The raw bytes are used without reversal; any byte-order handling is left to
                // TbkParamFormat.
                string parsedValue = new TbkParamFormat(itemInfo.DataFormat).Format(bytes);
                tbkItemInfoToValuesMap.Add(itemInfo, parsedValue);
                UpdateProgressBar(itemsInfoLisit.Count);
                UpdateProgress(_progressPercentage);
            }
            UpdateProgress(100);
            var meterSettingsValue = new TbkSettingsValue();
            foreach (var itemInfo in tbkItemInfoToValuesMap.Keys)
            {
                string parsedValue = tbkItemInfoToValuesMap[itemInfo];
                if (!String.IsNullOrEmpty(itemInfo.Name))
                {
                    var setParamterValueAction = GetSettingAction(itemInfo.Name);
                    try
                    {
                        setParamterValueAction(meterSettingsValue, parsedValue);
                    }
                    catch (Exception e)
                    {
                        Log($"Ошибка {e.Message} при установке {itemInfo.Name} ");
                    }
                }
            }
            // The meter reference and its Id are attached after all properties are set, so Meter
            // must be non-null here.
            meterSettingsValue.Meter = Meter;
            meterSettingsValue.MeterId = Meter.Id;

            DataCollectListener?.notifyMeterSettingValue(meterSettingsValue);
        }

        #endregion

        #region Текущие интегральные архивы

        protected override void LoadCurrentValues(DateTime dateStart, DateTime dateEnd)
        {
        }

        #endregion

        #region Суточные архивы

        protected override void LoadDayValues(DateTime dateStart, DateTime dateEnd)
        {
            // Day, hour and month loads all pass through LoadValues, which picks the read scheme
            // per device.
            LoadValues(dateStart, dateEnd, MeterValueType.DAY);
        }

        #endregion

        #region Нештатные ситуации

        /// <summary>
        /// Вычитываем нештатные ситуации
        /// </summary>
        protected override void LoadEvents(DateTime dateStart, DateTime dateEnd, bool isWinter)
        {
            // The winter address set is the default. A non-winter call replaces all five addresses
            // together, so date, time and code reads always come from the same set.
            var deepAddress = Tbk100Consts.WinterEmergencyDeep;
            var dateTimeAddress = Tbk100Consts.WinterEmergencyEventDate;
            var timeAddress = Tbk100Consts.WinterEmergencyEventTime;
            var event1Address = Tbk100Consts.WinterEmergencyEvent1;
            var event2Address = Tbk100Consts.WinterEmergencyEvent2;
            if (!isWinter)
            {
                // For a model code starting with '9', only progress is set and the method returns.
                // ArchiveDeviceData.MeterEvents is left unchanged because the finally block below
                // is never entered.
                if (this.ArchiveDeviceData.ModelType[0] == '9')
                {
                    UpdateProgress(100);
                    //в Свет-9 нет летних событий
                    return;
                }
                //если зима, тогда используем адреса зимы, иначе используем адреса лета
                deepAddress = Tbk100Consts.SummerEmergencyDeep;
                dateTimeAddress = Tbk100Consts.SummerEmergencyEventDate;
                timeAddress = Tbk100Consts.SummerEmergencyEventTime;
                event1Address = Tbk100Consts.SummerEmergencyEvent1;
                event2Address = Tbk100Consts.SummerEmergencyEvent2;
            }
            var result = new List<MeterEvent>();
            int deep = 0;

            Log($"Читаю глубину архива нештатных ситуаций {deepAddress}");
            // Only a two-byte answer is used, read by BitConverter as an unsigned 16-bit depth in
            // the machine's byte order. Any other length keeps the depth at 0, so no record is
            // read and MeterEvents ends up as an empty list.
            var readDataDeep = ReadValue(deepAddress);
            if (readDataDeep.Length == 2)
            {
                deep = BitConverter.ToUInt16(readDataDeep, 0);
            }
            Log($"Глубина архива нештатных ситуаций = {deep}");
            // The value is used only when no event read timestamp is stored yet. In that case it
            // becomes the device's current time from the DeviceState that OpenDevice filled.
            DateTime lastEventReadDate = DateTime.Now;
            if (ArchiveDeviceData.MeterEventsLastReadTimeStamp == null)
            {
                //ставим дату последнего чтения нештатных ситуаций из базы, на дату последнего чтения событий с прибора                    
                lastEventReadDate = (DateTime)DeviceState.CurrentDateTime;
                Debug.WriteLine("событие " + lastEventReadDate);
            }

            // Events are collected twice: result keeps all of them for ArchiveDeviceData, while
            // this list holds the batch not yet passed to the listener.
            List<MeterEvent> temporyCollection = new List<MeterEvent>();
            _progressPercentage = 0;
            UpdateProgress(0);
            try
            {
                int index = 0;
                // Records are scanned by index from 0. Each record costs two reads for its date
                // and time and two for its codes, plus two more for the previous record's codes
                // when i is above 0.
                for (int i = 0; i < deep; i++)
                {
                    UpdateProgressBar(deep);
                    UpdateProgress(_progressPercentage);
                    Log($"Читаю событие {index + 1}");
                    var event1DataLast = ReadIndexArchive(dateTimeAddress, (short)i);
                    var event2DataLast = ReadIndexArchive(timeAddress, (short)i);
                    // A record is skipped here only when both reads are null. If just one is null,
                    // the parse below throws on its Data and the catch skips the record.
                    if (event1DataLast == null && event2DataLast == null)
                    {
                        Log($"Ошибка: Не получилось прочитать событие {index + 1}. Иду дальше");
                        continue;
                    }
                    DateTime DATETIME = DateTime.MinValue;
                    try
                    {
                        DATETIME = TbkDevice.ParseToDateTimeFormat1(event1DataLast.Data, event2DataLast.Data);// Оптимизация не совмеcтимая с другими
                        // Sets the first-ever timestamp once. It becomes the device time if that
                        // is not after dateEnd, or else dateEnd once a record at or before dateEnd
                        // is seen. If neither holds, it stays null and later records may set it.
                        // This runs even for records skipped just below.
                        if (ArchiveDeviceData.MeterEventsLastReadTimeStamp == null)
                        {
                            //проверить ряд
                            if (lastEventReadDate <= dateEnd)
                            {
                                ArchiveDeviceData.MeterEventsLastReadTimeStamp = lastEventReadDate;
                                Debug.WriteLine("lastEventReadDate " + ArchiveDeviceData.MeterEventsLastReadTimeStamp);
                            }
                            else if (DATETIME <= dateEnd) //4 ряд
                            {
                                ArchiveDeviceData.MeterEventsLastReadTimeStamp = dateEnd;
                                Debug.WriteLine("dateEnd " + ArchiveDeviceData.MeterEventsLastReadTimeStamp);
                            }
                        }
                        // Records before dateStart are passed over. The first record after dateEnd
                        // ends the scan, so records at higher indexes are never read.
                        if (DATETIME < dateStart) //3 ряд
                        {
                            Debug.WriteLine("next event by dateStart");
                            continue;
                        }
                        else if (DATETIME > dateEnd) //4 ряд
                        {
                            Debug.WriteLine("exit from cycle by dateEnd");
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        // A record is skipped only when the date parse itself failed; if the date
                        // was already parsed, processing goes on with it.
                        if (DATETIME == DateTime.MinValue)
                        {
                            Log($"Ошибка: Не получилось прочитать событие {index + 1}. Иду дальше");
                            index++;
                            continue;
                        }
                    }

                    var event1Data = ReadIndexArchive(event1Address, (short)i);
                    var event2Data = ReadIndexArchive(event2Address, (short)i);
                    // Only a missing first code skips the record here. A missing second code makes
                    // the converter call below throw, and that catch skips the record.
                    if (event1Data == null)
                    {
                        Log($"Ошибка: Не получилось прочитать событие {index + 1}. Иду дальше");
                        index++;
                        continue;
                    }
                    // The previous record is read too, since the status conversion compares the
                    // current event codes with the previous ones; the first record has none.
                    var event1DataPrev = i > 0 ? ReadIndexArchive(event1Address, (short)(i - 1)) : null;
                    var event2DataPrev = i > 0 ? ReadIndexArchive(event2Address, (short)(i - 1)) : null;
                    string message = "";
                    try
                    {
                        // The previous codes are null for index 0, and the model type is passed so
                        // the converter can take the device variant into account.
                        message = ArchiveStatusConverter.GetWarningAndEmergencyStatus(event1Data.Data, event2Data.Data, event1DataPrev?.Data, event2DataPrev?.Data, ArchiveDeviceData.ModelType);
                    }
                    catch (Exception e)
                    {
                        // A record whose codes cannot be converted is traced and left out of both
                        // result and the batch.
                        System.Diagnostics.Trace.WriteLine(DateTime.Now.ToString());
                        System.Diagnostics.Trace.WriteLine(e.Message);
                        System.Diagnostics.Trace.WriteLine(e.StackTrace);
                        index++;
                        continue;
                    }
                    string messageDetailsDescription = $"Код события 1: {Utils.BytesToHex(event1Data.Data)}, код события 2:{Utils.BytesToHex(event2Data.Data)}";

                    // Each event stores its own codes, date and index. CurrentIndex is the record
                    // index i, while the logs use the separate index counter.
                    var metterEventDetailsList = new List<KeyValueCode>
                    {
                        new KeyValueCode("CurrentEvent1", Utils.BytesToHex(event1Data.Data), event1Address),
                        new KeyValueCode("CurrentEvent2", Utils.BytesToHex(event2Data.Data), event2Address),
                        new KeyValueCode("CurrentEventDateTime", DATETIME.ToString("yyyy.MM.dd HH:mm:ss"), dateTimeAddress),
                        new KeyValueCode("CurrentIndex", i.ToString(), "CurrentIndex")
                    };

                    var metterEvent = new MeterEvent
                    {
                        ReadTimestamp = DATETIME,
                        Message = message,
                        DetailsDescription = messageDetailsDescription,
                        PropertiesList = metterEventDetailsList,
                        IsWinter = isWinter
                    };
                    temporyCollection.Add(metterEvent);
                    result.Add(metterEvent);

                    // Every tenth collected event, the batch goes to the listener and a new list
                    // replaces it, so a list that has been handed over is never added to again.
                    if (temporyCollection.Count == 10)
                    {
                        DataCollectListener?.notifyMeterEvent(Meter, temporyCollection);
                        temporyCollection = new List<MeterEvent>();
                    }

                    // В событии находится время когда оно было распознано, а не то когда произошло, исправляем.
                    if (result.Count > 1)
                    {
                        // The last-but-one event gets this record's codes, date and index appended
                        // after its own four entries. So every event except the final one also
                        // carries the next record's data. It is the same object that result and
                        // any handed-over batch refer to.
                        var meterEvent = result[result.Count - 2];
                        var propertiesList = meterEvent.PropertiesList;
                        propertiesList.Add(new KeyValueCode("CurrentEvent1", Utils.BytesToHex(event1Data.Data), event1Address));
                        propertiesList.Add(new KeyValueCode("CurrentEvent2", Utils.BytesToHex(event2Data.Data), event2Address));
                        propertiesList.Add(new KeyValueCode("CurrentEventDateTime", DATETIME.ToString("yyyy.MM.dd HH:mm:ss"), dateTimeAddress));
                        propertiesList.Add(new KeyValueCode("CurrentIndex", i.ToString(), "CurrentIndex"));
                        meterEvent.PropertiesList = propertiesList;
                    }
                    // The counter moves on only for records that reach this point or leave through
                    // the paths that increment it. Records skipped by the both-null, before-start
                    // and after-end checks do not advance it.
                    index++;
                }
                // If records existed but none fell in range and no timestamp was set during the
                // scan, the timestamp becomes dateEnd.
                if (deep > 0 && result.Count == 0)
                {
                    //проверить ряд
                    if (ArchiveDeviceData.MeterEventsLastReadTimeStamp == null)
                    {
                        ArchiveDeviceData.MeterEventsLastReadTimeStamp = dateEnd;
                        Debug.WriteLine("fater all Events " + ArchiveDeviceData.MeterEventsLastReadTimeStamp);
                    }
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(DateTime.Now.ToString());
                System.Diagnostics.Trace.WriteLine(e.Message);
                System.Diagnostics.Trace.WriteLine(e.StackTrace);
                // The exception is traced and rethrown; the finally block below still flushes the
                // batch and stores the results.
                throw e;
            }
            finally
            {
                // Only the non-winter pass sets progress to 100 here.
                if (!isWinter)
                    UpdateProgress(100);
                //Запись в базу данных
                if (temporyCollection.Count > 0)
                {
                    // Events left over from an unfinished batch of ten are sent. MeterEvents then
                    // receives everything collected, also when the scan ended by exception.
                    DataCollectListener?.notifyMeterEvent(Meter, temporyCollection);
                    temporyCollection = new List<MeterEvent>();
                }
                ArchiveDeviceData.MeterEvents = result;
            }
        }

        private List<TbkDeviceIndexArchive> ReadEventsArchive(List<string> addresses, int eventsStartIndex, int eventsEndIndex)
        {
            var res = new List<TbkDeviceIndexArchive>();
            int i = eventsStartIndex;
            try
            {
                for (; i <= eventsEndIndex; i++)
                {
                    _cancellationToken.Token.ThrowIfCancellationRequested();
                    foreach (var address in addresses)
                    {
                        Log($"Читаю индексный архив {address} по индексу {i.ToString()}");
                        try
                        {
                            var deviceIndexArchive = ReadIndexArchive(address, (short)i);
                            if (deviceIndexArchive != null && Utils.BytesToHex(deviceIndexArchive.Data) != "FFFFFFFF")
                            {
                                res.Add(deviceIndexArchive);
                            }
                        }
                        catch (TbkDeviceAccessException)
                        {
                            Log($"Ошибка: нет доступа для чтения индексного архива {address} по индексу {i.ToString()}");
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            return res;
        }

        protected override void LoadEvents(int deep)
        {
        }

        #endregion

        #region Часовые архивы

        protected override void LoadHourValues(DateTime dateStart, DateTime dateEnd)
        {
            LoadValues(dateStart, dateEnd, MeterValueType.HOUR);
        }

        #endregion

        #region Помесячные архивы

        protected override void LoadMonthValues(DateTime dateStart, DateTime dateEnd)
        {
            LoadValues(dateStart, dateEnd, MeterValueType.MONTH);
        }

        #endregion

        #region Интервальные архивы

        protected override void LoadIntervalValues(DateTime dateStart, DateTime dateEnd)
        {
            // Interval archives start at the next interval boundary on or after dateStart, and
            // they end at the same dateEnd.
            dateStart = CorrectDateStartByInterval(dateStart);
            LoadValues(dateStart, dateEnd, MeterValueType.INTERVAL);
        }

        private DateTime CorrectDateStartByInterval(DateTime dateStart)
        {
            // The interval code is read from the device on every call and turned into a length in
            // seconds.
            string hexTetradaInterval = Utils.BytesToHex(ReadValue(Tbk100Consts.Interval));
            int interval = IntervalTypeMethods.GetIntervalByCode(hexTetradaInterval);
            Log($"Текущий интервал {interval} сек.");
            // Only the time of day is used, so boundaries are counted from midnight.
            TimeSpan timeDifference = new TimeSpan(dateStart.Hour, dateStart.Minute, dateStart.Second);
            // Example: interval 300 s and start 10:07:30. 36450 % 300 = 150, and (300 - 150) % 300
            // = 150, so the start moves to 10:10:00. A start already on a boundary gives (300 - 0)
            // % 300 = 0 and stays as it is.
            dateStart = dateStart.AddSeconds((interval - timeDifference.TotalSeconds % interval) % interval);
            Log($"Дата начала опроса интервальных архивов скорректирована на {dateStart.ToString("yyyy.MM.dd HH:mm:ss")} с учётом текущего интервала.");
            return dateStart;
        }

        #endregion

        #region Общие архивы

        private bool LoadValues(DateTime dateStart, DateTime dateEnd, MeterValueType periodeType)
        {
            // If the reads below fail, these defaults lead to the old scheme: an empty model
            // matches neither pattern and a zero flag is not the high bit.
            int isOldOrNew = 0;
            int po_ver = 0;
            string model = "";
            try
            {
                // Masks the high bit of the fourth byte, so the value is either 0 or 0b10000000.
                // An answer shorter than four bytes throws IndexOutOfRangeException. That is
                // swallowed by the catch, along with any other exception, including device errors
                // and cancellation.
                isOldOrNew = ReadValue(Tbk100Consts.DifferenceBetweenVersions)[3] & 0b10000000;
                po_ver = ReadValue(Tbk100Consts.VersionOfPO)[0];
                // A new meter has no stored model yet; OpenDevice has read it from the device.
                model = Meter.ModelType ?? ArchiveDeviceData.ModelType;
            }
            catch (Exception)
            {
                //interval or modeltype not exist, use old canzone
            }
            // IsMatch finds the pattern anywhere in the model string. A model containing 80 or 81
            // followed by two word characters, together with a version byte of at most 0x20,
            // forces the old scheme whatever the bit says. If the version read failed, po_ver is 0
            // and this holds for any such model.
            if ((new Regex(@"80\w\w").IsMatch(model) || new Regex(@"81\w\w").IsMatch(model)) && po_ver <= 0x20)
            {                
                return LoadValuesOld(dateStart, dateEnd, periodeType);
            }
            // Otherwise the bit decides: set means requests that cover many parameters, clear
            // means one request per parameter.
            if (isOldOrNew == 0b10000000)
            {
                return LoadValuesNew(dateStart, dateEnd, periodeType);
            }
            else
            {
                return LoadValuesOld(dateStart, dateEnd, periodeType);
            }
        }

        /// <summary>
        /// Вычитывает значения по глубине от dateStart
        /// </summary>
        private bool LoadValuesOld(DateTime dateStart, DateTime dateEnd, MeterValueType periodeType)
        {
            List <Welnolin.Base.Dispatcher.Entities.MeterValue> meterValues = new List <Welnolin.Base.Dispatcher.Entities.MeterValue>();
            // The count of whole periods plus one, so both ends are included. Example: an hour
            // range of 5.5 hours floors to 5, giving 6 records per parameter.
            int amount = GetTotalAmount(dateStart, dateEnd, periodeType) + 1;
            List<Tbk100ItemInfo> itemsInfoLisit = _tBK100ConfigurationList.WherePeriodeType(periodeType);
            int remaining = amount;
            // Up to 20 records per request. The interval, 5 seconds unless the device reports one,
            // is used only to move INTERVAL request dates forward.
            int step = 20;
            int interval = 5;
            try
            {
                interval = IntervalTypeMethods.GetIntervalByCode(Utils.BytesToHex(ReadValue(Tbk100Consts.Interval)));
            }
            catch (DeviceAccessException)
            {
                //interval not exist, use default interval = 5 seconds
            }
            var date = new DateTime(dateStart.Ticks); // клон
            var currentAskDate = date;
            // по какой то причине схема опроса разная
            if (periodeType == MeterValueType.MONTH)
            {
                // Month requests start on the first of the month, day requests at midnight and
                // hour requests on the full hour. INTERVAL keeps dateStart, which
                // LoadIntervalValues has already aligned.
                currentAskDate = new DateTime(date.Year, date.Month, 1, 0, 0, 0, 0);
            }
            else if (periodeType == MeterValueType.DAY)
            {
                currentAskDate = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0, 0);
            }
            else if (periodeType == MeterValueType.HOUR)
            {
                currentAskDate = new DateTime(date.Year, date.Month, date.Day, date.Hour, 0, 0, 0);
            }

            _progressPercentage = 0;
            UpdateProgress(_progressPercentage);

            // Gives the number of progress steps, one per parameter per batch. Example: 3
            // parameters and 45 records give 3 * (45 / 20 + 1) = 9.
            int estimatedIterations = EstimatingNumberReadCommandsForArchiveValueOld(itemsInfoLisit.Count, amount, step);
            try
            {
                while (remaining > 0)
                {
                    // The last batch shrinks to what is left. Example: 45 records are read as 20,
                    // 20 and 5.
                    if (remaining < step)
                    {
                        step = remaining;
                    }
                    Dictionary<Tbk100ItemInfo, List<TbkDeviceArchive>> tbkItemInfoToArchiveItemsMap = new Dictionary<Tbk100ItemInfo, List<TbkDeviceArchive>>();
                    foreach (var itemsInfo in itemsInfoLisit)
                    {
                        Log($"Читаю архив {itemsInfo.Adress} от даты {currentAskDate.ToString("yyyy-MM-dd HH:mm:ss")} интервалов {step}");
                        List<TbkDeviceArchive> archive = new List<TbkDeviceArchive>();
                        // Blocks until MultiReadHelper names this thread as the current one. It
                        // polls every 10 ms and checks cancellation on each pass.
                        while (Welnolin.Common.MultiReadHelper.CurrentlyExecutedThread != System.Threading.Thread.CurrentThread.ManagedThreadId)
                        {
                            _cancellationToken.Token.ThrowIfCancellationRequested();
                            System.Threading.Thread.Sleep(10);
                        }
                        archive = ReadArchive(itemsInfo.Adress, currentAskDate, Convert.ToByte(step), itemsInfo.MeterValueType.Value);
                        // After its read, the thread calls ChangeThread whenever MultiReadHelper
                        // reports that it is not running.
                        if (!MultiReadHelper.IsRunning)
                            MultiReadHelper.ChangeThread();
                        // A parameter whose read failed is left out of this batch's map. Its
                        // property then stays unset in these records, while the other parameters
                        // are still saved.
                        if (archive != null)
                        {
                            tbkItemInfoToArchiveItemsMap.Add(itemsInfo, archive);
                        }
                        else
                            Log($"Ошибка: Не удалось прочитать архив {itemsInfo.Adress} от даты {currentAskDate.ToString("yyyy-MM-dd HH:mm:ss")} интервалов {step}");
                        UpdateProgressBar(estimatedIterations);
                        UpdateProgress(_progressPercentage);
                    }
                    // Each batch is saved and sent to the listener before the next request, with
                    // step as the record count.
                    this.SaveMeterValues(tbkItemInfoToArchiveItemsMap, step, meterValues, periodeType);
                    if (periodeType == MeterValueType.HOUR)
                    {                        
                        currentAskDate = currentAskDate.AddHours(step);
                    }
                    else if (periodeType == MeterValueType.DAY)
                    {
                        currentAskDate = currentAskDate.AddDays(step);
                    }
                    else if (periodeType == MeterValueType.MONTH)
                    {
                        currentAskDate = currentAskDate.AddMonths(step);
                    }
                    else if (periodeType == MeterValueType.INTERVAL)
                    {                        
                        // The date moves forward by the batch size times the interval length in
                        // seconds.
                        currentAskDate = currentAskDate.AddSeconds(step * interval);
                    }
                    remaining -= step;
                }
            }
            finally
            {
                // Runs even on exception or cancellation, so the records saved so far reach the
                // ArchiveDeviceData field matching the period type, and progress ends at 100.
                if (periodeType == MeterValueType.HOUR)
                {
                    ArchiveDeviceData.HourMeterValues = meterValues;
                }
                else if (periodeType == MeterValueType.DAY)
                {
                    ArchiveDeviceData.DayMeterValues = meterValues;
                }
                else if (periodeType == MeterValueType.MONTH)
                {
                    ArchiveDeviceData.MonthMeterValues = meterValues;
                }
                else if (periodeType == MeterValueType.CURRENT)
                {
                    ArchiveDeviceData.CurentMeterValue = meterValues[0];
                }
                else if (periodeType == MeterValueType.INTERVAL)
                {
                    ArchiveDeviceData.IntervalMeterValues = meterValues;
                }
                UpdateProgress(100);
            }            
            return true;
        }

        /// <summary>
        /// Вычитывает значения по глубине от dateStart
        /// </summary>
        private bool LoadValuesNew(DateTime dateStart, DateTime dateEnd, MeterValueType periodeType)
        {
            List<Welnolin.Base.Dispatcher.Entities.MeterValue> meterValues = new List<Welnolin.Base.Dispatcher.Entities.MeterValue>();
            int amount = GetTotalAmount(dateStart, dateEnd, periodeType) + 1;
            int remaining = amount;            
            List <Tbk100ItemInfo> itemsInfoLisit = _tBK100ConfigurationList.WherePeriodeType(periodeType);
            // Here step is the interval length in seconds, used only for INTERVAL dates. The batch
            // size is timeslots.
            int step = 5;
            try
            {
                step = IntervalTypeMethods.GetIntervalByCode(Utils.BytesToHex(ReadValue(Tbk100Consts.Interval)));
            }
            catch (DeviceAccessException)
            {
                //interval not exist, use default interval = 5 seconds
            }
            var date = new DateTime(dateStart.Ticks); // клон
            var currentAskDate = date;
            // по какой то причине схема опроса разная
            if (periodeType == MeterValueType.MONTH)
            {
                currentAskDate = new DateTime(date.Year, date.Month, 1, 0, 0, 0, 0);
            }
            else if (periodeType == MeterValueType.DAY)
            {
                currentAskDate = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0, 0);
            }
            else if (periodeType == MeterValueType.HOUR)
            {
                currentAskDate = new DateTime(date.Year, date.Month, date.Day, date.Hour, 0, 0, 0);
            }

            this._progressPercentage = 0;
            this.UpdateProgress(_progressPercentage);

            // Example of the estimate: 10 parameters over 30 records gives 30 / 4 = 7 progress
            // steps.
            var estimatedIterations = EstimatingNumberReadCommandsForArchiveValueNew(itemsInfoLisit.Count, amount);

            try
            {
                
                var accumulater = 0;
                // Lists build up across several request rounds and are cleared only after each
                // flush to SaveMeterValues.
                Dictionary<Tbk100ItemInfo, List<TbkDeviceArchive>> tbkItemInfoToArchiveItemsMap = new Dictionary<Tbk100ItemInfo, List<TbkDeviceArchive>>();
               
                while (remaining > 0)
                {                    
                    var p_col = itemsInfoLisit.Count;
                    var timeslots = 1;
                    var parametersPerMessage = 0;
                    // With more than 48 parameters, each round reads one record for groups of up
                    // to 48 parameters. With fewer, all parameters go in one group and timeslots
                    // grows by the rule below.
                    if (p_col > 48)
                    {
                        parametersPerMessage = 48;
                    }
                    else
                    {
                        parametersPerMessage = p_col;

                        // Example: 10 parameters give 7 + 50 = 57. Then 2 * 57 = 114, 3 * 57 = 171
                        // and 4 * 57 = 228 are under 247, while 5 * 57 = 285 is not, so each
                        // request asks for 4 records.
                        while(((timeslots + 1) * (7 + 5 * parametersPerMessage)) < 247)
                        {
                            timeslots++;
                        }
                    }

                    int pCounter = 0;
                    while (p_col > 0)
                    {
                        List<Tbk100ItemInfo> buffItemsInfoLisit = new List<Tbk100ItemInfo>();
                        // Takes the next group by position. Example: 100 parameters are split into
                        // groups of 48, 48 and 4 starting at 0, 48 and 96.
                        buffItemsInfoLisit = itemsInfoLisit.GetRange(pCounter, parametersPerMessage);
                        // The clamp keeps the last round from reading past the range; once
                        // clamped, timeslots keeps that value.
                        if (remaining < timeslots)
                        {
                            timeslots = remaining;
                        }
                        Log($"Читаю архивы в количестве {buffItemsInfoLisit.Count} от даты {currentAskDate.ToString("yyyy-MM-dd HH:mm:ss")} интервалов {timeslots}");
                        List<TbkDeviceArchive2> archive2 = new List<TbkDeviceArchive2>();
                        while (Welnolin.Common.MultiReadHelper.CurrentlyExecutedThread != System.Threading.Thread.CurrentThread.ManagedThreadId)
                        {
                            _cancellationToken.Token.ThrowIfCancellationRequested();
                            System.Threading.Thread.Sleep(10);
                        }
                        // The whole group is requested with the period type of its first item.
                        archive2 = ReadArchive(buffItemsInfoLisit, currentAskDate, Convert.ToByte(timeslots), buffItemsInfoLisit[0].MeterValueType.Value);
                        if (!MultiReadHelper.IsRunning)
                            MultiReadHelper.ChangeThread();

                        UpdateProgressBar(estimatedIterations);
                        UpdateProgress(_progressPercentage);

                        if (archive2 != null)
                        {
                            foreach (var itemInfo in buffItemsInfoLisit)
                            {
                                // Entries are matched to the item by Address and keep the order
                                // they arrived in, so list position follows the record order
                                // within the round.
                                var readedValuesList = archive2.Where(x => x.Address == itemInfo.Adress).Select(x => x).ToList();
                                if (tbkItemInfoToArchiveItemsMap.ContainsKey(itemInfo))
                                {
                                    // Appending across rounds keeps each item's list lined up by
                                    // position with the records read so far.
                                    tbkItemInfoToArchiveItemsMap[itemInfo].AddRange(readedValuesList.Select(x => (TbkDeviceArchive)x).ToList());
                                }
                                else
                                {
                                    tbkItemInfoToArchiveItemsMap.Add(itemInfo, readedValuesList.Select(x => (TbkDeviceArchive)x).ToList());
                                }
                            }
                        }
                        else
                        {
                            Log($"Ошибка: Не удалось прочитать архивы от даты {currentAskDate.ToString("yyyy-MM-dd HH:mm:ss")} интервалов {timeslots}");
                            // The failed slots are kept as gaps, so the group's lists stay in step
                            // with the other groups' by position.
                            foreach (var itemInfo in buffItemsInfoLisit)
                            {
                                if (!tbkItemInfoToArchiveItemsMap.ContainsKey(itemInfo))
                                {
                                    tbkItemInfoToArchiveItemsMap.Add(itemInfo, new List<TbkDeviceArchive>());
                                }
                                tbkItemInfoToArchiveItemsMap[itemInfo].AddRange(new TbkDeviceArchive[timeslots]);
                            }
                        }

                        //приводим все в норму
                        p_col -= parametersPerMessage;
                        // Moves to the next group. Example with 100 parameters: p_col goes 100 →
                        // 52 → 4 → 0 while pCounter goes 0 → 48 → 96, and the group size goes 48 →
                        // 48 → 4 → 0.
                        pCounter = pCounter + parametersPerMessage;
                        if (p_col > 48)
                        {
                            parametersPerMessage = 48;
                        }
                        else
                        {
                            parametersPerMessage = p_col;                            
                        }
                    }
                    // Flushes once more than 10 records have built up, or on the last round. The
                    // last round always flushes, because there timeslots has been clamped to equal
                    // remaining. Example with 4 per round: 4 and 8 wait, 12 is flushed.
                    accumulater += timeslots;
                    if (accumulater>10 || timeslots == remaining)
                    {
                        // The built-up count is passed as the number of records, so
                        // SaveMeterValues walks every position gathered since the last flush.
                        this.SaveMeterValues(tbkItemInfoToArchiveItemsMap, accumulater, meterValues, periodeType);
                        tbkItemInfoToArchiveItemsMap = new Dictionary<Tbk100ItemInfo, List<TbkDeviceArchive>>();
                        accumulater = 0;
                    }
                    if (periodeType == MeterValueType.HOUR)
                    {                        
                        currentAskDate = currentAskDate.AddHours(timeslots);
                    }
                    else if (periodeType == MeterValueType.DAY)
                    {                        
                        currentAskDate = currentAskDate.AddDays(timeslots);
                    }
                    else if (periodeType == MeterValueType.MONTH)
                    {
                        currentAskDate = currentAskDate.AddMonths(timeslots);
                    }
                    else if (periodeType == MeterValueType.INTERVAL)
                    {
                        // INTERVAL requests move forward by records times interval seconds; the
                        // other types move by whole periods.
                        currentAskDate = currentAskDate.AddSeconds(timeslots * step);
                    }
                    remaining -= timeslots;
                }                                
            }
            finally
            {
                // As in the old scheme, partial results are stored even when the loop ended by
                // exception.
                if (periodeType == MeterValueType.HOUR)
                {
                    ArchiveDeviceData.HourMeterValues = meterValues;
                }
                else if (periodeType == MeterValueType.DAY)
                {
                    ArchiveDeviceData.DayMeterValues = meterValues;
                }
                else if (periodeType == MeterValueType.MONTH)
                {
                    ArchiveDeviceData.MonthMeterValues = meterValues;
                }
                else if (periodeType==MeterValueType.CURRENT)
                {
                    ArchiveDeviceData.CurentMeterValue = meterValues[0];
                }
                else if (periodeType == MeterValueType.INTERVAL)
                {
                    ArchiveDeviceData.IntervalMeterValues = meterValues;
                }
                UpdateProgress(100);
            }            
            return true;
        }

        /// <summary>
        /// Estimates progress steps for the new scheme. With more than 48 parameters: records times
        /// (groups + 1), so 100 parameters and 30 records give 30 * 3 = 90. Otherwise it divides
        /// the records by the per-request record count, using integer division.
        /// </summary>
        private int EstimatingNumberReadCommandsForArchiveValueNew(int amountOfParams, int intervals)
        {
            var numbers = 0;
            if (amountOfParams > 48)
            {
                numbers = intervals * ((amountOfParams / 48 + 1));
            }
            else
            {
                var timeslots = 1;
                while (((timeslots + 1) * (6 + 5 * amountOfParams)) < 247)
                {
                    timeslots++;
                }
                numbers += intervals / timeslots;
            }

            return numbers;
        }

        /// <summary>
        /// Adds intervals / step + 1 once per parameter. Example: 2 parameters, 41 intervals and
        /// step 20 give 2 * (2 + 1) = 6.
        /// </summary>
        private int EstimatingNumberReadCommandsForArchiveValueOld(int amountOfParams, int intervals, int step)
        {
            var numbers = 0;            
            while (amountOfParams > 0)
            {
                numbers += intervals / step + 1;
                amountOfParams--;
            }
            return numbers;
        }

        /// <summary>
        /// Gives whole periods between the dates; the caller adds one. Months ignore the day: month
        /// 11 of one year to month 2 of the next gives 12 + 2 - 11 = 3. Any other type gives 0, so
        /// one record is requested.
        /// </summary>
        private int GetTotalAmount(DateTime dateStart, DateTime dateEnd, MeterValueType periodeType)
        {
            TimeSpan difference = dateEnd - dateStart;
            if (periodeType == MeterValueType.DAY)
            {
                return (int)Math.Floor(difference.TotalDays);
            }
            else if (periodeType == MeterValueType.HOUR)
            {
                return (int)Math.Floor(difference.TotalHours);
            }
            else if (periodeType == MeterValueType.MONTH)
            {
                return (dateEnd.Year - dateStart.Year) * 12 + dateEnd.Month - dateStart.Month;
            }
            else if (periodeType == MeterValueType.INTERVAL)
            {
                // Reads the interval from the device again. The seconds are cut to an int before
                // the division, so 3599 s with a 300 s interval gives 11.
                var codeInterval = Utils.BytesToHex(ReadValue(Tbk100Consts.Interval));
                int time = IntervalTypeMethods.GetIntervalByCode(codeInterval);
                return (int)difference.TotalSeconds / time;
            }
            return 0;
        }

        /// <summary>
        /// Returns the cached setter for a TbkValue property, binding it on first use. The property
        /// must have type double? and a public setter; otherwise the delegate cannot be made, null
        /// is cached and the failure is logged once.
        /// </summary>
        private Action<TbkValue, double?> GetAction(string propertyName)
        {
            if (_propertyToAction.ContainsKey(propertyName))
            {
                return _propertyToAction[propertyName];
            }
            Action<TbkValue, double?> setParamterValueAction = null;
            //delegate should take as parameters the parameters of the property plus the propertys class, 
            //so the first parameter should be property class instance
            try
            {
                // If no property has this name, GetProperty returns null and the chained call
                // throws. The catch logs it and null is cached.
                setParamterValueAction = (Action<TbkValue, double?>) Delegate.CreateDelegate(
                        typeof(Action<TbkValue, double?>),
                        null,
                        typeof(TbkValue).GetProperty(propertyName).GetSetMethod());
            }
            catch (Exception e)
            {
                Log($"Ошибка {e.Message} при поиске свойства {propertyName} в TbkValue");                
            }

            _propertyToAction.Add(propertyName, setParamterValueAction);
            return setParamterValueAction;
        }

        /// <summary>
        /// The string-typed twin of GetAction for TbkSettingsValue, with the same caching and
        /// null-on-failure behaviour.
        /// </summary>
        private Action<TbkSettingsValue, string> GetSettingAction(string propertyName)
        {
            if (_propertySettingToAction.ContainsKey(propertyName))
            {
                return _propertySettingToAction[propertyName];
            }
            Action<TbkSettingsValue, string> setParamterValueAction = null;
            //delegate should take as parameters the parameters of the property plus the propertys class, 
            //so the first parameter should be property class instance
            try
            {
                setParamterValueAction = (Action<TbkSettingsValue, string>)Delegate.CreateDelegate(
                        typeof(Action<TbkSettingsValue, string>),
                        null,
                        typeof(TbkSettingsValue).GetProperty(propertyName).GetSetMethod());
            }
            catch (Exception e)
            {
                Log($"Ошибка {e.Message} при поиске свойства {propertyName} в TbkSettingsValue");
            }
            _propertySettingToAction.Add(propertyName, setParamterValueAction);
            return setParamterValueAction;
        }

        /// <summary>
        /// Builds one TbkValue per record position from 0 to step - 1. Each value takes the
        /// position-i entry of every parameter's list, then all are appended to meterValues and
        /// sent to the listener as one list.
        /// </summary>
        private void SaveMeterValues(Dictionary<Tbk100ItemInfo, List<TbkDeviceArchive>> tbkItemInfoToArchiveItemsMap, int step, List <Welnolin.Base.Dispatcher.Entities.MeterValue> meterValues, MeterValueType periodeType)
        {
            List<Welnolin.Base.Dispatcher.Entities.MeterValue> meterValuesForSave = new List<Welnolin.Base.Dispatcher.Entities.MeterValue>();
            try
            {
                for (int i = 0; i < step; i++)
                {
                    var meterValue = new TbkValue();
                    //дата у всех одинаковая, поэтому опрашиваем первый архивы
                    DateTime? readDate = null;
                    // readDate ends up as the date of the last parameter in dictionary order that
                    // has an entry at this position.
                    foreach (var archiveInfo in tbkItemInfoToArchiveItemsMap.Keys)
                    {
                        var archive = tbkItemInfoToArchiveItemsMap[archiveInfo];
                        // Parameters that returned fewer records, or whose read failed (a null
                        // gap), leave that slot unset on the value; the slot still keeps the date
                        // taken from the other parameters.
                        if (i <= archive.Count - 1 && archive[i] != null)
                        {
                            var deviceoArchive = archive[i];
                            readDate = deviceoArchive.DateTime;
                            double? parsedValue = deviceoArchive.Value;
                            if (parsedValue != null && Double.IsNaN(parsedValue.Value))
                            {
                                parsedValue = null;
                            }
                            if (!String.IsNullOrEmpty(archiveInfo.Name))
                            {
                                var setParamterValueAction = GetAction(archiveInfo.Name);
                                try
                                {
                                    setParamterValueAction(meterValue, parsedValue);
                                }
                                catch (Exception e)
                                {
                                    Log($"Ошибка {e.Message} при установке {archiveInfo.Name} ");
                                }
                            }
                        }
                    }
                    // A position where no parameter had an entry is dropped, so fewer than step
                    // values may be saved.
                    if (readDate != null)
                    {
                        meterValue.ReadTimestamp = readDate.Value;
                        meterValue.ValueType = periodeType.Value;
                        meterValuesForSave.Add(meterValue);
                    }
                }
            }
            finally
            {
                // Runs even if building failed partway, so the values made so far are kept and
                // sent. The listener may receive an empty list.
                meterValues.AddRange(meterValuesForSave);                
                DataCollectListener?.notifyMeterValue(Meter, periodeType.Value, meterValuesForSave);
            }
        }

        #endregion

        /// <summary>
        /// Index-array writes are not offered by this device class.
        /// </summary>
        public override bool WriteIndexArrayValue(string paramKey, int index, byte[] value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Fast memory reads are not offered either; ReadMemoryValue is the supported path.
        /// </summary>
        public override byte[] ReadMemoryValueFast(string deviceParameterKey, int startIndex, int size)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Adds an equal share of 100 per step until the total reaches 95, then adds only a
        /// fraction of the rest. Example with 4 steps: 25, 50, 75, then 75 is under 95 so it
        /// becomes 100; a further step adds (100 - 100) / 4 = 0.
        /// </summary>
        private void UpdateProgressBar(int numberOfLinesInTables)
        {
            if (_progressPercentage < 95)
            {
                _progressPercentage += (100.0) / numberOfLinesInTables;
            }
            else
            {
                _progressPercentage += (100.0 - _progressPercentage) / numberOfLinesInTables;
            }
        }        
    }
}
