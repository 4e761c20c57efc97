/*
 * Opens a serial port and dials a number over it with an AT command, reporting success only when
 * the modem's reply contains CONNECT. TryOpen runs the port check first, builds the ATD request
 * from PhoneForCSD, exchanges it through the inherited Recv and inspects the reply text. The port
 * check records a missing port in CurrentStatus.
 */
namespace Welnolin.M2M.Base.DataTransfers
{
    using System;
    using System.IO.Ports;
    using System.Linq;
    using System.Text;
    using Welnolin.Common;

    /// <summary>
    /// CSD equal GSM
    /// </summary>
    public class CSD : Uart
    {
        /// <summary>
        /// to call
        /// </summary>
        public bool TryOpen()
        {
            if (this.TryOpenUart() == false)
            {
                return false;
            }

            // A blank number stops here, after the port has already been opened by TryOpenUart.
            if (string.IsNullOrWhiteSpace(this.PhoneForCSD))
            {
                return false;
            }

            // 5000 serves both as the buffer size and as the length handed to Recv; the timeout
            // argument passed is 0.
            var recieveTimeout = 5000;
            var buffer = new byte[recieveTimeout];
            string ate = "ATD";

            var bytesToSend = Encoding.ASCII.GetBytes(ate + this.PhoneForCSD + "\r\n");
            NLogDebug.WriteLine("CSD call: ->" + BitConverter.ToString(bytesToSend));

            var bytesReceived = this.Recv(
                bytesToSend,
                buffer,
                recieveTimeout,
                (a, b) => true,
                0);
            // A negative count is failure; a count of zero goes on to an empty reply, which yields
            // false.
            if (bytesReceived < 0)
            {
                return false;
            }

            var copy = new byte[bytesReceived];
            Array.Copy(buffer, copy, bytesReceived);

            NLogDebug.WriteLine("CSD call: <-" + BitConverter.ToString(copy));

            var s = Encoding.ASCII.GetString(copy);
            // Any reply containing CONNECT counts, e.g. "CONNECT 9600"; replies such as NO CARRIER
            // or BUSY give false.
            return s.Contains("CONNECT");
        }

        public new bool TryOpenUart()
        {
            try
            {
                // Port names are matched case-insensitively against the ports the system reports,
                // so "com3" finds COM3.
                if (!SerialPort.GetPortNames().Any(x => string.Compare(x, this.PortName, true) == 0))
                {
                    NLogDebug.WriteLine(this.PortName + " port was not found");
                    this.CurrentStatus = ComCurrentStatus.ComPortNotExist;
                    return false;
                }

                // Logged before Open2 runs; the result returned is Open2's.
                NLogDebug.WriteLine(this.PortName + " TryOpen OK");
                return this.Open2();
            }
            catch (Exception ex)
            {
                // Any exception from the port listing or Open2 is recorded as a missing port.
                NLogDebug.WriteLine(this.PortName + " TryOpen Exception " + ex.Message);
                NLogDebug.WriteLine(ex.StackTrace ?? string.Empty);
                this.CurrentStatus = ComCurrentStatus.ComPortNotExist;
                return false;
            }
        }
    }
}
