/*
 * Describes, through BinarySerialization attributes, the 14-byte frame a device sends to
 * authenticate. The frame is 0x68, two length bytes, 0x68, an 8-byte ClientInfo block, a
 * modulo-256 checksum over that block, and then 0x16.
 */
using BinarySerialization;

namespace GsmServer
{
    public class ClientRequestAuth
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
        /// Both length bytes carry the serialized size of Info, which is 8 (four single bytes plus
        /// two 2-byte arrays), and Checksum is the byte sum of those 8 bytes modulo 256.
        /// </summary>
        [FieldOrder(4)]
        [FieldChecksum(nameof(Checksum), Mode = ChecksumMode.Modulo256)]
        [FieldLength(nameof(Length1))]
        [FieldLength(nameof(Length2))]
        public ClientInfo Info { get; set; }

        [FieldOrder(5)]
        public byte Checksum { get; set; }

        [FieldOrder(6)]
        public byte End { get; set; } = 0x16;
    }

    public class ClientInfo
    {
        [FieldOrder(0)]
        public byte Counter0P { get; set; }
        [FieldOrder(1)]
        public byte Address2 { get; set; }
        [FieldOrder(2)]
        public byte Command { get; set; } = 0x1B;
        [FieldOrder(3)]
        public byte Address1 { get; set; }
        [FieldOrder(4)]
        [FieldLength(2)]
        public byte[] ModuleType { get; set; }
        [FieldOrder(5)]
        [FieldLength(2)]
        public byte[] SerialNumber { get; set; }

    }
}
