/*
 * Enumerates import dialog outcomes; NONE is zero, the enum's default value.
 */
namespace Welnolin.Base.Dispatcher.Views.Import
{
    public enum ImportDialogResult
    {
        NONE = 0,
        CREATE_MANUAL_ADDRESS = 1,
        CREATE_DEFAULT_ADDRESS = 2,
        SKIP_PROJECT = 3
    }
}
