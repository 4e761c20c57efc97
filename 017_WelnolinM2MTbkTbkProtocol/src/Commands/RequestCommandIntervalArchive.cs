/*
 * Describes the request frame with command 0x0F, which carries a start date and time, an amount
 * and a parameter. BinarySerialization writes it in FieldOrder sequence between the 0x68 start
 * bytes and the 0x16 end byte. The constructor fills the six date fields, while Address, Amount
 * (default 0) and Parameter are left for the caller to set. Fields from Counter4P through
 * Parameter are summed modulo 256 into Checksum, and the counter comes from the shared
 * RequestCommandsCommon counter.
 */
using System;
using BinarySerialization;
using Welnolin.Common;

namespace Welnolin.M2M.Tbk.TbkProtocol.Commands
{
    class RequestCommandIntervalArchive
    {
        /// <summary>
        /// Each part goes through Utils.IntToBcd; the year is first offset from 2000, so 2024 is
        /// passed as 24.
        /// </summary>
        public RequestCommandIntervalArchive(DateTime dateTime)
        {
            Year = Utils.IntToBcd(dateTime.Year - 2000);
            Month = Utils.IntToBcd(dateTime.Month);
            Day = Utils.IntToBcd(dateTime.Day);
            Hour = Utils.IntToBcd(dateTime.Hour);
            Minute = Utils.IntToBcd(dateTime.Minute);
            Second = Utils.IntToBcd(dateTime.Second);
        }
        [FieldOrder(0)]
        public byte Start68_1 { get; } = 0x68;

        /// <summary>
        /// 0x0C is 12 bytes: the counter, address and command, the six date bytes, Amount, and a
        /// two-byte Parameter.
        /// </summary>
        [FieldOrder(1)]
        public byte Length1 { get; set; } = 0x0C;

        [FieldOrder(2)]
        public byte Length2 { get; set; } = 0x0C;

        [FieldOrder(3)]
        public byte Start68_2 { get; } = 0x68;

        [FieldOrder(4), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte Counter4P
        {
            // Each read uses up a number from the shared counter; once the counter passes 15 it
            // restarts at 1, which gives 0x41.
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
        public byte Command { get; } = 0x0F;

        [FieldOrder(7), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte Year { get; set; }

        [FieldOrder(8), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte Month { get; set; }

        [FieldOrder(9), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte Day { get; set; }

        [FieldOrder(10), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte Hour { get; set; }

        [FieldOrder(11), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte Minute { get; set; }

        [FieldOrder(12), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte Second { get; set; }

        [FieldOrder(13), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte Amount { get; set; }

        private byte[] _parameter;

        [FieldOrder(14), FieldChecksum("Checksum", Mode = ChecksumMode.Modulo256)]
        public byte[] Parameter
        {
            get { return _parameter; }
            // Null becomes two zero bytes; any other array is stored as given, without the byte
            // swap that the other commands apply and with no length check.
            set
            {
                if (value == null)
                {
                    _parameter = new byte[2];
                    return;
                }
                _parameter = value;
            }
        }

        [FieldOrder(15)]
        public byte Checksum { get; private set; }

        [FieldOrder(16)]
        public byte End { get; } = 0x16;
    }
}
