/*
 * Base exception for failures raised before communication starts, with or without a message.
 */
using System;

namespace Welnolin.M2M.Base.DataTransfers.Exceptions
{
	public class PreCommunicationException : Exception
	{
		public PreCommunicationException()
		{
		}

		public PreCommunicationException(string message) : base(message)
		{
		}
	}
}
