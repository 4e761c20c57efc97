/*
 * Custom exception type whose two constructors pass a message, and optionally a cause, straight to
 * Exception.
 */
using System;

namespace Welnolin.Base.Dispatcher.Reports.Model
{
    public class AdditionalParametersParseException : Exception
    {
        /// <summary>
        /// Keeps the causing exception as InnerException so its details and stack trace remain
        /// available.
        /// </summary>
        public AdditionalParametersParseException(string message, Exception innerException) : base(message, innerException) { }
        public AdditionalParametersParseException(string message) : base(message) { }
    }
}
