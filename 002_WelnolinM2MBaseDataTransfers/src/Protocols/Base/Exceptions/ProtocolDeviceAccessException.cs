using System;

namespace Welnolin.M2M.Base.Protocols.Base.Exceptions
{
	/// <summary>
	/// The device refused access to what was asked at the current level.
	/// </summary>
	public class ProtocolDeviceAccessException : Exception
	{
		public ProtocolDeviceAccessException()
		{
		}
	}
}
