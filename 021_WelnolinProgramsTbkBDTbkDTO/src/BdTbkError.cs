/*
 * Collects error text in a StringBuilder, adding each message as its own line through AppendLine,
 * so messages pile up in call order; Algorithm.FullName reads the collected text.
 */
using System;
using System.Text;

namespace Welnolin.Programs.Tbk.BDTbkDTO
{
    [Serializable]
    public class BdTbkError
    {
        public BdTbkError(string message)
        {
            Message = new StringBuilder();
            Message.AppendLine(message);
        }

        public BdTbkError()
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
