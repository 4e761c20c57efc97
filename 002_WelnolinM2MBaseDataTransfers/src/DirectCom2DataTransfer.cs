/*
 * Exchanges a request and reply over a Uart. Each SendMessage logs the request, lets Uart.Recv
 * write it and collect up to 255 bytes, then trims, logs and optionally checks the reply. Callers
 * get a fresh array holding just the reply, or an empty array when nothing came back or the
 * predicate rejected it. Clean empties both port buffers, and Close closes the Uart.
 */
namespace Welnolin.M2M.Base.DataTransfers
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using Welnolin.Common;

    /// <summary>
    /// microusb direct port
    /// </summary>
    public class DirectCom2DataTransfer : BaseDataTransfer
    {
        public Uart Uart { get; set; }

        public DirectCom2DataTransfer(Uart uart)
        {
            this.Uart = uart;
        }

        /// <summary>
        /// Очистить буферы Com-порта
        /// </summary>
        public override void Clean()
        {
            NLogDebug.WriteLine("Clean. UART: " + this.Uart.ToString() + this.Uart.GetHashCode(), null);
            this.Uart.DiscardInBuffer();
            this.Uart.DiscardOutBuffer();
        }

        /// <summary>
        /// Отправить сообщение команды 
        /// и получить сообщение ответа
        /// </summary>
        /// <param name="message">исходный запрос</param>
        public override byte[] SendMessage(byte[] message, int timeoutInMS, string description, bool hideMessageInLog = false)
        {
            // Sends with no reply predicate, so any non-empty reply is returned.
            return this.SendMessage(message, timeoutInMS, null, description, hideMessageInLog);
        }

        public override byte[] SendMessage(byte[] message, int timeoutInMS, Func<byte[], byte[], bool> isAnswerRecived, string description, bool hideMessageInLog = false)
        {
            HexLogs.LogRequest(message, description, hideMessageInLog);

            Thread.Sleep(20); // чтобы порт успел закрыться или устройство провыключиться

            // The same 255 sizes the buffer and is passed to Recv as its length, together with the
            // predicate and the timeout.
            var recieveBufferSize = 255;
            var buffer = new byte[recieveBufferSize];

            var sw22 = Stopwatch.StartNew();
            var bytesCount = this.Uart.Recv(
                message,
                buffer,
                recieveBufferSize,
                isAnswerRecived,
                timeoutInMS);
            sw22.Stop();
            var ts23 = sw22.Elapsed;
            NLogDebug.WriteLine("DirectCom2DataTransfer: Uart.Recv TOTAL ELAPSED = " + ts23.TotalMilliseconds +
                                "MS");

            // Both -1 and 0 mean no reply; they are logged as a null response and returned as an
            // empty array.
            if (bytesCount == -1 || bytesCount == 0)
            {
                HexLogs.LogResponse(null, description);

                return new byte[0];
            }

            // Only the first bytesCount bytes are the reply: a 12-byte answer yields a 12-byte
            // array, not the 255-byte buffer.
            var copy = new byte[bytesCount];
            Array.Copy(buffer, copy, bytesCount);
            HexLogs.LogResponse(copy, description);

            if (isAnswerRecived != null)
            {
                // Called as (reply, request); a rejected reply is logged in hex and returned
                // empty, the same as no reply.
                if (!isAnswerRecived(copy, message))
                {
                    NLogDebug.WriteLine(
                        "Получен не валидный ответ: " + Utils.BytesToHex(copy.ToArray()));
                    return new byte[0];
                }
            }

            NLogDebug.WriteLine("DirectCom2DataTransfer: SendMessage result = " + bytesCount);
            return copy;
        }

        public override void Close()
        {
            this.Uart.Close();
        }
    }
}
