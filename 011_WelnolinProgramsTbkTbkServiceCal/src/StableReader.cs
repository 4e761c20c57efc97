/*
 * Polls a set of device parameters until each one has a value accepted by its measurement queue or
 * a time budget runs out. Read builds one queue per parameter from Config, then makes repeated
 * passes over the parameters that still lack a value. It reads each one through the device,
 * raising ParameterMeasured for every raw reading and ParameterReaded when a queue first reports a
 * value. Between passes it sleeps so that passes start no more often than the configured delay. A
 * finished or cancelled run raises ParametersReadingFinished, whose success flag says whether
 * every parameter got a value.
 */
using Welnolin.Common;
using Welnolin.M2M.Tbk.TbkProtocol;
using Welnolin.Programs.Tbk.TbkService.Calibration.Base;
using Welnolin.Programs.Tbk.TbkService.Calibration.Config;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Welnolin.Programs.Tbk.TbkService.Calibration
{
    /// <summary>
    /// Reader read parameters intervally
    /// </summary>
    public class StableReader : Reader
    {
        readonly TbkDevice _tbkDevice;
        /// <summary>
        /// Replaced on each Read call, so the queues and accepted values describe only the most
        /// recent run.
        /// </summary>
        Dictionary<DeviceParameter, MeasurementFixedSizeQueue> _parameterToMeasurementQueueMap = new Dictionary<DeviceParameter, MeasurementFixedSizeQueue>();

        public StableReaderConfig Config { get; set; }
        /// <summary>
        /// Set to true when Read starts and back to false only in FireFinishEvent.
        /// </summary>
        public Boolean IsBusy { get; set; }

        public StableReader(TbkDevice tbkDevice)
        {
            Config = new StableReaderConfig();

            _tbkDevice = tbkDevice;
        }

        /// <summary>
        /// Reading for a limited period. 
        /// If during this time we manage to read all the parameters, then the event "ParametersReadingFinished" will come up with a parameter "IsFinishedSuccessfully == true"
        /// If during this time we do not manage to read all the parameters, then the event "ParametersReadingFinished" will come up with a parameter "IsFinishedSuccessfully == false"
        /// </summary>
        public override void Read(List<DeviceParameter> parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            IsBusy = true;

            InitMeasurementMap(parameters);

            Stopwatch totalStopWatch = Stopwatch.StartNew();
            while (true)
            {
                Stopwatch betweenMeasurementStopWatch = Stopwatch.StartNew();
                // Iterates a list built at the start of the pass; a parameter whose queue gets a
                // value during the pass is dropped from the next pass onward.
                foreach (DeviceParameter tbkParameter in GetUnreadTbkParameters())
                {
                    if (Read(tbkParameter))
                    {
                        this.OnParameterReaded(new DeviceParameterReadedEventArgs(tbkParameter, GetParameterValue(tbkParameter)));
                    }

                    // On cancellation the finish event is raised first, so listeners see IsBusy
                    // false and a success flag before OperationCanceledException propagates.
                    if (cancellationToken.IsCancellationRequested == true)
                    {
                        FireFinishEvent();

                        cancellationToken.ThrowIfCancellationRequested();
                    }    

                    // The time check comes after a read, so each pass reads at least one parameter
                    // even when the sleep before it used up the remaining budget.
                    if (IsTimeUp(totalStopWatch) == true)
                    {
                        break;
                    }
                }

                if (GetUnreadTbkParameters().Count == 0 || IsTimeUp(totalStopWatch) == true)
                {
                    break;
                }

                // Example: with a 500 ms delay and a pass that took 120 ms, the thread sleeps 380
                // ms; after a pass of 500 ms or longer the next pass starts at once.
                betweenMeasurementStopWatch.Stop();
                
                // Если осталось время, то вытаскиваем параметры с минимальным интервалом, рекомендуется опрашивать каждые N миллисекунд
                SleepBeforeNextMeasurement(betweenMeasurementStopWatch.ElapsedMilliseconds);
            }

            totalStopWatch.Stop();
            
            FireFinishEvent();
        }

        private void FireFinishEvent()
        {
            IsBusy = false;

            // Success depends only on whether every queue has a value. An empty parameter list, or
            // a cancel that arrives after the last value, therefore reports success.
            if (GetUnreadTbkParameters().Count == 0)
            {
                OnParametersReadingFinished(new DeviceParametersReadingFinishedEventArgs(success: true));
            }
            else
            {
                OnParametersReadingFinished(new DeviceParametersReadingFinishedEventArgs(success: false));
            }
        }

        private void InitMeasurementMap(List<DeviceParameter> tbkParameters)
        {
            // Duplicate parameters in the list collapse to one key, because the indexer overwrites
            // an existing entry instead of throwing.
            _parameterToMeasurementQueueMap = new Dictionary<DeviceParameter, MeasurementFixedSizeQueue>();
            foreach (DeviceParameter tbkParameter in tbkParameters)
            {
                _parameterToMeasurementQueueMap[tbkParameter] = new MeasurementFixedSizeQueue(Config.NumberOfMeasurementsRequired, Config.AcceptableOffsetBetweenMeasurementValues);
            }
        }

        private double? GetParameterValue(DeviceParameter tbkParameter)
        {
            // The dictionary indexer throws KeyNotFoundException for a parameter that was not
            // passed to the current Read.
            return _parameterToMeasurementQueueMap[tbkParameter].ReadedValue;
        }

        private Boolean IsTimeUp(Stopwatch stopWatch)
        {
            return stopWatch.Elapsed.TotalMilliseconds > Config.MillisecondsAllocatedTimeForMeasurements;
        }

        private void SleepBeforeNextMeasurement(double betweenMeasurementTotalMilliseconds)
        {
            // The elapsed time is truncated to whole milliseconds before it is subtracted from the
            // delay.
            if (betweenMeasurementTotalMilliseconds < Config.MillisecondsDelayBetweenMeasurements)
                Thread.Sleep(Config.MillisecondsDelayBetweenMeasurements - (int)betweenMeasurementTotalMilliseconds);
        }

        private List<DeviceParameter> GetUnreadTbkParameters()
        {
            List<DeviceParameter> tbkParameters = new List<DeviceParameter>();
            foreach (DeviceParameter tbkParameter in _parameterToMeasurementQueueMap.Keys)
            {
                if (_parameterToMeasurementQueueMap[tbkParameter].HasValue == false)
                {
                    tbkParameters.Add(tbkParameter);
                }
            }

            return tbkParameters;
        }

        private Boolean Read(DeviceParameter tbkParameter)
        {
            MeasurementFixedSizeQueue measurementFixedSizeQueue = _parameterToMeasurementQueueMap[tbkParameter];

            if (measurementFixedSizeQueue.HasValue == false)
            {
                // Если у параметра уже прочитали заданное количество измерений, то ничего не делаем
                Double? readedParameterValue = null;
                // A failed device read is logged and left as null. The null is still reported
                // through ParameterMeasured and enqueued, so the queue decides how a missed
                // reading counts.
                try
                {
                            NLogDebug.WriteLine($"StableReader.Read " + tbkParameter.Id + " START *************************************");
                            readedParameterValue = _tbkDevice.ReadDoubleValue(tbkParameter.Key);
                            NLogDebug.WriteLine($"StableReader.Read " + tbkParameter.Id + " END *************************************");
                }
                catch (Exception ex)
                {
                    NLogDebug.WriteLine($"Exception  Reader.Read " + ex.GetType()?.ToString() + " ; " + ex.Message);
                }

                this.OnParameterMeasured(new DeviceParameterMeasuredEventArgs(tbkParameter, readedParameterValue));
                measurementFixedSizeQueue.Enqueue(readedParameterValue);

                // Returns true only on the reading that made the queue report a value, and that
                // result is what triggers ParameterReaded in the caller.
                if (measurementFixedSizeQueue.HasValue)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            return false;
        }
    }
}
