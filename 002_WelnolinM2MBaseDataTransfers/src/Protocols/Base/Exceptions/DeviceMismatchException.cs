using System;

namespace Welnolin.M2M.Base.Protocols.Base.Exceptions
{
	/// <summary>
	/// The connected device is not of the expected type.
	/// </summary>
	public class DeviceMismatchException : Exception
	{
		public DeviceMismatchException(string message, string actual, string expected) : base(message)
		{
			Actual = actual;
			Expected = expected;
		}

		public string Actual { get; }

		public string Expected { get; }
	}
}
