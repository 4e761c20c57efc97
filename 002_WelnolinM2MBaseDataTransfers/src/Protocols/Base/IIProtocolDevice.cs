namespace Welnolin.M2M.Base.Protocols.Base
{
	/// <summary>
	/// Marks a device driver that talks a protocol directly.
	/// </summary>
	public interface IIProtocolDevice
	{
	}
}
