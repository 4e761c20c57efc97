/*
 * Describes the frame the server sends back after a device authenticates. It is 0x10, a counter
 * byte, address, command 0x1B, a two-byte parameter and a type byte, whose sum modulo 256 forms
 * Checksum, followed by 0x16.
 */
using BinarySerialization;
using Welnolin.M2M.Tbk.TbkProtocol.Commands;
using System;

namespace GsmServer.Commands
{
    public class ServerAnswerCommand
    {
        [FieldOrder(0)]
        public byte Start { get; } = 0x10;
        [FieldOrder(1)]
        [FieldChecksum(nameof(Checksum), Mode = ChecksumMode.Modulo256)]
        public byte Counter4P
        {
            // Each read advances the shared RequestCommandsCommon counter, restarting at 1 once it
            // exceeds 15. For example, counter 15 returns 79 and leaves 16, and the next read
            // resets to 1 and returns 65.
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
        [FieldOrder(2)]
        [FieldChecksum(nameof(Checksum), Mode = ChecksumMode.Modulo256)]
        public byte Address { get; set; }
        [FieldOrder(3)]
        [FieldChecksum(nameof(Checksum), Mode = ChecksumMode.Modulo256)]
        public byte Command { get; } = 0x1B;
        [FieldOrder(4)]
        [FieldChecksum(nameof(Checksum), Mode = ChecksumMode.Modulo256)]
        [FieldLength(2)]
        public byte[] Parameter
        {
            get => _parameter;
            // Null or wrong-length input becomes two zero bytes, while a two-byte input is stored
            // swapped, so {0x01, 0x02} is sent as 02 01.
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
        [FieldOrder(5)]
        [FieldChecksum(nameof(Checksum), Mode = ChecksumMode.Modulo256)]
        public byte Type { get; }
        [FieldOrder(6)]
        public byte Checksum { get; private set; }
        [FieldOrder(7)]
        public byte End { get; } = 0x16;

        private byte[] _parameter;
    }
}
