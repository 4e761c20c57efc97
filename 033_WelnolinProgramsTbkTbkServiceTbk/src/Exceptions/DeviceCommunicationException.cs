using System;

namespace Welnolin.Programs.Tbk.TbkService.TbkProject.Exceptions
{
    /// <summary>
    /// The connected device did not give what a project needs from it.
    /// </summary>
    public class DeviceCommunicationException : Exception
    {
        public DeviceCommunicationException()
        {
        }
    }
}
