using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.Entities.Utils;
using Welnolin.Base.Dispatcher.IRepositories;
using Welnolin.Common;
using Welnolin.M2M.Base.ArchiveProtocols.Base;
using Welnolin.M2M.Base.ArchiveProtocols.Base.Model;
using Welnolin.M2M.Base.DataTransfers;
using Welnolin.M2M.Base.Protocols.Base;

namespace Welnolin.M2M.Base.DataExchangeCore
{
    /// <summary>
    /// Runs data exchange tasks: opens each meter's link, reads through the protocol device and
    /// stores what it yields through the repositories, together with the meter's last-read marks
    /// that the next task window starts from.
    /// </summary>
    public class DataExchangeTaskExecutor : IDataCollectListener, IProtocolLogger
    {
        private readonly IProtocolDeviceFactory _protocolDeviceFactory;
        private readonly IMeterValueRepository _meterValueRepository;
        private readonly IMeterEventRepository _meterEventRepository;
        private readonly IMeterRepository _meterRepository;
        private readonly IDeviceRepository _deviceRepository;
        private readonly IMeterSettingsValueRepository _meterSettingsValueRepository;
        private readonly IDataTransferFactory _dataTransferFactory = new DataTransferFactory();

        public event EventHandler TaskExecuted;
        public event EventHandler LogHandler;
        public event EventHandler ProgressBar;

        public DataExchangeTaskExecutor(IProtocolDeviceFactory protocolDeviceFactory,
            IMeterValueRepository meterValueRepository, IMeterEventRepository meterEventRepository,
            IMeterRepository meterRepository, IDeviceRepository deviceRepository,
            IMeterSettingsValueRepository meterSettingsValueRepository)
        {
            _protocolDeviceFactory = protocolDeviceFactory;
            _meterValueRepository = meterValueRepository;
            _meterEventRepository = meterEventRepository;
            _meterRepository = meterRepository;
            _deviceRepository = deviceRepository;
            _meterSettingsValueRepository = meterSettingsValueRepository;
        }

        #region Создание задач

        /// <summary>
        /// The current and archive tasks each meter requires, plus its settings.
        /// </summary>
        public static List<DataExchangeTask> CreateTasksByMeters(List<Meter> meters)
        {
            var tasks = new List<DataExchangeTask>();
            foreach (var meter in meters)
            {
                if (meter.CurrentValueRequired)
                    tasks.Add(DataExchangeTaskCreator.CreateCurrentTask(meter));
            }
            tasks.AddRange(CreateTasksByMetersWithoutCurrent(meters));
            return tasks;
        }

        public static List<DataExchangeTask> CreateTasksByMetersWithoutCurrent(List<Meter> meters)
        {
            var tasks = new List<DataExchangeTask>();
            foreach (var meter in meters)
            {
                tasks.Add(DataExchangeTaskCreator.CreateSettingsTask(meter));
                if (meter.EventsRequired)
                    tasks.Add(DataExchangeTaskCreator.CreateEventTask(meter));
            }
            tasks.AddRange(CreateHourTasksByMeters(meters));
            tasks.AddRange(CreateDayTasksByMeters(meters));
            tasks.AddRange(CreateMonthTasksByMeters(meters));
            tasks.AddRange(CreateIntervalTasksByMeters(meters));
            return tasks;
        }

        public static List<DataExchangeTask> CreateHourTasksByMeters(List<Meter> meters)
        {
            return meters.Where(m => m.HourValueRequired).Select(DataExchangeTaskCreator.CreateHourTask).ToList();
        }

        public static List<DataExchangeTask> CreateDayTasksByMeters(List<Meter> meters)
        {
            return meters.Where(m => m.DayValueRequired).Select(DataExchangeTaskCreator.CreateDayTask).ToList();
        }

        public static List<DataExchangeTask> CreateMonthTasksByMeters(List<Meter> meters)
        {
            return meters.Where(m => m.MonthValueRequired).Select(DataExchangeTaskCreator.CreateMonthTask).ToList();
        }

        public static List<DataExchangeTask> CreateIntervalTasksByMeters(List<Meter> meters)
        {
            return meters.Where(m => m.IntervalValueRequired).Select(DataExchangeTaskCreator.CreateIntervalTask).ToList();
        }

        #endregion

        #region Выполнение задач

        public void RunDataExchange(List<DataExchangeTask> tasks, CancellationTokenSource cancellationToken)
        {
            RunDataExchangeWithTempDataTransferType(tasks, cancellationToken, null);
        }

