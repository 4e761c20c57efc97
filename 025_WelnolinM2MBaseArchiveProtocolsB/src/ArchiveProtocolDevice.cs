/*
 * Runs one data exchange with a metering device, with subclasses supplying the protocol steps.
 * RunDataExchange opens the link. It then works through the characteristic bits set in
 * OptionsDataExchange.RequiredCharacteristics in a fixed order: current values, settings, day,
 * hour and month archives, events, then interval archives. Before each archive load, the requested
 * period is clamped to the bounds the device reports in DeviceState, and the load is skipped when
 * the two ranges cannot overlap. Protocol failures are logged and rethrown, two kinds wrapped as
 * DataExchangeException, and the link is closed after both success and failure.
 */
using System;
using System.Threading;
using Welnolin.Common;
using Welnolin.M2M.Base.ArchiveProtocols.Base.Model;
using Welnolin.M2M.Base.Protocols.Base;
using Welnolin.M2M.Base.Protocols.Base.Exceptions;

namespace Welnolin.M2M.Base.ArchiveProtocols.Base
{
    /// <summary>
    /// Subclasses supply the wire-level steps (open, close and the Load methods). This base class
    /// decides which of them run and with which dates. Between calls it keeps the link flag and the
    /// cancellation source.
    /// </summary>
    public abstract class ArchiveProtocolDevice : ProtocolDevice
    {
        /// <summary>
        /// Archive bounds reported by the device. RunDataExchange reads its day, hour, month and
        /// interval dates directly, so it must be set before any of those archives is required;
        /// events, current values and settings do not use it. A null bound means no clamping on
        /// that side, except where CorrectArchiveDateByDeviceState needs it for OnlyStart and All.
        /// </summary>
        public IDeviceState DeviceState { get; set; }
        /// <summary>
        /// Replaced on every RunDataExchange call. Each archive block assigns its corrected start
        /// and end to it before calling the Load method, so afterwards it holds the ranges that
        /// were passed on, not the requested ones.
        /// </summary>
        public OptionsDataExchange OptionsDataExchange { get; set; }

        /// <summary>
        /// Initialized to a new instance, so it is not null unless something later assigns null to
        /// it.
        /// </summary>
        public ArchiveDeviceData ArchiveDeviceData { get; set; } = new ArchiveDeviceData();


        protected abstract void LoadCurrentValues(DateTime dateStart, DateTime dateEnd);
        /// <summary>
        /// The day, hour, month and interval loaders receive the range produced by
        /// CorrectArchiveDateByDeviceState. They are not called at all when that method returns
        /// Result false.
        /// </summary>
        protected abstract void LoadHourValues(DateTime dateStart, DateTime dateEnd);
        protected abstract void LoadDayValues(DateTime dateStart, DateTime dateEnd);
        protected abstract void LoadMonthValues(DateTime dateStart, DateTime dateEnd);
        protected abstract void LoadIntervalValues(DateTime dateStart, DateTime dateEnd);

        /// <summary>
        /// Called twice per exchange with the same range, first with isWinter true and then with
        /// false. For OnlyStart the end is DateTime.MaxValue, and for All the range is
        /// DateTime.MinValue to MaxValue (see CorrectEventsDate), so implementations get these
        /// extreme values as given.
        /// </summary>
        protected abstract void LoadEvents(DateTime dateStart, DateTime dateEnd, bool isWinter);

        protected abstract void LoadEvents(int deep);

        /// <summary>
        /// LoadCurrent runs first and LoadSettings second, each only when its bit is required;
        /// neither receives dates.
        /// </summary>
        protected abstract void LoadCurrent();
        protected abstract void LoadSettings();

        protected const int NumberOfAttempts = 5; //количество попыток передачи команды в прибор
        protected const int MaxBadRequests = 5;
        protected int _badRequestsCount = 0;
        /// <summary>
        /// Holds the source passed to RunDataExchange, or a new one when null was passed. Nothing
        /// in this class cancels it; subclasses reach it through this field.
        /// </summary>
        protected CancellationTokenSource _cancellationToken;

       
        public IDataCollectListener DataCollectListener { get; set; }

        /// <summary>
        /// Set while the link is open and cleared once it is closed, so the next RunDataExchange
        /// opens it again.
        /// </summary>
        private bool _isOpenned = false;

