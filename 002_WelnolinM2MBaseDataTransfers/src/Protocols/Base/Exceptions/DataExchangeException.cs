using System;

namespace Welnolin.M2M.Base.Protocols.Base.Exceptions
{
	/// <summary>
	/// A data exchange failed; the cause is the inner exception.
	/// </summary>
	public class DataExchangeException : Exception
	{
		public DataExchangeException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
