/*
 * How much of an archive a task asks for, as chosen by OptionsDataExchange.ExtractPeriodType.
 */
namespace Welnolin.M2M.Base.ArchiveProtocols.Base
{
    public enum PeriodType
    {
        All,
        OnlyStart,
        StartAndEnd
    }
}