        /// <summary>
        /// Executes one full exchange; any exception stops all remaining steps. Precondition:
        /// optionsDataExchange is non-null, because the first characteristic test dereferences it.
        /// </summary>
        public virtual void RunDataExchange(OptionsDataExchange optionsDataExchange, CancellationTokenSource cancellationToken)
        {
            // A null source is replaced, so _cancellationToken is non-null once an exchange has
            // started.
            if (cancellationToken != null)
            {
                _cancellationToken = cancellationToken;
            }
            else
            {
                _cancellationToken = new CancellationTokenSource();
            }
            OptionsDataExchange = optionsDataExchange;
            try
            {
                // CanOpenDevice is checked on every call, even when the link is flagged open. A
                // false result aborts before OpenDevice is tried, and the finally block then has
                // nothing to close.
                if (!CanOpenDevice())
                {
                    throw new OpenDeviceException("Не получилось открыть связь с прибором");
                }
                // Normally false here, because both the success path and the finally block clear
                // it. If it is true, the existing link is reused without calling OpenDevice.
                if (!_isOpenned)
                {
                    // A false return leaves the flag false, so the finally block never calls
                    // CloseDevice for a link that did not open.
                    _isOpenned = OpenDevice();
                    if (!_isOpenned)
                    {
                        throw new OpenDeviceException("Не получилось открыть связь с прибором");
                    }
                }

                if (IsAvailableAndRequiredCharacteristic(DeviceCharacteristics.CURRENT))
                {
                    LoadCurrent();
                }

                if (IsAvailableAndRequiredCharacteristic(DeviceCharacteristics.SETTINGS))
                {
                    LoadSettings();
                }

                // Each archive block below assigns its corrected start and end to dataEx, then
                // passes those same properties to its Load method.
                var dataEx = OptionsDataExchange;

                if (IsAvailableAndRequiredCharacteristic(DeviceCharacteristics.ARCHIVE_DAY))
                {
                    // The two trailing strings only shape log text: the archive word and the date
                    // format used in the messages.
                    var dayResult = CorrectArchiveDateByDeviceState(dataEx.StartDayDate, dataEx.EndDayDate,
                        dataEx.DayPeriodType, DeviceState.DayArchiveStartDate, DeviceState.DayArchiveEndDate,
                        "суточных архивов", "yyyy.MM.dd");
                    // Result false means the range was inverted or cannot overlap the device
                    // archive. The day load is skipped, the dataEx day dates stay as requested,
                    // and the exchange carries on with the next characteristic.
                    if (dayResult.Result)
                    {
                        dataEx.StartDayDate = dayResult.DataExStartArchiveDate;
                        dataEx.EndDayDate = dayResult.DataExEndArchiveDate;
                        LoadDayValues(dataEx.StartDayDate, dataEx.EndDayDate);
                    }
                }
                // The hour, month and interval blocks repeat the day pattern. Only the
                // characteristic bit, the dataEx and DeviceState fields, and the log wording and
                // format differ.
                if (IsAvailableAndRequiredCharacteristic(DeviceCharacteristics.ARCHIVE_HOUR))
                {
                    var hourResult = CorrectArchiveDateByDeviceState(dataEx.StartHourDate, dataEx.EndHourDate,
                        dataEx.HourPeriodType, DeviceState.HourArchiveStartDate, DeviceState.HourArchiveEndDate,
                        "часовых архивов", "yyyy.MM.dd HH");
                    if (hourResult.Result)
                    {
                        dataEx.StartHourDate = hourResult.DataExStartArchiveDate;
                        dataEx.EndHourDate = hourResult.DataExEndArchiveDate;
                        LoadHourValues(dataEx.StartHourDate, dataEx.EndHourDate);
                    }
                }

                if (IsAvailableAndRequiredCharacteristic(DeviceCharacteristics.ARCHIVE_MONTH))
                {
                    var monthResult = CorrectArchiveDateByDeviceState(dataEx.StartMonthDate, dataEx.EndMonthDate,
                        dataEx.MonthPeriodType, DeviceState.MonthArchiveStartDate, DeviceState.MonthArchiveEndDate,
                        "месячных архивов", "yyyy.MM");
                    if (monthResult.Result)
                    {
                        dataEx.StartMonthDate = monthResult.DataExStartArchiveDate;
                        dataEx.EndMonthDate = monthResult.DataExEndArchiveDate;
                        LoadMonthValues(dataEx.StartMonthDate, dataEx.EndMonthDate);
                    }
                }

                // Events are not clamped to DeviceState; CorrectEventsDate only widens the
                // open-ended period types.
                if (IsAvailableAndRequiredCharacteristic(DeviceCharacteristics.EVENTS))
                {
                    CorrectEventsDate(dataEx);
                    LoadEvents(dataEx.StartEventsDate, dataEx.EndEventsDate, true);
                    LoadEvents(dataEx.StartEventsDate, dataEx.EndEventsDate, false);
                }

                if (IsAvailableAndRequiredCharacteristic(DeviceCharacteristics.ARCHIVE_INTERVAL))
                {
                    var intervalResult = CorrectArchiveDateByDeviceState(dataEx.StartIntervalDate, dataEx.EndIntervalDate,
                        dataEx.IntervalPeriodType, DeviceState.IntervalArchiveStartDate, DeviceState.IntervalArchiveEndDate,
                        "интервальных архивов", "yyyy.MM.dd HH:mm:ss");
                    if (intervalResult.Result)
                    {
                        dataEx.StartIntervalDate = intervalResult.DataExStartArchiveDate;
                        dataEx.EndIntervalDate = intervalResult.DataExEndArchiveDate;
                        LoadIntervalValues(dataEx.StartIntervalDate, dataEx.EndIntervalDate);
                    }
                }

                // Reached only when every step succeeds; on an exception the link is closed in the
                // finally block below.
                CloseDevice();
                // Clearing the flag here keeps the finally block from closing the link a second
                // time.
                _isOpenned = false;
            }
            catch (ManyBadAnswerTogetherException ex)
            {
                // Consecutive bad answers are reported as a lost link: logged, then wrapped in
                // DataExchangeException with the original as inner exception.
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
                // An exception thrown inside a catch clause is not caught by the sibling catch
                // clauses below, but the finally block still runs.
                throw new DataExchangeException("Прибор перестал отвечать, возможно обрыв связи", ex);
            }
            catch (DeviceAccessException ex)
            {
                // Access denials are logged and wrapped in DataExchangeException the same way.
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
                throw new DataExchangeException("Запрещён доступ к запрашиваемым данным", ex);
            }
            catch (OpenDeviceException e)
            {
                // OpenDeviceException, cancellation and every other exception type are logged and
                // rethrown as the same object, not wrapped.
                NLogDebug.WriteLine(e.Message);
                NLogDebug.WriteLine(e.StackTrace);
                throw e;
            }
            catch (OperationCanceledException e)
            {
                NLogDebug.WriteLine(e.Message);
                NLogDebug.WriteLine(e.StackTrace);
                throw e;
            }
            catch (Exception e)
            {
                NLogDebug.WriteLine(e.Message);
                NLogDebug.WriteLine(e.StackTrace);
                throw e;
            }
            finally
            {
                // Runs after every outcome, including the rethrows above. The flag is still true
                // when an exception occurred after OpenDevice succeeded and before the
                // success-path close.
                if (_isOpenned)
                {
                    CloseDevice();
                    _isOpenned = false;
                }
            }
        }

