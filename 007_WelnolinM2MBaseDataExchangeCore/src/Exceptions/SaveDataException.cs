/*
 * Exception type that only forwards a message and inner cause to Exception.
 */
using System;

namespace Welnolin.M2M.Base.DataExchangeCore.Exceptions
{

    public class SaveDataException : Exception
    {
        public SaveDataException(string message, Exception innerException) : base(message, innerException)
        {

        }

    }
}
