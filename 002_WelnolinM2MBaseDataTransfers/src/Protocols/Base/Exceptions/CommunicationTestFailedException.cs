using System;

namespace Welnolin.M2M.Base.Protocols.Base.Exceptions
{
	/// <summary>
	/// The device gave no valid answer to the communication test.
	/// </summary>
	public class CommunicationTestFailedException : Exception
	{
		public CommunicationTestFailedException(string message) : base(message)
		{
		}
	}
}
