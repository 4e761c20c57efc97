/*
 * Lists whether a parameter is an input or an output.
 */
namespace Welnolin.Base.Tool.ProjectInterfaces.Enums
{
    public enum ParamType
    {
        INPUT = 0, OUTPUT = 1
    }
}
