/*
 * Lists the data formats for a parameter value, numbered 0 to 6.
 */
namespace Welnolin.Base.Tool.ProjectInterfaces.Enums
{
    public enum ParamDataFormatType
    {
        BYTE = 0, FLOAT = 1, TIME = 2, DATE = 3, COMPLEX_1 = 4, COMPLEX_2 = 5, COMPLEX_4 = 6
    }
}
