/*
 * Describes a short read request: start byte 0x10, the counter, address, command 0x01, a two-byte
 * parameter and a type byte, then a modulo-256 checksum over those fields and the 0x16 end byte.
 */
using System;
using BinarySerialization;
using Welnolin.Common;

namespace Welnolin.M2M.Tbk.TbkProtocol.Commands
{
    public class RequestCommandRead
    {
        [FieldOrder(0)]
        public byte Start { get;} = 0x10;

        [FieldOrder(1), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte Counter4P
        {
            // Each read returns 0x40 plus the shared counter and increments it; values above 15
            // restart at 1.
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

        [FieldOrder(2), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte Address { get; set; }

        [FieldOrder(3), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte Command { get;} = 0x01;

        private byte[] _parameter;

        [FieldOrder(4), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte[] Parameter
        {
            get { return _parameter; }
            // The two bytes are stored swapped, so {0x01, 0x02} is sent as 0x02, 0x01; null or any
            // other length gives two zeros.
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

        /// <summary>
        /// Type has no setter or initializer, so it is always 0.
        /// </summary>
        [FieldOrder(5), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte Type { get;}

        [FieldOrder(6)]
        public byte Checksum { get; private set; }

        [FieldOrder(7)]
        public byte End { get;} = 0x16;
    }
}
