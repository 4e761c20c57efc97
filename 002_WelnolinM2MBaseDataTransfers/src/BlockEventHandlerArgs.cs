/*
 * Event data for a busy flag: TcpConnection raises it with Value true before an operation and
 * false after, and Message names the operation.
 */
namespace Welnolin.M2M.Base.DataTransfers
{
    using System;

    public class BlockEventHandlerArgs : EventArgs
    {
        public BlockEventHandlerArgs(string message, bool value)
        {
            this.Message = message;
            this.Value = value;
        }

        public string Message { get; set; }

        public bool Value { get; set; }
    }
}
