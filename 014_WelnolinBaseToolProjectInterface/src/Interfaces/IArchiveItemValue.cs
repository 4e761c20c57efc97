/*
 * Contract for one archived value, exposed only as hex text.
 */
namespace Welnolin.Base.Tool.ProjectInterfaces.Interfaces
{
    public interface IArchiveItemValue
    {
        string HexValue { get; }
    }
}
