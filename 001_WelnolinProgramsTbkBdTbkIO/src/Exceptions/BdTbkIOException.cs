/*
 * Message-only exception thrown when reading the database's object files fails.
 */
using System;

namespace Welnolin.Programs.Tbk.BdTbkIO.Exceptions
{
    public class BdTbkIOException : Exception
    {
        public BdTbkIOException(string message) : base(message)
        {
        }
    }
}
