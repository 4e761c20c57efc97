/*
 * Builds a fixed seven-byte request that reads one cell of an archive. It carries the shared
 * sequence counter, the address, command 0x15, a two-byte archive number and a two-byte cell
 * index. All seven bytes feed the modulo-256 checksum.
 */
using BinarySerialization;

namespace Welnolin.M2M.Tbk.TbkProtocol.Commands
{
	public class RequestCommandIndexArchive
	{
		[FieldOrder(0)]
		public byte Start68_1 { get; } = 0x68;

		/// <summary>
		/// Always reports 7: counter, address and command (3) plus Parameter (2) plus Index (2).
		/// The empty setter throws away any assigned value.
		/// </summary>
		[FieldOrder(1)]
		public byte Length1 { get { return 0x07; } private set { } }

		[FieldOrder(2)]
		public byte Length2 { get { return 0x07; } private set { } }

		[FieldOrder(3)]
		public byte Start68_2 { get; } = 0x68;


		[FieldOrder(4)]
		[FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
		public byte Counter4P
		{
			// Advances the same shared counter as RequestCommandArchive, so the two request types
			// draw from one sequence running 0x41 to 0x4F.
			get
			{
				if (RequestCommandsCommon.Counter > 15)
				{
					RequestCommandsCommon.Counter = 1;
				}

				return (byte)(64 + RequestCommandsCommon.Counter++);
			}
			set
			{
				RequestCommandsCommon.Counter = value;
			}
		}

		[FieldOrder(5)]
		[FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
		public byte Address { get; set; }

		[FieldOrder(6)]
		[FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
		public byte Command { get; } = 0x15;

		private byte[] _parameter;

		/// <summary>
		/// Номер считываемого архива
		/// </summary>
		[FieldOrder(7)]
		[FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
		public byte[] Parameter
		{
			get
			{
				return _parameter;
			}
			// Any input that is null or not exactly two bytes becomes two zero bytes. Otherwise
			// the two bytes are swapped into a new array: {0x12, 0x34} is stored as {0x34, 0x12}.
			set
			{
				if (value == null || value.Length != 2)
				{
					_parameter = new byte[2];
				}
				else
				{
					_parameter = new byte[] { value[1], value[0] };
				}
			}
		}

		private byte[] _index;

		/// <summary>
		/// Номер считываемой ячейки
		/// </summary>
		[FieldOrder(8)]
		[FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
		public byte[] Index
		{
			get
			{
				return _index;
			}
			// Unlike Parameter, this keeps the byte order as given, copying it into a new array; a
			// null input or one of the wrong length gives two zero bytes.
			set
			{
				if (value == null || value.Length != 2)
				{
					_index = new byte[2];
				}
				else
				{
					_index = new byte[] { value[0], value[1] };
				}
			}
		}

		[FieldOrder(9)]
		public byte Checksum { get; private set; }

		[FieldOrder(10)]
		public byte End { get; } = 0x16;
	}
}