        /// <summary>
        /// Rewrites the events range: OnlyStart keeps the start and sets the end to
        /// DateTime.MaxValue, and All spans DateTime.MinValue to MaxValue. Any other period type,
        /// StartAndEnd included, leaves both dates as given.
        /// </summary>
        private void CorrectEventsDate(OptionsDataExchange dataEx)
        {
            if (dataEx.EventsPeriodType == PeriodType.OnlyStart)
            {
                dataEx.EndEventsDate = DateTime.MaxValue;
                return;
            }

            if (dataEx.EventsPeriodType == PeriodType.All)
            {
                dataEx.StartEventsDate = DateTime.MinValue;
                dataEx.EndEventsDate = DateTime.MaxValue;
            }
        }

        private void CorrectArchiveDayDateByDeviceState(OptionsDataExchange dataEx)
        {
            if (DeviceState != null)
            {
                if (dataEx.DayPeriodType == PeriodType.OnlyStart ||
                    dataEx.DayPeriodType == PeriodType.StartAndEnd)
                {
                    if (DeviceState.DayArchiveStartDate.HasValue)
                        if (dataEx.StartDayDate < DeviceState.DayArchiveStartDate.Value)
                        {
                            dataEx.StartDayDate = DeviceState.DayArchiveStartDate.Value;
                            Log(string.Format("Дата начала опроса суточных данных скорректирована на {0} (на приборе нет суточных архивов ранее).", dataEx.StartDayDate.ToString("yyyy-MM-dd")));
                        }
                    if (DeviceState.DayArchiveEndDate.HasValue)
                        if (dataEx.StartDayDate > DeviceState.DayArchiveEndDate.Value)
                        {
                            dataEx.StartDayDate = DeviceState.DayArchiveEndDate.Value;
                            Log(string.Format("Дата начала опроса суточных данных скорректирована на {0} (на приборе пока нет суточных архивов позже).", dataEx.StartDayDate.ToString("yyyy-MM-dd")));
                        }
                }
                else
                {
                    if (dataEx.DayPeriodType == PeriodType.All)
                    {
                        dataEx.StartDayDate = DeviceState.DayArchiveStartDate.Value;
                        Log(string.Format("Дата начала опроса суточных данных скорректирована на {0} (на приборе нет суточных архивов ранее).", dataEx.StartDayDate.ToString("yyyy-MM-dd")));
                    }
                }

                if (dataEx.DayPeriodType == PeriodType.StartAndEnd)
                {
                    if (DeviceState.DayArchiveEndDate.HasValue)
                        if (dataEx.EndDayDate > DeviceState.DayArchiveEndDate.Value)
                        {
                            dataEx.EndDayDate = DeviceState.DayArchiveEndDate.Value;
                            Log(string.Format("Дата окончания опроса суточных данных скорректирована на {0} (на приборе пока нет суточных архивов позже).", dataEx.EndDayDate.ToString("yyyy-MM-dd")));
                        }
                    if (DeviceState.DayArchiveStartDate.HasValue)
                        if (dataEx.EndDayDate < DeviceState.DayArchiveStartDate.Value)
                        {
                            dataEx.EndDayDate = DeviceState.DayArchiveStartDate.Value;
                            Log(string.Format("Дата окончания опроса суточных данных скорректирована на {0} (на приборе нет суточных архивов ранее).", dataEx.EndDayDate.ToString("yyyy-MM-dd")));
                        }
                }
                else
                {
                    if (dataEx.DayPeriodType == PeriodType.OnlyStart ||
                        dataEx.DayPeriodType == PeriodType.All)
                    {
                        dataEx.EndDayDate = DeviceState.DayArchiveEndDate.Value;
                        Log(string.Format("Дата окончания опроса суточных данных скорректирована на {0} (на приборе пока нет суточных архивов позже).", dataEx.EndDayDate.ToString("yyyy-MM-dd")));
                    }
                }

            }
        }

