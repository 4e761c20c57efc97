/*
 * Describes a framed answer whose info block is a counter byte, an address byte and a variable run
 * of value bytes. Both length bytes give the info size, and a modulo-256 checksum covers the info
 * bytes.
 */
using BinarySerialization;

namespace Welnolin.M2M.Tbk.TbkProtocol.Commands
{
	public class AnswerCommandLong : IAnswerCommand
	{
		[FieldOrder(0)]
		public byte Start68_1 { get; set; } = 0x68;

        [FieldOrder(1)]
        public byte Length1 { get; set; }

        [FieldOrder(2)]
        public byte Length2 { get; set; }

		[FieldOrder(3)]
		public byte Start68_2 { get; set; } = 0x68;

        [FieldLength("Length1"), FieldLength("Length2"), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        [FieldOrder(4)]
        public InfoLong Info { get; set; }

		[FieldOrder(5)]
		public byte Checksum { get; set; }

		[FieldOrder(6)]
		public byte End { get; set; } = 0x16;
	}

	public class InfoLong : IInfo
	{
		[FieldOrder(0)]
		public byte Counter0P { get; set; }

		[FieldOrder(1)]
		public byte Address { get; set; }

		/// <summary>
		/// Has no fixed length, so it takes all the info bytes left after Counter0P and Address; an
		/// info length of 6 gives 4 value bytes.
		/// </summary>
		[FieldOrder(2)]
		public byte[] Value { get; set; }
	}
}
