using System;

namespace Welnolin.M2M.Base.Protocols.Base.Exceptions
{
	/// <summary>
	/// The device's mode does not allow writing.
	/// </summary>
	public class DeviceUnsuitableStateForWritingException : Exception
	{
		public DeviceUnsuitableStateForWritingException(string message) : base(message)
		{
		}
	}
}
