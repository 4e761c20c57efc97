/*
 * Exposes two settable flags whose names concern automatic value reading.
 */
namespace Welnolin.Base.Tool.DeviceContext
{
    public interface IServiceProgramConfiguration
    {
        bool AutoReadValues { get; set; }
        bool AutoReadOnlyEmptyParameters { get; set; }
    }
}
