using System;

namespace Welnolin.M2M.Base.Protocols.Base.Exceptions
{
	/// <summary>
	/// The link to the device could not be opened.
	/// </summary>
	public class OpenDeviceException : Exception
	{
		public OpenDeviceException(string message) : base(message)
		{
		}
	}
}
