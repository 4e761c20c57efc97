/*
 * Declares a contract for objects that expose a raw, settable byte array named Value.
 */
namespace Welnolin.M2M.Tbk.TbkProtocol.Commands
{
    public interface IInfo
    {
        byte[] Value { get; set; }
    }
}
