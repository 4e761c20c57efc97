/*
 * Describes, for the BinarySerialization library, the byte layout of a framed answer that carries
 * archive records. The frame is two 0x68 bytes around two length bytes, then an info block, a
 * modulo-256 checksum and a closing 0x16. The info block holds a counter byte, an address byte and
 * length-prefixed records, each starting with five time bytes.
 */
using System.Collections.Generic;
using BinarySerialization;

namespace Welnolin.M2M.Tbk.TbkProtocol.Commands
{
	public class AnswerCommandArchive : IAnswerCommand
	{
		[FieldOrder(0)]
		public byte Start68_1 { get; set; } = 0x68;

        [FieldOrder(1)]
        public byte Length1 { get; set; }

        [FieldOrder(2)]
        public byte Length2 { get; set; }

		[FieldOrder(3)]
		public byte Start68_2 { get; set; } = 0x68;

        /// <summary>
        /// Both length bytes are bound to the byte size of Info, so they are written equal on
        /// output. On input they bound how far Info reads. The checksum is summed over the Info
        /// bytes only.
        /// </summary>
        [FieldLength("Length1"), FieldLength("Length2"), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        [FieldOrder(4)]
        public InfoData Info { get; set; }

		[FieldOrder(5)]
		public byte Checksum { get; set; }

		[FieldOrder(6)]
		public byte End { get; set; } = 0x16;
	}

	public class InfoData
	{
		[FieldOrder(0)]
		public byte Counter0P { get; set; }

		[FieldOrder(1)]
		public byte Address { get; set; }

		/// <summary>
		/// The list carries no count, so records are read one after another until the bytes bounded
		/// by Length1 run out.
		/// </summary>
		[FieldOrder(2)]
		public List<ArchiveData> Data { get; set; }
	}

	public class ArchiveData
	{
        [FieldOrder(0)]
        public byte Length { get; set; }

        [FieldLength("Length")]
        [FieldOrder(1)]
        public ArchiveDataValue Value { get; set; }
    }

    public class ArchiveDataValue
    {
        [FieldOrder(0)]
		public byte Year { get; set; }

		[FieldOrder(1)]
		public byte Month { get; set; }

		[FieldOrder(2)]
		public byte Day { get; set; }

		[FieldOrder(3)]
		public byte Hour { get; set; }

		[FieldOrder(4)]
		public byte Minute { get; set; }

        /// <summary>
        /// RawData has no length of its own, so it takes whatever the record's Length leaves after
        /// the five time bytes; for example, Length 9 leaves 4 bytes.
        /// </summary>
        [FieldOrder(5)]
        public byte[] RawData { get; set; }
    }
}
