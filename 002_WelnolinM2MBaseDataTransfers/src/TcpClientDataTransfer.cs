/*
 * Runs a request and reply over a TcpConnection, shaped like the serial transfer: the request is
 * logged, TcpConnection.Recv writes it and fills a 255-byte buffer, and the reply is trimmed,
 * logged and optionally checked. No reply, a failure and a rejected reply all come back as an
 * empty array.
 */
namespace Welnolin.M2M.Base.DataTransfers
{
    using System;
    using System.Linq;
    using Welnolin.Common;

    public class TcpClientDataTransfer : BaseDataTransfer
    {
        public TcpClientDataTransfer(TcpConnection tcpConnection)
        {
            this.clientConnection = tcpConnection;
        }

        public TcpConnection clientConnection { get; set; }

        public override byte[] SendMessage(byte[] message, int timeoutInMS, string description, bool hideMessageInLog = false)
        {
            return this.SendMessage(message, timeoutInMS, null, description, hideMessageInLog);
        }

        public override byte[] SendMessage(byte[] message, int timeoutInMS, Func<byte[], byte[], bool> isAnswerRecived, string description, bool hideMessageInLog = false)
        {
            HexLogs.LogRequest(message, description, hideMessageInLog);
            int recieveBufferSize = 255;
            byte[] buffer = new byte[recieveBufferSize];

            // timeoutInMS is not passed on; the connection's Timeout property sets how long Recv
            // waits.
            var bytesCount = this.clientConnection.Recv(
              message, 
              buffer, 
              recieveBufferSize,
              isAnswerRecived);

            // Recv returns -1 on failure and 0 when nothing arrived.
            if ((bytesCount == -1 || bytesCount == 0))
            {
                HexLogs.LogResponse(null, description);
                return new byte[0];
            }

            byte[] copy = new byte[bytesCount];
            Array.Copy(buffer, copy, bytesCount);
            HexLogs.LogResponse(copy, description);

            if (isAnswerRecived != null)
            {
                // Called as (reply, request); the same predicate already ran inside Recv to end
                // the wait early.
                if (!isAnswerRecived(copy, message))
                {

                    NLogDebug.WriteLine("Получен не валидный ответ: " + Utils.BytesToHex(copy.ToArray()));
                    return new byte[0];
                }
            }

            return copy;
        }
    }
}
