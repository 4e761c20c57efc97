/*
 * Describes a short request frame with no length bytes. It holds start byte 0x10, the counter,
 * address, command 0x17, level and password, then a modulo-256 checksum over those five fields and
 * the 0x16 end byte.
 */
using BinarySerialization;
using Welnolin.Common;
using Welnolin.M2M.Tbk.TbkProtocol;

namespace Welnolin.M2M.Tbk.TbkProtocol.Commands
{
    public class RequestCommandLevel
    {
        [FieldOrder(0)]
        public byte Start { get; } = 0x10;

        [FieldOrder(1), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte Counter4P
        {
            // Reading returns 0x40 plus the shared counter and then increments it; a counter above
            // 15 restarts at 1.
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
        public byte Command { get; } = 0x17;

        [FieldOrder(4), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte Level { get; set; }

        private byte[] _password;

        [FieldOrder(5), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte[] Password
        {
            // A stored 4-byte password is sent as it is. Anything else, null included, sends two
            // zero bytes, so the frame is two bytes shorter.
            get
            {
                if (_password == null || _password.Length != 4)
                    return new byte[2];
                return _password;
            }
            set => _password = value;
        }

        [FieldOrder(6)]
        public byte Checksum { get; private set; }

        [FieldOrder(7)]
        public byte End { get;} = 0x16;
    }
}
