/*
 * Writes a request straight to a SerialPort and reads back exactly five bytes, all within one
 * overall timeout. The port's own read and write timeouts are narrowed to the time left before
 * each call and restored afterwards. Nothing is logged, and the overload that takes a reply
 * predicate is left to the base.
 */
namespace Welnolin.M2M.Base.DataTransfers
{
    using System;
    using System.Diagnostics;
    using System.IO.Ports;

    /// <summary>
    /// microusb-to-ttl direct port
    /// </summary>
    public class DirectComDataTransfer : BaseDataTransfer
    {
        private readonly SerialPort _serialPort;

        private object _syncRoot = true;

        public DirectComDataTransfer(SerialPort serialPort)
        {
            this._serialPort = serialPort;
        }

        public override byte[] SendMessage(byte[] message, int timeoutInMS, string description, bool hideLogMessage = false)
        {
            // 0 means the default of 1000 ms.
            if (timeoutInMS == 0)
            {
                timeoutInMS = 1000;
            }

            var timeout = TimeSpan.FromMilliseconds(timeoutInMS);

            Stopwatch sw = Stopwatch.StartNew();

            var writeTimeoutSaved = this._serialPort.WriteTimeout;
            var readTimeoutSaved = this._serialPort.ReadTimeout;
            try
            {
                // Time left, floored at zero: a 1000 ms budget after 300 ms spent leaves 700 ms
                // for the next call.
                this._serialPort.WriteTimeout = (int)Math.Max((timeout - sw.Elapsed).TotalMilliseconds, 0);
                this._serialPort.Write(message, 0, message.Length);

                var responseBufferSize = 5;
                var buffer = new byte[responseBufferSize];
                var currentPosition = 0;
                // Loops until all five bytes have arrived, since each Read may return fewer; a
                // read that times out throws out of the method, and the finally still restores the
                // saved timeouts.
                while (responseBufferSize > 0)
                {
                    this._serialPort.ReadTimeout = (int)Math.Max((timeout - sw.Elapsed).TotalMilliseconds, 0);
                    var recived = this._serialPort.Read(buffer, currentPosition, responseBufferSize);

                    currentPosition += recived;
                    responseBufferSize -= recived;
                }

                // The same five-byte array is returned whatever the actual length of the reply.
                return buffer;
            }
            finally
            {
                this._serialPort.ReadTimeout = readTimeoutSaved;
                this._serialPort.WriteTimeout = writeTimeoutSaved;
            }
        }

        public override void Close()
        {
            this._serialPort.Close();
        }
    }
}
