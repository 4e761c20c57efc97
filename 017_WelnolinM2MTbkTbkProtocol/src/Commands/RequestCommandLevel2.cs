/*
 * Describes the long-frame form of the command 0x17 request. It has 0x68 start bytes around a
 * doubled length byte, then the counter, address, command, level and a four-byte password. A
 * modulo-256 checksum of those fields and the 0x16 end byte follow. The counter is drawn from the
 * static counter in RequestCommandsCommon, so each read of Counter4P also advances the numbering
 * used by every other request.
 */
using BinarySerialization;
using Welnolin.Common;
using Welnolin.M2M.Tbk.TbkProtocol;

namespace Welnolin.M2M.Tbk.TbkProtocol.Commands
{
    public class RequestCommandLevel2
    {
        [FieldOrder(0)]
        public byte Start68_1 { get;} = 0x68;

        /// <summary>
        /// Fixed at 8: the counter, address, command and level take one byte each, plus four
        /// password bytes; the empty setter discards assigned values.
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
            // A counter of 15 yields 0x4F; the next read finds 16, resets it to 1 and yields 0x41.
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
        public byte Command { get; } = 0x17;

        [FieldOrder(7), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte Level { get; set; }

        private byte[] _password;

        [FieldOrder(8), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte[] Password
        {
            // A stored password is sent only if it is exactly 4 bytes long. In every other case,
            // four zero bytes go out instead, as the length byte counts 4.
            get
            {
                if (_password == null || _password.Length != 4)
                    return new byte[4];
                return _password;
            }
            set => _password = value;
        }

        [FieldOrder(9)]
        public byte Checksum { get; private set; }

        [FieldOrder(10)]
        public byte End { get;} = 0x16;
    }
}
