using System;

namespace Welnolin.Programs.Tbk.TbkService.TbkProject.Exceptions
{
    /// <summary>
    /// Stops a data exchange between a project and the device; the message tells why.
    /// </summary>
    public class ExportException : Exception
    {
        public ExportException(string message) : base(message)
        {
        }
    }
}
