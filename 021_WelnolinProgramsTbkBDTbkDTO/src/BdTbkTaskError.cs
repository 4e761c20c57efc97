/*
 * Collects task error text the same way: each message given to the constructor or to AppendMessage
 * is added as a new line, and Task.FullName shows the collected text.
 */
using System;
using System.Text;

namespace Welnolin.Programs.Tbk.BDTbkDTO
{
    [Serializable]
    public class BdTbkTaskError
    {
        public BdTbkTaskError(string message)
        {
            Message = new StringBuilder();
            Message.AppendLine(message);
        }

        public BdTbkTaskError()
        {
            Message = new StringBuilder();
        }

        public StringBuilder Message { get; private set; }

        public void AppendMessage(string message)
        {
            Message.AppendLine(message);
        }
    }
}
