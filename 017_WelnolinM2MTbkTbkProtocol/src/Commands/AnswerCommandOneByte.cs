/*
 * Describes an answer made of exactly one byte, read as a one-element array.
 */
using BinarySerialization;

namespace Welnolin.M2M.Tbk.TbkProtocol.Commands
{
	public class AnswerCommandOneByte : IAnswerCommand
	{
        [FieldLength(1)]
        [FieldOrder(0)]
        public byte[] Value { get; set; }
    }
}
