/*
 * Gives device access errors from this protocol a distinct type that catch clauses can single out
 * from ProtocolDeviceAccessException.
 */
using Welnolin.M2M.Base.Protocols.Base.Exceptions;

namespace Welnolin.M2M.Tbk.TbkProtocol.Exceptions
{
	public class TbkDeviceAccessException : ProtocolDeviceAccessException
	{
	}
}