        /// <summary>
        /// A given transfer type replaces the device's own for this run only (the stored device is
        /// not changed).
        /// </summary>
        public void RunDataExchangeWithTempDataTransferType(List<DataExchangeTask> tasks, CancellationTokenSource cancellationToken, int? tempDataTransferType)
        {
            RunOnRegisteredThread(tasks, cancellationToken, meterTasks =>
            {
                var device = meterTasks[0].Device;
                if (tempDataTransferType.HasValue)
                {
                    device = new Device(device) { DataTransferDeviceModelType = tempDataTransferType.Value };
                }

                Log($"Соединение: {device.Description}");
                IDataTransfer dataTransfer = null;
                try
                {
                    dataTransfer = _dataTransferFactory.Configurate(_dataTransferFactory.GetExistOrCreateNew(device), device, meterTasks[0].Meter, true);
                }
                catch (Exception e)
                {
                    NLogDebug.WriteLine(e.Message);
                    NLogDebug.WriteLine(e.StackTrace);
                }

                return dataTransfer;
            });
        }

        /// <summary>
        /// Polls over a socket that a device opened to the server; the socket is not closed here.
        /// </summary>
        public void RunDataExcangeWithExistTcpClient(List<DataExchangeTask> tasks, CancellationTokenSource cancellationToken, TcpClient tcpClient, Device device)
        {
            var dataTransfer = new TcpClientDataTransfer(new TcpConnection(tcpClient));
            RunOnRegisteredThread(tasks, cancellationToken,
                meterTasks => _dataTransferFactory.Configurate(dataTransfer, device, meterTasks[0].Meter, false));
        }

        /// <summary>
        /// Runs the tasks meter by meter on the calling thread, which takes its turn for archive
        /// reads through MultiReadHelper while it is registered.
        /// </summary>
        private void RunOnRegisteredThread(List<DataExchangeTask> tasks, CancellationTokenSource cancellationToken, Func<List<DataExchangeTask>, IDataTransfer> openDataTransfer)
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            MultiReadHelper.AddThreadToList(threadId);
            try
            {
                foreach (var meterTasks in tasks.GroupBy(t => t.Meter).Select(g => g.ToList()))
                {
                    cancellationToken?.Token.ThrowIfCancellationRequested();
                    var dataTransfer = openDataTransfer(meterTasks);
                    if (dataTransfer == null)
                    {
                        foreach (var task in meterTasks)
                        {
                            EndTask(task, false, "Не удалось открыть соединение");
                        }
                        continue;
                    }

                    RunMeterTasks(meterTasks, dataTransfer, cancellationToken);
                }
            }
            finally
            {
                MultiReadHelper.RemoveThreadFromList(threadId);
            }
        }

        /// <summary>
        /// One protocol device serves all tasks of a meter. The meter's state and marks are saved
        /// after each task.
        /// </summary>
        private void RunMeterTasks(List<DataExchangeTask> meterTasks, IDataTransfer dataTransfer, CancellationTokenSource cancellationToken)
        {
            var meter = meterTasks[0].Meter;
            var protocolDevice = _protocolDeviceFactory.Create(meter, dataTransfer);
            protocolDevice.Logger = this;
            protocolDevice.DataCollectListener = this;

            foreach (var task in meterTasks)
            {
                cancellationToken?.Token.ThrowIfCancellationRequested();
                Log($"{meter.Description}: {task.MeterValueType.Description}");
                try
                {
                    protocolDevice.RunDataExchange(new OptionsDataExchange(new List<DataExchangeTask> { task }), cancellationToken);
                    SaveMeterState(meter, task, protocolDevice.ArchiveDeviceData);
                    EndTask(task, true, "Успешно");
                }
                catch (OperationCanceledException)
                {
                    EndTask(task, false, "Опрос остановлен");
                    throw;
                }
                catch (Exception e)
                {
                    NLogDebug.WriteLine(e.Message);
                    NLogDebug.WriteLine(e.StackTrace);
                    EndTask(task, false, e.Message);
                }
            }
        }

        private void EndTask(DataExchangeTask task, bool success, string message)
        {
            task.Success = success;
            task.Fail = !success;
            task.Status = message;
            Log($"{task.MeterValueType.Description}: {message}");
            TaskExecuted?.Invoke(this, new TaskDataExchangeExecutedEventArgs(task, success, message));
        }

