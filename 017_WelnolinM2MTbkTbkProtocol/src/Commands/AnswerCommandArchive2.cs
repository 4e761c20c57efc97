/*
 * Uses the same framed layout as AnswerCommandArchive, but each record has six time bytes (seconds
 * included) before its raw data. The frame is read through InfoData1, ArchiveIntervalData and
 * ArchiveIntervalDataValue.
 */
using System.Collections.Generic;
using BinarySerialization;

namespace Welnolin.M2M.Tbk.TbkProtocol.Commands
{
	internal class AnswerCommandArchive2 : IAnswerCommand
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
        /// Length1 and Length2 both take the size of Info, and the modulo-256 checksum covers only
        /// the Info bytes, not the 0x68 start bytes or the length bytes.
        /// </summary>
        [FieldLength("Length1"), FieldLength("Length2"), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        [FieldOrder(4)]
        public InfoData1 Info { get; set; }

		[FieldOrder(5)]
		public byte Checksum { get; set; }

		[FieldOrder(6)]
		public byte End { get; set; } = 0x16;
	}

	public class InfoData1
	{
		[FieldOrder(0)]
		public byte Counter0P { get; set; }

		[FieldOrder(1)]
		public byte Address { get; set; }

		/// <summary>
		/// Records are read until the Info length is used up; an Info holding only the counter and
		/// address bytes yields an empty list.
		/// </summary>
		[FieldOrder(2)]
		public List<ArchiveIntervalData> Data { get; set; }
	}

	public class ArchiveIntervalData
	{
        [FieldOrder(0)]
        public byte Length { get; set; }

        [FieldLength("Length")]
        [FieldOrder(1)]
        public ArchiveIntervalDataValue Value { get; set; }
    }

    public class ArchiveIntervalDataValue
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
        /// Takes the rest of the record after the six time bytes: a record Length of 10 leaves 4
        /// bytes here.
        /// </summary>
        [FieldOrder(6)]
        public byte[] RawData { get; set; }
    }
}
