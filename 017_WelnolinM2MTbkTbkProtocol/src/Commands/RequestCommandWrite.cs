/*
 * Describes a write request in a long frame. It has 0x68 start bytes around a doubled length byte,
 * then the counter, address, command 0x05, a two-byte parameter and the new value bytes, followed
 * by a modulo-256 checksum of those fields and the 0x16 end byte. Both length bytes are derived
 * from NewValue, so NewValue must be set before the frame is serialized.
 */
using BinarySerialization;
using Welnolin.Common;

namespace Welnolin.M2M.Tbk.TbkProtocol.Commands
{
    public class RequestCommandWrite
    {
        [FieldOrder(0)]
        public byte Start68_1 { get;} = 0x68;

        /// <summary>
        /// Adds 5 for the counter, address, command and the two Parameter bytes, so a 3-byte value
        /// gives 8. The cast keeps only the low 8 bits, so 251 bytes would give 0.
        /// </summary>
        [FieldOrder(1)]
        public byte Length1 { get => (byte)(NewValue.Length + 5); private set { } }

        [FieldOrder(2)]
        public byte Length2 { get => (byte)(NewValue.Length + 5); private set { } }

        [FieldOrder(3)]
        public byte Start68_2 { get;} = 0x68;

        [FieldOrder(4), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte Counter4P
        {
            get
            {
                if (RequestCommandsCommon.Counter > 0xf)
                {
                    RequestCommandsCommon.Counter = 0x1;
                }
                return (byte)(0x40 + RequestCommandsCommon.Counter++);
            }
            set => RequestCommandsCommon.Counter = value;
        }

        [FieldOrder(5), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte Address { get; set; }

        [FieldOrder(6), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte Command { get;} = 0x05;

        private byte[] _parameter;

        [FieldOrder(7), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte[] Parameter
        {
            get { return _parameter; }
            // Stored swapped; null or any length other than 2 becomes two zero bytes.
            set
            {
                if (value == null || value.Length != 2)
                {
                    _parameter = new byte[2];
                    return;
                }
                _parameter = new byte[] { value[1], value[0] };
            }
        }

        [FieldOrder(8), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte[] NewValue { get; set; }

        [FieldOrder(9)]
        public byte Checksum { get; private set; }

        [FieldOrder(10)]
        public byte End { get; } = 0x16;
    }
}
