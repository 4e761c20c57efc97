/*
 * Defines an exception for a parameter value that does not fit its format. Its three usual
 * constructors pass the message and inner exception to Exception.
 */
using System;


namespace Welnolin.Base.Tool.ProjectInterfaces.Exceptions
{
    public class ParamFormatInvalidValueException : Exception
    {
        public ParamFormatInvalidValueException(string message, Exception innerException) : base(message, innerException)
        {

        }

        public ParamFormatInvalidValueException(string message) : base(message)
        {
        }

        public ParamFormatInvalidValueException()
        {
        }
    }
}
