/*
 * Contract for sending a request and getting a reply within a timeout, optionally ending early
 * when a caller predicate accepts the received bytes, plus Clean and Close.
 */
using System;

namespace Welnolin.M2M.Base.DataTransfers
{
	public interface IDataTransfer
	{
		byte[] SendMessage(byte[] message, int timeoutInMS, string description, bool hideMessageInLog = false);
		byte[] SendMessage(byte[] message, int timeoutInMS, Func<byte[], byte[], bool> answerRecived, string description, bool hideMessageInLog = false);

		void Clean();

		void Close();
	}
}