        private bool CorrectArchiveHourDateByDeviceState(OptionsDataExchange dataEx)
        {
            if (dataEx.EndHourDate < dataEx.StartHourDate)
            {
                Log(string.Format("Задан некорректный период опроса часовых архивов. Дата начала новее даты окончания"));
                return false;
            }

            if (DeviceState != null)
            {
                if (dataEx.HourPeriodType == PeriodType.OnlyStart ||
                    dataEx.HourPeriodType == PeriodType.StartAndEnd)
                {
                    if (DeviceState.HourArchiveStartDate.HasValue)
                        if (dataEx.StartHourDate < DeviceState.HourArchiveStartDate.Value)
                        {
                            if ((DeviceState.HourArchiveStartDate.Value <= dataEx.EndHourDate) || (dataEx.HourPeriodType == PeriodType.OnlyStart))
                            {
                                dataEx.StartHourDate = DeviceState.HourArchiveStartDate.Value;
                                Log(string.Format("Дата начала опроса часовых архивов скорректирована на {0} (на приборе нет часовых архивов ранее).", dataEx.StartHourDate.ToString("yyyy.MM.dd HH")));
                            }
                        }
                }
                else
                {
                    if (dataEx.HourPeriodType == PeriodType.All)
                    {
                        dataEx.StartHourDate = DeviceState.HourArchiveStartDate.Value;
                        Log(string.Format("Дата начала опроса часовых архивов скорректирована на {0} (на приборе нет часовых архивов ранее).", dataEx.StartHourDate.ToString("yyyy.MM.dd HH")));
                    }
                }

                if (dataEx.HourPeriodType == PeriodType.StartAndEnd)
                {
                    if (DeviceState.HourArchiveEndDate.HasValue)
                        if (dataEx.StartHourDate <= DeviceState.HourArchiveEndDate.Value)
                            if (DeviceState.HourArchiveEndDate.Value < dataEx.EndHourDate)
                            {
                                dataEx.EndHourDate = DeviceState.HourArchiveEndDate.Value;
                                Log(string.Format("Дата окончания опроса часовых архивов скорректирована на {0} (на приборе пока нет часовых архивов позже).", dataEx.EndHourDate.ToString("yyyy.MM.dd HH")));
                            }
                }
                else
                {
                    if (dataEx.HourPeriodType == PeriodType.OnlyStart ||
                        dataEx.HourPeriodType == PeriodType.All)
                    {
                        dataEx.EndHourDate = DeviceState.HourArchiveEndDate.Value;
                        Log(string.Format("Дата окончания опроса часовых архивов скорректирована на {0} (на приборе пока нет часовых архивов позже).", dataEx.EndHourDate.ToString("yyyy.MM.dd HH")));
                    }
                }

                if (dataEx.HourPeriodType == PeriodType.OnlyStart)
                {

                    if (DeviceState.HourArchiveEndDate.HasValue)
                        if (DeviceState.HourArchiveEndDate.Value < dataEx.StartHourDate)
                        {
                            Log(string.Format("На приборе нет часовых архивов за выбранный период"));
                            return false;
                        }
                }

                if (dataEx.HourPeriodType == PeriodType.StartAndEnd)
                {

                    if (DeviceState.HourArchiveEndDate.HasValue)
                        if (DeviceState.HourArchiveEndDate.Value < dataEx.StartHourDate)
                        {
                            Log(string.Format("На приборе нет часовых архивов за выбранный период"));
                            return false;
                        }
                }

                if (dataEx.HourPeriodType == PeriodType.StartAndEnd)
                {
                    if (DeviceState.HourArchiveStartDate.HasValue)
                        if (dataEx.EndHourDate < DeviceState.HourArchiveStartDate.Value)
                        {
                            Log(string.Format("На приборе нет часовых архивов за выбранный период"));
                            return false;
                        }
                }

            }

            return true;
        }


