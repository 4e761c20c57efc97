/*
 * Describes a fixed-size answer: a 0x10 start byte, six info bytes, a modulo-256 checksum and
 * 0x16.
 */
using BinarySerialization;

namespace Welnolin.M2M.Tbk.TbkProtocol.Commands
{
	public class AnswerCommandShort : IAnswerCommand
	{
		[FieldOrder(0)]
        public byte Start { get; set; } = 0x10;

		/// <summary>
		/// The checksum sums only the six Info bytes. FieldOrder values set only the order of
		/// fields, so the jump from 1 to 4 adds no bytes.
		/// </summary>
		[FieldOrder(1)]
		[FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
		public InfoShort Info { get; set; }

		[FieldOrder(4)]
		public byte Checksum { get; set; }

		[FieldOrder(5)]
		public byte End { get; set; } = 0x16;
    }

	public class InfoShort : IInfo
	{
		[FieldOrder(0)]
		public byte Counter0P { get; set; }

		[FieldOrder(1)]
		public byte Address { get; set; }

		[FieldLength(4)]
		[FieldOrder(2)]
		public byte[] Value { get; set; }
	}
}
