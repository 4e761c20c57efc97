/*
 * Builds a framed request for archive records starting at a given moment. The constructor fills
 * the time fields. On serialization each field marked with FieldChecksum adds to the modulo-256
 * Checksum. Counter4P draws a fresh sequence number from the shared RequestCommandsCommon.Counter
 * every time it is read.
 */
using System;
using BinarySerialization;

namespace Welnolin.M2M.Tbk.TbkProtocol.Commands
{
    public class RequestCommandArchive
    {
        [FieldOrder(0)]
        public byte Start68_1 { get; } = 0x68;

        /// <summary>
        /// 0x0B is the count of bytes between the second 0x68 and Checksum: counter, address,
        /// command, five time bytes, Amount and two Parameter bytes, that is 1 + 1 + 1 + 5 + 1 + 2
        /// = 11.
        /// </summary>
        [FieldOrder(1)]
        public byte Length1 { get; set; } = 0x0B;

        [FieldOrder(2)]
        public byte Length2 { get; set; } = 0x0B;

        [FieldOrder(3)]
        public byte Start68_2 { get; }  = 0x68;

        [FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        [FieldOrder(4)]
        public byte Counter4P
        {
            // Each read advances the shared counter that RequestCommandIndexArchive also uses. As
            // a result, two reads give different values and can change the checksum.
            get
            {
                if (RequestCommandsCommon.Counter > 15)
                {
                    RequestCommandsCommon.Counter = 1;
                }

                // Returns 64 plus the counter, then increments it. Counter 1 gives 0x41 and
                // counter 15 gives 0x4F; the next read sees 16, resets the counter to 1 and gives
                // 0x41 again.
                return (byte)(64 + RequestCommandsCommon.Counter++);
            }
            set
            {
                // Stores the value straight into the shared counter. A value above 15 is reset to
                // 1 on the next read.
                RequestCommandsCommon.Counter = value;
            }
        }

        [FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        [FieldOrder(5)]
        public byte Address { get; set; }

        [FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        [FieldOrder(6)]
        public byte Command { get; } = 0x0E;

        [FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        [FieldOrder(7)]
        public byte Year { get; set; }

        [FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        [FieldOrder(8)]
        public byte Month { get; set; }

        [FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        [FieldOrder(9)]
        public byte Day { get; set; }

        [FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        [FieldOrder(10)]
        public byte Hour { get; set; }

        [FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        [FieldOrder(11)]
        public byte Minute { get; set; }

        /// <summary>
        /// The constructor does not fill Amount, Address or Parameter; they stay 0, 0 and unset
        /// until assigned.
        /// </summary>
        [FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        [FieldOrder(12)]
        public byte Amount { get; set; }

        private byte[] _parameter;
        [FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        [FieldOrder(13)]
        public byte[] Parameter
        {
            get
            {
                return _parameter;
            }
            // A null value is stored as two zero bytes, matching the two bytes counted in 0x0B.
            // Any other array is kept as given.
            set
            {
                if (value == null)
                {
                    _parameter = new byte[2];
                }
                else
                {
                    _parameter = value;
                }
            }
        }

        [FieldOrder(14)]
        public byte Checksum { get; private set; }

        [FieldOrder(15)]
        public byte End { get; } = 0x16;

        /// <summary>
        /// Only year, month, day, hour and minute are sent; seconds are dropped. The year is passed
        /// to IntToBcd as an offset from 2000, so 2023 becomes 23 before conversion.
        /// </summary>
        public RequestCommandArchive(DateTime dateTime)
        {
            Year = Welnolin.Common.Utils.IntToBcd(dateTime.Year - 2000);
            Month = Welnolin.Common.Utils.IntToBcd(dateTime.Month);
            Day = Welnolin.Common.Utils.IntToBcd(dateTime.Day);

            Hour = Welnolin.Common.Utils.IntToBcd(dateTime.Hour);
            Minute = Welnolin.Common.Utils.IntToBcd(dateTime.Minute);
        }
    }
}
