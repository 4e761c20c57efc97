/*
 * Event data for OneParamWriteMethod.CheckingByReading, raised just before the read-back. It
 * carries the parameter being written and the parameter that receives the read result.
 */
using System;
using IValueParam = Welnolin.Base.Tool.ProjectInterfaces.Interfaces.IValueParam;


namespace Welnolin.Base.Tool.DeviceContext.TemplateMethods.MethodEvents
{
    public class ParameterReadEventArgs : EventArgs
    {
        public ParameterReadEventArgs(IValueParam sourceValueParam, IValueParam destinationValueParam)
        {
            SourceValueParam = sourceValueParam;
            DestinationValueParam = destinationValueParam;
        }

        public IValueParam SourceValueParam { get; set; }
        public IValueParam DestinationValueParam { get; set; }
    }
}
