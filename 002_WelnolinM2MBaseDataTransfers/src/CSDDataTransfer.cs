/*
 * Same serial exchange as its base, but Close ends the call through TryCloseCSD and skips a null
 * Uart.
 */
namespace Welnolin.M2M.Base.DataTransfers
{
    public class CSDDataTransfer : DirectCom2DataTransfer
    {
        public CSDDataTransfer(Uart uart)
            : base(uart)
        {
        }

        public override void Close()
        {
            if (this.Uart != null)
            {
                this.Uart.TryCloseCSD();
            }
        }
    }
}
