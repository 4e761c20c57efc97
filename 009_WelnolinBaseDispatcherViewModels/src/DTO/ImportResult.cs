namespace Welnolin.Base.Dispatcher.ViewModels.DTO
{
    /// <summary>
    /// The values are implicit, so OK is 0 and is also the default value. NONE (nothing went
    /// wrong yet) and CANCELED are the names the import service uses for OK and INTERRUPTED.
    /// </summary>
    public enum ImportResult
    {
        OK,
        ERROR,
        INTERRUPTED,
        NONE = OK,
        CANCELED = INTERRUPTED
    }
}
