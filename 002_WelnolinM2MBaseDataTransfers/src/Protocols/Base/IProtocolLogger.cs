using System;

namespace Welnolin.M2M.Base.Protocols.Base
{
	/// <summary>
	/// Log lines, progress in percent and warnings of a protocol device's exchange.
	/// </summary>
	public interface IProtocolLogger
	{
		void Log(string message);

		void Update(double percent);

		void Warn(Exception e);
	}
}
