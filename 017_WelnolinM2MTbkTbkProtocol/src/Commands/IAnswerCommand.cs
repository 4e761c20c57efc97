namespace Welnolin.M2M.Tbk.TbkProtocol.Commands
{
    /// <summary>
    /// Marks a frame type that the device sends as an answer.
    /// </summary>
    public interface IAnswerCommand
    {
    }
}
