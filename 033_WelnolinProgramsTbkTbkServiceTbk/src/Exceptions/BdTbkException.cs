using System;

namespace Welnolin.Programs.Tbk.TbkService.TbkProject.Exceptions
{
    /// <summary>
    /// A module template from the BD folder could not be turned into a project.
    /// </summary>
    public class BdTbkException : Exception
    {
        public BdTbkException(string message) : base(message)
        {
        }

        public BdTbkException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
