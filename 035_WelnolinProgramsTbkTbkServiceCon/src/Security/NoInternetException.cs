using System;

namespace Welnolin.Programs.Tbk.TbkService.Configuration.Security
{
    /// <summary>
    /// The sign-in server cannot be reached.
    /// </summary>
    public class NoInternetException : Exception
    {
        public NoInternetException()
        {
        }

        public NoInternetException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
