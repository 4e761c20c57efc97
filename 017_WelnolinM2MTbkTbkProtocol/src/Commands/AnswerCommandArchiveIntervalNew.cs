/*
 * Describes a framed answer with interval archive records, laid out byte for byte like
 * AnswerCommandArchive2 but through its own InfoData3, ArchiveIntervalData1 and
 * ArchiveIntervalDataValue1 types. The frame is two 0x68 bytes, two equal length bytes, the info
 * block, a modulo-256 checksum and 0x16.
 */
using System.Collections.Generic;
using BinarySerialization;

namespace Welnolin.M2M.Tbk.TbkProtocol.Commands
{
	/// <summary>
	/// Ответ на запрос получения архивов за интервалы
	/// </summary>
	internal class AnswerCommandArchiveIntervalNew : IAnswerCommand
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
        /// The info size fills both length bytes, and only the info bytes are summed into Checksum.
        /// </summary>
        [FieldLength("Length1"), FieldLength("Length2"), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        [FieldOrder(4)]
        public InfoData3 Info { get; set; }

		[FieldOrder(5)]
		public byte Checksum { get; set; }

		[FieldOrder(6)]
		public byte End { get; set; } = 0x16;
	}

	public class InfoData3
	{
		[FieldOrder(0)]
		public byte Counter0P { get; set; }

		[FieldOrder(1)]
		public byte Address { get; set; }

		/// <summary>
		/// With no count, items are read until the info length is exhausted, and each item is
		/// bounded by its own leading Length byte.
		/// </summary>
		[FieldOrder(2)]
		public List<ArchiveIntervalData1> Data { get; set; }
	}

	public class ArchiveIntervalData1
	{
        [FieldOrder(0)]
        public byte Length { get; set; }

        [FieldLength("Length")]
        [FieldOrder(1)]
        public ArchiveIntervalDataValue1 Value { get; set; }
    }

    public class ArchiveIntervalDataValue1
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

		[FieldOrder(5)]
		public byte Second { get; set; }

        /// <summary>
        /// Takes whatever remains of the record after the six time bytes.
        /// </summary>
        [FieldOrder(6)]
        public byte[] RawData { get; set; }
    }
}
