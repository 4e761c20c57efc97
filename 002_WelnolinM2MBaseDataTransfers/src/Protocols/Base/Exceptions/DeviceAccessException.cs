using System;

namespace Welnolin.M2M.Base.Protocols.Base.Exceptions
{
	/// <summary>
	/// An exchange stopped because the device refused access; the refusal is the inner exception.
	/// </summary>
	public class DeviceAccessException : Exception
	{
		public DeviceAccessException(Exception innerException) : base(innerException.Message, innerException)
		{
		}
	}
}
