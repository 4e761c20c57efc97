/*
 * Defines how a device reader reports parameter values. A caller passes a list of DeviceParameter
 * entries to Read, and an implementation raises ParameterMeasured and ParameterReaded with
 * per-parameter event args. It also raises ParametersReadingFinished with a success flag. The
 * events are plain EventHandler, so subscribers cast the EventArgs to the matching args type.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Welnolin.Programs.Tbk.TbkService.Calibration.Base
{
    public interface IReader
    {
        event EventHandler ParameterMeasured;
        void Read(List<DeviceParameter> deviceParameters, CancellationToken cancellationToken);
        event EventHandler ParameterReaded;
    }

    public class DeviceParameter
    {
        public DeviceParameter(string key)
        {
            // Id stays null with this constructor.
            Key = key;
        }

        public DeviceParameter(string key, string id)
        {
            Key = key;
            Id = id;
        }

        public string Key { get; set; }
        public string Id { get; set; }
    }
    
    public class DeviceParameterMeasuredEventArgs: EventArgs
    {
        public DeviceParameter DeviceParameter { get; set; }
        public DeviceParameterMeasuredEventArgs(DeviceParameter deviceParameter, double? value)
        {
            DeviceParameter = deviceParameter;
            Value = value;
        }

        public double? Value { get; set; }
    }

    /// <summary>
    /// Derives from the measured args, so a handler that casts to DeviceParameterMeasuredEventArgs
    /// accepts both kinds of event.
    /// </summary>
    public class DeviceParameterReadedEventArgs : DeviceParameterMeasuredEventArgs
    {
        public DeviceParameterReadedEventArgs(DeviceParameter deviceParameter, double? value) : base(deviceParameter, value)
        {
        }
    }

    public class DeviceParametersReadingFinishedEventArgs: EventArgs
    {
        public bool Success { get; set; }

        public DeviceParametersReadingFinishedEventArgs(bool success)
        {
            Success = success;
        }
    }
    
    public abstract class Reader: IReader
    {
        public  event EventHandler ParameterMeasured;
        public  event EventHandler ParameterReaded;
        /// <summary>
        /// The default token is never cancelled; the IReader signature has no default, so calls
        /// made through the interface must pass a token.
        /// </summary>
        public abstract void Read(List<DeviceParameter> deviceParameters, CancellationToken cancellationToken = new CancellationToken());

        /// <summary>
        /// Declared only on this base class, so subscribers holding just an IReader cannot reach
        /// it.
        /// </summary>
        public event EventHandler ParametersReadingFinished;
        
        protected virtual void OnParameterMeasured(DeviceParameterMeasuredEventArgs e)
        {
            // The null-conditional call makes raising with no subscribers a no-op; subclasses
            // raise every event through these virtual methods.
            ParameterMeasured?.Invoke(this, e);
        }
        protected virtual void OnParameterReaded(DeviceParameterReadedEventArgs e)
        {
            ParameterReaded?.Invoke(this, e);
        }
        protected virtual void OnParametersReadingFinished(DeviceParametersReadingFinishedEventArgs e)
        {
            ParametersReadingFinished?.Invoke(this, e);
        }
    }
}
