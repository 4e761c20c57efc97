/*
 * Contract for turning a parameter value into formatted text from bytes or hex, parsing text back
 * to bytes or hex, and checking a string against a next symbol.
 */
namespace Welnolin.Base.Tool.ProjectInterfaces.Interfaces
{
    public interface IParamFormat
    {
        string Format(byte[] rawValueArr);
        string SafeFormat(byte[] rawValueArr);
        string Format(string rawValueHex);
        byte[] Parse(string formatedValue);
        string ParseToHex(string formatedValue);
        bool CheckFormat(string formatedValue, string nextSymbol, string fullString);
    }
}