        private bool CorrectArchiveIntervalDateByDeviceState(OptionsDataExchange dataEx)
        {
            if (dataEx.EndIntervalDate < dataEx.StartIntervalDate)
            {
                Log(string.Format("Задан некорректный период опроса интервальных архивов. Дата начала новее даты окончания"));
                return false;
            }

            if (DeviceState != null)
            {
                if (dataEx.IntervalPeriodType == PeriodType.OnlyStart ||
                    dataEx.IntervalPeriodType == PeriodType.StartAndEnd)
                {
                    if (DeviceState.IntervalArchiveStartDate.HasValue)
                        if (dataEx.StartIntervalDate < DeviceState.IntervalArchiveStartDate.Value)
                        {
                            if ((DeviceState.IntervalArchiveStartDate.Value <= dataEx.EndIntervalDate) || (dataEx.IntervalPeriodType == PeriodType.OnlyStart))
                            {
                                dataEx.StartIntervalDate = DeviceState.IntervalArchiveStartDate.Value;
                                Log(string.Format("Дата начала опроса интервальных архивов скорректирована на {0} (на приборе нет интервальных архивов ранее).", dataEx.StartIntervalDate.ToString("yyyy.MM.dd HH:mm:ss")));
                            }
                        }
                }
                else
                {
                    if (dataEx.IntervalPeriodType == PeriodType.All)
                    {
                        dataEx.StartIntervalDate = DeviceState.IntervalArchiveStartDate.Value;
                        Log(string.Format("Дата начала опроса интервальных архивов скорректирована на {0} (на приборе нет интервальных архивов ранее).", dataEx.StartIntervalDate.ToString("yyyy.MM.dd HH:mm:ss")));
                    }
                }

                if (dataEx.IntervalPeriodType == PeriodType.StartAndEnd)
                {
                    if (DeviceState.IntervalArchiveEndDate.HasValue)
                        if (dataEx.StartIntervalDate <= DeviceState.IntervalArchiveEndDate.Value)
                            if (DeviceState.IntervalArchiveEndDate.Value < dataEx.EndIntervalDate)
                            {
                                dataEx.EndIntervalDate = DeviceState.IntervalArchiveEndDate.Value;
                                Log(string.Format("Дата окончания опроса интервальных архивов скорректирована на {0} (на приборе нет интервальных архивов позже).", dataEx.EndIntervalDate.ToString("yyyy.MM.dd HH:mm:ss")));
                            }
                }
                else
                {
                    if (dataEx.IntervalPeriodType == PeriodType.OnlyStart ||
                        dataEx.IntervalPeriodType == PeriodType.All)
                    {
                        dataEx.EndIntervalDate = DeviceState.IntervalArchiveEndDate.Value;
                        Log(string.Format("Дата окончания опроса интервальных архивов скорректирована на {0} (на приборе пока нет интервальных архивов позже).", dataEx.EndIntervalDate.ToString("yyyy.MM.dd HH:mm:ss")));
                    }
                }

                if (dataEx.IntervalPeriodType == PeriodType.OnlyStart)
                {

                    if (DeviceState.IntervalArchiveEndDate.HasValue)
                        if (DeviceState.IntervalArchiveEndDate.Value < dataEx.StartIntervalDate)
                        {
                            Log(string.Format("На приборе нет интервальных архивов за выбранный период"));
                            return false;
                        }
                }

                if (dataEx.IntervalPeriodType == PeriodType.StartAndEnd)
                {
                    if (DeviceState.IntervalArchiveEndDate.HasValue)
                        if (DeviceState.IntervalArchiveEndDate.Value < dataEx.StartIntervalDate)
                        {
                            Log(string.Format("На приборе нет интервальных архивов за выбранный период"));
                            return false;
                        }
                }

                if (dataEx.IntervalPeriodType == PeriodType.StartAndEnd)
                {
                    if (DeviceState.IntervalArchiveStartDate.HasValue)
                        if (dataEx.EndIntervalDate < DeviceState.IntervalArchiveStartDate.Value)
                        {
                            Log(string.Format("На приборе нет интервальных архивов за выбранный период"));
                            return false;
                        }
                }

            }

            return true;
        }


