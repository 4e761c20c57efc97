/*
 * Event data for the Writting and Written events of OneParamWriteMethod. It carries the source
 * parameter whose Value is sent to the device and the destination parameter of that write.
 */
using System;
using IValueParam = Welnolin.Base.Tool.ProjectInterfaces.Interfaces.IValueParam;

namespace Welnolin.Base.Tool.DeviceContext.TemplateMethods.MethodEvents
{
    public class ParameterWriteEventArgs : EventArgs
    {
        public ParameterWriteEventArgs(IValueParam sourceValueParam, IValueParam destinationValueParam)
        {
            SourceValueParam = sourceValueParam;
            DestinationValueParam = destinationValueParam;
        }

        public IValueParam SourceValueParam { get; set; }
        public IValueParam DestinationValueParam { get; set; }
    }
}