        /// <summary>
        /// Keeps what the device reported about itself on the meter: its identity where the meter
        /// had none, the clock and checkout state that the task windows are computed from, and the
        /// events mark.
        /// </summary>
        private void SaveMeterState(Meter meter, DataExchangeTask task, ArchiveDeviceData data)
        {
            meter.ModelType = meter.ModelType ?? data.ModelType;
            meter.Number = meter.Number ?? data.SerialNumber;
            meter.Series = meter.Series ?? data.Series;

            var properties = meter.PropertiesList.Where(p => p.Key != Meter.CheckoutHourPropertyKey && p.Key != Meter.CheckoutDayPropertyKey
                && p.Key != Meter.ReadCurrentDateTimeStampPropertyKey && p.Key != Meter.ReadedCurrentDatePropertyKey).ToList();
            properties.Add(new KeyValueCode(Meter.CheckoutHourPropertyKey, data.CheckoutHour.ToString(), Meter.CheckoutHourPropertyKey));
            properties.Add(new KeyValueCode(Meter.CheckoutDayPropertyKey, data.CheckoutDay.ToString(), Meter.CheckoutDayPropertyKey));
            properties.Add(new KeyValueCode(Meter.ReadCurrentDateTimeStampPropertyKey,
                data.ReadCurrentDateTimeStamp.ToString(Meter.PropertyDateTimeFormat, CultureInfo.InvariantCulture), Meter.ReadCurrentDateTimeStampPropertyKey));
            properties.Add(new KeyValueCode(Meter.ReadedCurrentDatePropertyKey,
                data.ReadedCurrentDate.ToString(Meter.PropertyDateTimeFormat, CultureInfo.InvariantCulture), Meter.ReadedCurrentDatePropertyKey));
            meter.PropertiesList = properties;

            if (task.MeterValueType == MeterValueType.EVENT && data.MeterEventsLastReadTimeStamp.HasValue)
            {
                meter.LastEventsTimestamp = data.MeterEventsLastReadTimeStamp;
            }

            _meterRepository.Save(meter);
        }

        #endregion

        #region IDataCollectListener

        /// <summary>
        /// Archive values are upserted by timestamp, and the meter's mark for that archive moves to
        /// the newest stored record.
        /// </summary>
        public void notifyMeterValue(Meter meter, int valueType, List<MeterValue> meterValues)
        {
            if (meterValues.Count == 0)
            {
                return;
            }

            foreach (var meterValue in meterValues)
            {
                meterValue.MeterId = meter.Id;
            }

            _meterValueRepository.UpsertArchive(meter, valueType, meterValues);

            DateTime last = meterValues.Max(v => v.ReadTimestamp);
            if (valueType == MeterValueType.CURRENT.Value)
                meter.LastCurrentValueTimestamp = last;
            else if (valueType == MeterValueType.HOUR.Value && !(meter.LastHourValueTimestamp > last))
                meter.LastHourValueTimestamp = last;
            else if (valueType == MeterValueType.DAY.Value && !(meter.LastDayValueTimestamp > last))
                meter.LastDayValueTimestamp = last;
            else if (valueType == MeterValueType.MONTH.Value && !(meter.LastMonthValueTimestamp > last))
                meter.LastMonthValueTimestamp = last;
            else if (valueType == MeterValueType.INTERVAL.Value && !(meter.LastIntervalValueTimestamp > last))
                meter.LastIntervalValueTimestamp = last;
        }

        public void notifyMeterEvent(Meter meter, List<MeterEvent> meterEvents)
        {
            foreach (var meterEvent in meterEvents)
            {
                meterEvent.MeterId = meter.Id;
            }

            _meterEventRepository.UpsertAllForMeter(meter, meterEvents);
        }

        public void notifyMeterSettingValue(MeterSettingsValue settingsValue)
        {
            // The device sets the Meter navigation too; only the key is stored.
            settingsValue.Meter = null;
            _meterSettingsValueRepository.SaveData(settingsValue);
        }

        #endregion

        #region Журнал и прогресс

        public void Log(string message)
        {
            LogHandler?.Invoke(this, new LogExchangeEventArgs(message));
        }

        public void Update(double percent)
        {
            ProgressBar?.Invoke(this, new ProgressBarUpdateEventsArgs(percent));
        }

        public void Warn(Exception e)
        {
            Log("Ошибка: " + e.Message);
        }

        #endregion
    }
}