        /// <summary>
        /// Apart from logging, this only computes: it derives the range to request for one archive
        /// from the requested range, its period type and the device bounds. The result comes back
        /// in a DtoDateTime without touching DeviceState or OptionsDataExchange. Rejection checks
        /// run first; then start and end are adjusted separately, both compared against the
        /// original requested start.
        /// </summary>
        private DtoDateTime CorrectArchiveDateByDeviceState(DateTime dataExStartArchiveDate, DateTime dataExEndArchiveDate,
            PeriodType dataExPeriodType,
            DateTime? deviceArchiveStartDate, DateTime? deviceArchiveEndDate, string archiveWord, string dateTimeFormat)
        {
            var dto = new DtoDateTime();
            dto.DataExStartArchiveDate = dataExStartArchiveDate;
            dto.DataExEndArchiveDate = dataExEndArchiveDate;
            // An inverted range is rejected, e.g. StartAndEnd with start 20 and end 10 gives
            // Result false with the dates returned as given. OnlyStart and All do not use the
            // requested end, so they are not tested here.
            if (dataExPeriodType == PeriodType.StartAndEnd && dataExEndArchiveDate < dataExStartArchiveDate)
            {
                Log(string.Format("Задан некорректный период опроса {0}. Дата начала новее даты окончания", archiveWord));
                dto.Result = false;
                return dto;
            }

            // These three checks reject requests that cannot overlap. With device archive 10..20:
            // OnlyStart from 25 fails (20 < 25), StartAndEnd 25..30 fails the same way, and
            // StartAndEnd 1..5 fails because 5 < 10. A missing device bound never rejects on its
            // side.
            if (dataExPeriodType == PeriodType.OnlyStart && deviceArchiveEndDate.HasValue && deviceArchiveEndDate.Value < dataExStartArchiveDate)
            {
                Log(string.Format("На приборе нет {0} за выбранный период", archiveWord));
                dto.Result = false;
                return dto;
            }

            if (dataExPeriodType == PeriodType.StartAndEnd && deviceArchiveEndDate.HasValue && deviceArchiveEndDate.Value < dataExStartArchiveDate)
            {
                Log(string.Format("На приборе нет {0} за выбранный период", archiveWord));
                dto.Result = false;
                return dto;
            }

            if (dataExPeriodType == PeriodType.StartAndEnd && deviceArchiveStartDate.HasValue && dataExEndArchiveDate < deviceArchiveStartDate.Value)
            {
                Log(string.Format("На приборе нет {0} за выбранный период", archiveWord));
                dto.Result = false;
                return dto;
            }

            // Start clamp: with device archive 10..20 and StartAndEnd 5..15, start 5 < 10 becomes
            // 10. For OnlyStart the requested end plays no part in the test; a missing device
            // start leaves the requested start.
            if (dataExPeriodType == PeriodType.OnlyStart ||
                dataExPeriodType == PeriodType.StartAndEnd)
            {
                if (deviceArchiveStartDate.HasValue && dataExStartArchiveDate < deviceArchiveStartDate.Value
                                                 && (deviceArchiveStartDate.Value <= dataExEndArchiveDate || dataExPeriodType == PeriodType.OnlyStart))
                {
                    dto.DataExStartArchiveDate = deviceArchiveStartDate.Value;
                    Log(string.Format("Дата начала опроса {1} скорректирована на {0} (на приборе нет {1} ранее).", dto.DataExStartArchiveDate.ToString(dateTimeFormat), archiveWord));
                }
            }
            else
            {
                // All takes the device start whatever was requested. Reading .Value throws
                // InvalidOperationException when DeviceState gives no start date, so All needs
                // that bound present.
                if (dataExPeriodType == PeriodType.All)
                {
                    dto.DataExStartArchiveDate = deviceArchiveStartDate.Value;
                    Log(string.Format("Дата начала опроса {1} скорректирована на {0} (на приборе нет {1} ранее).", dto.DataExStartArchiveDate.ToString(dateTimeFormat), archiveWord));
                }
            }

            // End clamp for StartAndEnd: with device archive 10..20, request 5..30 has its end 30
            // lowered to 20, giving 10..20 together with the start clamp. A missing device end
            // leaves the requested end.
            if (dataExPeriodType == PeriodType.StartAndEnd)
            {
                if (deviceArchiveEndDate.HasValue && dataExStartArchiveDate <= deviceArchiveEndDate.Value && deviceArchiveEndDate.Value < dataExEndArchiveDate)
                {
                    dto.DataExEndArchiveDate = deviceArchiveEndDate.Value;
                    Log(string.Format("Дата окончания опроса {1} скорректирована на {0} (на приборе пока нет {1} позже).", dto.DataExEndArchiveDate.ToString(dateTimeFormat), archiveWord));
                }
            }
            else
            {
                // OnlyStart and All replace the end with the device end, so a device end date must
                // be present or .Value throws InvalidOperationException. Example: OnlyStart from
                // 12 with archive 10..20 gives 12..20.
                if (dataExPeriodType == PeriodType.OnlyStart ||
                    dataExPeriodType == PeriodType.All)
                {
                    dto.DataExEndArchiveDate = deviceArchiveEndDate.Value;
                    Log(string.Format("Дата окончания опроса {1} скорректирована на {0} (на приборе пока нет {1} позже).", dto.DataExEndArchiveDate.ToString(dateTimeFormat), archiveWord));
                }
            }

            // Result is still true here. A PeriodType other than OnlyStart, StartAndEnd or All
            // skips both adjustments and returns the dates unchanged.
            return dto;
        }

