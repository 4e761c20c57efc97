/*
 * Lists a process's states; NeverStarted is zero, so it is the enum's default value.
 */
namespace Welnolin.Programs.Tbk.TbkService.ImportExport.DTO
{
    public enum ProcessStatus
    {
        NeverStarted,
        Launched,
        Success,
        Error
    }
}
