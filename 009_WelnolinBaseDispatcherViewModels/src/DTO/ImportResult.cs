namespace Welnolin.Base.Dispatcher.ViewModels.DTO
{
    /// <summary>
    /// The values are implicit, so OK is 0 and is also the default value.
    /// </summary>
    public enum ImportResult
    {
        OK,
        ERROR,
        INTERRUPTED
    }
}