        private void CorrectArchiveMonthDateByDeviceState(OptionsDataExchange dataEx)
        {
            if (DeviceState != null)
            {
                if (dataEx.MonthPeriodType == PeriodType.OnlyStart ||
                    dataEx.MonthPeriodType == PeriodType.StartAndEnd)
                {
                    if (DeviceState.MonthArchiveStartDate.HasValue)
                        if (dataEx.StartMonthDate < DeviceState.MonthArchiveStartDate.Value)
                        {
                            dataEx.StartMonthDate = DeviceState.MonthArchiveStartDate.Value;
                            Log(string.Format("Дата начала опроса месячных архивов скорректирована на {0} (на приборе нет месячных архивов ранее).", dataEx.StartMonthDate.ToString("yyyy-MM")));
                        }
                    if (DeviceState.MonthArchiveEndDate.HasValue)
                        if (dataEx.StartMonthDate > DeviceState.MonthArchiveEndDate.Value)
                        {
                            dataEx.StartMonthDate = DeviceState.MonthArchiveEndDate.Value;
                            Log(string.Format("Дата начала опроса месячных архивов скорректирована на {0} (на приборе пока нет месячных архивов позже).", dataEx.StartMonthDate.ToString("yyyy-MM")));
                        }
                }
                else
                {
                    if (dataEx.MonthPeriodType == PeriodType.All)
                    {
                        dataEx.StartMonthDate = DeviceState.MonthArchiveStartDate.Value;
                        Log(string.Format("Дата начала опроса месячных архивов скорректирована на {0} (на приборе нет месячных архивов ранее).", dataEx.StartMonthDate.ToString("yyyy-MM")));
                    }
                }

                if (dataEx.MonthPeriodType == PeriodType.StartAndEnd)
                {
                    if (DeviceState.MonthArchiveEndDate.HasValue)
                        if (dataEx.EndMonthDate > DeviceState.MonthArchiveEndDate.Value)
                        {
                            dataEx.EndMonthDate = DeviceState.MonthArchiveEndDate.Value;
                            Log(string.Format("Дата окончания опроса месячных архивов скорректирована на {0} (на приборе пока нет месячных архивов позже).", dataEx.EndMonthDate.ToString("yyyy-MM")));
                        }
                    if (DeviceState.MonthArchiveStartDate.HasValue)
                        if (dataEx.EndMonthDate < DeviceState.MonthArchiveStartDate.Value)
                        {
                            dataEx.EndMonthDate = DeviceState.MonthArchiveStartDate.Value;
                            Log(string.Format("Дата окончания опроса месячных архивов скорректирована на {0} (на приборе нет месячных архивов ранее).", dataEx.EndMonthDate.ToString("yyyy-MM")));
                        }
                }
                else
                {
                    if (dataEx.MonthPeriodType == PeriodType.OnlyStart ||
                        dataEx.MonthPeriodType == PeriodType.All)
                    {
                        dataEx.EndMonthDate = DeviceState.MonthArchiveEndDate.Value;
                        Log(string.Format("Дата окончания опроса месячных архивов скорректирована на {0} (на приборе пока нет месячных архивов позже).", dataEx.EndMonthDate.ToString("yyyy-MM")));
                    }
                }

            }
        }

