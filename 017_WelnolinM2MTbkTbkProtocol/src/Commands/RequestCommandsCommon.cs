/*
 * Holds the single static counter that each request command's Counter4P reads and advances.
 */
namespace Welnolin.M2M.Tbk.TbkProtocol.Commands
{
    public static class RequestCommandsCommon
    {
        public static int Counter;
    }
}
