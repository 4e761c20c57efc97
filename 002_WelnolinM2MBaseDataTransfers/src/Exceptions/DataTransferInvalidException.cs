/*
 * Signals an invalid data transfer as a PreCommunicationException that carries only a message.
 */
namespace Welnolin.M2M.Base.DataTransfers.Exceptions
{
	public class DataTransferInvalidException : PreCommunicationException
	{
		public DataTransferInvalidException(string message) : base(message)
		{
		}
	}
}
