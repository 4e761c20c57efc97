/*
 * Describes a fixed-length request frame for the BinarySerialization library, which writes the
 * properties in FieldOrder sequence. The frame has two 0x68 start bytes around a doubled length
 * byte, then the counter, address, command 0x15, parameter, index and size, then the checksum and
 * the 0x16 end byte. Every field tagged with FieldChecksum is summed modulo 256 into Checksum. The
 * counter byte comes from the static counter in RequestCommandsCommon, which the other request
 * commands share.
 */
using System;
using BinarySerialization;
using Welnolin.Common;
using Welnolin.M2M.Tbk.TbkProtocol;

namespace Welnolin.M2M.Tbk.TbkProtocol.Commands
{
    public class RequestCommandIndexArchive2
    {
        private byte[] _index;
        private byte[] _parameter;

        [FieldOrder(0)]
        public byte Start68_1 { get;} = 0x68;

        /// <summary>
        /// The 8 counts Counter4P, Address, Command, the two Parameter bytes, the two Index bytes
        /// and Size; the empty setter ignores any assigned value.
        /// </summary>
        [FieldOrder(1)]
        public byte Length1 { get => 8; private set { } }

        [FieldOrder(2)]
        public byte Length2 { get => 8; private set { } }

        [FieldOrder(3)]
        public byte Start68_2 { get;} = 0x68;

        [FieldOrder(4), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte Counter4P
        {
            // Each read advances the shared counter through 1 to 15. At 15 it returns 0x4F and
            // leaves 16, so the next read resets to 1 and returns 0x41.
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
        public byte Command { get; } = 0x15;

        [FieldOrder(7), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte[] Parameter
        {
            get { return _parameter; }
            // The two bytes are stored swapped, so {0x12, 0x34} goes out as 0x34, 0x12; null or
            // any other length becomes two zero bytes.
            set
            {
                if (value == null || value.Length != 2)
                {
                    _parameter = new byte[2];
                    return;
                }
                this._parameter = new byte[] { value[1], value[0] };
            }
        }

        [FieldOrder(8), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte[] Index
        {
            get { return _index; }
            // Unlike Parameter, the index keeps the byte order it was given.
            set
            {
                if (value == null || value.Length != 2)
                {
                    _index = new byte[2];
                    return;
                }
                this._index = new[] { value[0], value[1] };
            }
        }

        [FieldOrder(9), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte Size { get; set; } = 1;

        [FieldOrder(10)]
        public byte Checksum { get; private set; }

        [FieldOrder(11)]
        public byte End { get;} = 0x16;   
    }
}
