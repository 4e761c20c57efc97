/*
 * Event data for OneParamWriteMethod.Checked, pairing the source and destination parameters with
 * the outcome of comparing the written value against the read-back value.
 */
using System;
using IValueParam = Welnolin.Base.Tool.ProjectInterfaces.Interfaces.IValueParam;

namespace Welnolin.Base.Tool.DeviceContext.TemplateMethods.MethodEvents
{
    public class CheckWriteResultsEventArgs : EventArgs
    {
        public CheckWriteResultsEventArgs(bool success, IValueParam sourceValueParam,
            IValueParam destinationValueParam, byte[] rawValue = null)
        {
            Success = success;
            SourceValueParam = sourceValueParam;
            DestinationValueParam = destinationValueParam;
            RawValue = rawValue;
        }

        //сравнение значений сообщенного значения и того, которое хранится в контроллере
        public bool Success { get; set; }
        public IValueParam SourceValueParam { get; set; }
        public IValueParam DestinationValueParam { get; set; }
        /// <summary>
        /// Defaults to null; of the write paths, only the symbol-array path supplies it, with the
        /// bytes read back.
        /// </summary>
        public byte[] RawValue { get; set; }
    }
}