        /// <summary>
        /// OpenDevice is attempted only after CanOpenDevice returns true and only while the link is
        /// not flagged open; a false return becomes OpenDeviceException.
        /// </summary>
        protected abstract bool OpenDevice();
        /// <summary>
        /// RunDataExchange ignores the return value of CloseDevice and clears the link flag
        /// regardless.
        /// </summary>
        protected abstract bool CloseDevice();
        protected abstract bool CanOpenDevice();

        /// <summary>
        /// Bitmask test against the DeviceCharacteristics values. With RequiredCharacteristics = 6
        /// (ARCHIVE_DAY | ARCHIVE_HOUR), ARCHIVE_DAY gives 6 &amp; 2 = 2, so true, and EVENTS gives
        /// 6 &amp; 16 = 0, so false. A mask of several bits passes only if all of them are set. It
        /// reads OptionsDataExchange, so that property must already be set.
        /// </summary>
        protected bool IsAvailableAndRequiredCharacteristic(int characteristic)
        {
            return (OptionsDataExchange.RequiredCharacteristics & characteristic) == characteristic;
        }

        /// <summary>
        /// Log, UpdateProgress and Warn forward to Logger and do nothing when it is null, so
        /// subclasses can call them without checking.
        /// </summary>
        protected void Log(string message)
        {
            if (Logger != null)
                Logger.Log(message);
        }

        protected void UpdateProgress(double percent)
        {
            if (Logger != null)
                Logger.Update(percent);
        }

        protected void Warn(Exception e)
        {
            if (Logger != null)
                Logger.Warn(e);
        }

        /// <summary>
        /// Return value of CorrectArchiveDateByDeviceState. Result defaults to true, so only the
        /// rejection paths set it to false, and on those paths the dates are the requested ones
        /// unchanged.
        /// </summary>
        private class DtoDateTime
        {
            public DateTime DataExStartArchiveDate { get; set; }
            public DateTime DataExEndArchiveDate { get; set; }
            public bool Result { get; set; } = true;
        }
    }
}
