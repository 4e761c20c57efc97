using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.M2M.Base.DataTransfers;
using Welnolin.M2M.Base.Protocols.Base;
using Welnolin.Common;
using Welnolin.M2M.Base.Protocols.Base.Exceptions;
using Welnolin.M2M.Tbk.TbkProtocol.Commands;
using Welnolin.M2M.Tbk.TbkProtocol.Configuration;
using Welnolin.M2M.Tbk.TbkProtocol.Exceptions;

namespace Welnolin.M2M.Tbk.TbkProtocol
{
    /// <summary>
    /// Driver for one metering device reached through the injected data transfer. Reads, writes and
    /// level changes go to NetworkDeviceAddress when it is set and to the static DeviceAddress
    /// otherwise.
    /// </summary>
    public class TbkDevice : ProtocolDevice, IIProtocolDevice
    {
        public TbkDevice(IDataTransfer dataTransfer)
        {
            this._dataTransfer = dataTransfer;
        }

        /// <summary>
        /// The one channel every request in this class goes through. ThrowIfCommunicationTestFailed
        /// calls Clean on it before testing the link.
        /// </summary>
        private readonly IDataTransfer _dataTransfer;

        private byte _networkDeviceAddress;

        /// <summary>
        /// Static base timeout in milliseconds, shared by every instance. It is read only through
        /// the Timeout property, which may add to it.
        /// </summary>
        private static int _timeout = 1000;

        /// <summary>
        /// Static, so one value is shared by all instances. Each request uses it whenever
        /// NetworkDeviceAddress is null. Timeout and RefreshDeviceState also test it for 255.
        /// </summary>
        public static byte DeviceAddress { get; set; }

        /// <summary>
        /// Per-instance override of the static DeviceAddress. Every request builder in the class
        /// checks it first.
        /// </summary>
        public byte? NetworkDeviceAddress { get; set; }

        /// <summary>
        /// ReadValue overwrites it with the address field of each short or long reply it decodes
        /// successfully. Other reads leave it untouched.
        /// </summary>
        public byte DetectedDeviceAddress { get; set; }

        /// <summary>
        /// When the static DeviceAddress is 255, the getter adds 5000 ms to the stored base: with
        /// the default 1000 it returns 6000. Only DeviceAddress is tested, so an instance whose
        /// NetworkDeviceAddress is 255 gets no extra time. The setter stores the base, so setting
        /// 2000 reads back as 7000 while DeviceAddress is 255.
        /// </summary>
        public static int Timeout
        {
            get
            {
                if (TbkDevice.DeviceAddress == 255)
                {
                    return TbkDevice._timeout + 5000;
                }
                return TbkDevice._timeout;
            }
            set
            {
                TbkDevice._timeout = value;
            }
        }

        /// <summary>
        /// When set, it replaces Timeout for ReadValue, the archive readers and both index readers.
        /// Writes, level changes and RawWrite always use Timeout.
        /// </summary>
        public int? DeviceTimeout { get; set; }

        /// <summary>
        /// Sends one read for the given parameter to address 255 and collects the address of every
        /// valid long reply in the returned data. The result is empty when compiling fails, the
        /// transfer throws, or nothing valid arrives.
        /// </summary>
        public List<byte> MultiDetect(string hexStrParamAddress)
        {
            List<byte> addresses = new List<byte>();
            byte[] hexAddress = Utils.HexToBytes(hexStrParamAddress);
            // The target address is fixed at 255 here, ignoring NetworkDeviceAddress and
            // DeviceAddress.
            byte[] compiledCommand = Utils.CompileCommand(new RequestCommandRead { Address=255,Parameter=hexAddress });

            NLogDebug.WriteLine($"{nameof(ReadValue)}: hexStrParamAddress = {hexStrParamAddress}");
            if (compiledCommand != null && compiledCommand.Length != 0)
            {
                NLogDebug.WriteLine($"{nameof(ReadValue)}: compiledCommand = {Utils.BytesToHex(compiledCommand.ToArray())}");
                byte[] answer;
                try
                {
                    int timeout = 6000;

                    // Uses a fixed 6000 ms and no completion predicate, unlike ReadValue. Replies
                    // are validated afterwards, chunk by chunk.
                    answer = _dataTransfer.SendMessage(compiledCommand, timeout, null, $"Мульти чтение параметра: {hexStrParamAddress}");
                }
                catch (Exception ex)
                {
                    // Any transfer exception is logged and treated as no answer, so the method
                    // returns an empty list instead of throwing.
                    NLogDebug.WriteLine(ex.Message);
                    NLogDebug.WriteLine(ex.StackTrace);
                    answer = null;
                }
                    
                if (answer == null)
                {
                    NLogDebug.WriteLine($"{nameof(ReadValue)}: answer = null");
                }
                else if (answer.Length == 0)
                {
                    NLogDebug.WriteLine($"{nameof(ReadValue)}: answer.Length = 0");
                }

                if (answer != null && answer.Length != 0)
                {
                    short x = 0;
                    // Replies are taken as fixed 10-byte frames. For a 25-byte answer, x runs 0
                    // and 10; x = 20 fails x <= 15, so the trailing 5 bytes are ignored. x is a
                    // short, so the loop relies on the answer staying within short range.
                    int len = 10;

                    for (x = 0; x <= (answer.Length - len); x = (short)(x+ len))
                    {
                        byte[] takedAnswer = answer.Skip(x).Take(len).ToArray();

                        // Each chunk is checked against this request, so its counter nibble and
                        // checksum must match. Chunks starting with 0x10 can pass this check but
                        // are not collected below.
                        if (IsAnswerRecived<AnswerCommandShort, AnswerCommandLong>(takedAnswer, compiledCommand))
                        {
                            if (takedAnswer[0]==0x68)
                            {
                                AnswerCommandLong endAnswer = Utils.DecompileCommand<AnswerCommandLong>(takedAnswer);
                                if (endAnswer?.Info !=null)
                                {
                                    var value = endAnswer.Info.Value;
                                    // Addresses are appended in reply order. Duplicates are not
                                    // filtered out.
                                    addresses.Add(endAnswer.Info.Address);
                                }
                            }
                        }
                    }
                }
            }

            return addresses;
        }

        /// <summary>
        /// Reads one parameter and returns the value bytes from a short (0x10) or long (0x68)
        /// reply. An 0xE5 reply throws TbkDeviceAccessException. Every other failure, including
        /// transport exceptions, yields an empty array, so callers test Length rather than null.
        /// </summary>
        public byte[] ReadValue(string hexStrParamAddress)
        {
            byte[] hexAddress = Utils.HexToBytes(hexStrParamAddress);
            // The target address resolves the same way in every request builder in this class:
            // NetworkDeviceAddress if set, else the static DeviceAddress.
            byte[] compiledCommand = Utils.CompileCommand(new RequestCommandRead { Address = NetworkDeviceAddress == null ? DeviceAddress : (byte)NetworkDeviceAddress, Parameter = hexAddress });

            NLogDebug.WriteLine($"{nameof(ReadValue)}: hexStrParamAddress = {hexStrParamAddress}");
            if (compiledCommand != null && compiledCommand.Length != 0)
            {
                NLogDebug.WriteLine($"{nameof(ReadValue)}: compiledCommand = {Utils.BytesToHex(compiledCommand.ToArray())}");
                byte[] answer;
                try
                {
                    // The predicate accepts a reply that passes the checks for either the short or
                    // the long answer type, so the transfer can stop as soon as one complete valid
                    // frame is in.
                    answer = _dataTransfer.SendMessage(compiledCommand, DeviceTimeout != null? (int)DeviceTimeout : Timeout, IsAnswerRecived<AnswerCommandShort, AnswerCommandLong>, $"Чтение параметра: {hexStrParamAddress}");
                }
                catch (Exception ex)
                {
                    // Transport exceptions are logged and turned into a null answer, which ends as
                    // an empty-array result.
                    NLogDebug.WriteLine(ex.Message);
                    NLogDebug.WriteLine(ex.StackTrace);
                    answer = null;
                }
                    
                if (answer == null)
                {
                    NLogDebug.WriteLine($"{nameof(ReadValue)}: answer = null");
                }
                else if (answer.Length == 0)
                {
                    NLogDebug.WriteLine($"{nameof(ReadValue)}: answer.Length = 0");
                }

                if (answer != null && answer.Length != 0)
                {
                    NLogDebug.WriteLine($"{nameof(ReadValue)}: answer = {Utils.BytesToHex(answer.ToArray())}");
                    // The first byte selects the decoder: 0x10 goes to AnswerCommandShort, 0x68
                    // goes to AnswerCommandLong.
                    if (answer[0] == 0x10)
                    {
                        AnswerCommandShort ret = Utils.DecompileCommand<AnswerCommandShort>(answer);
                        if (ret?.Info==null)
                        {
                            NLogDebug.WriteLine($"{nameof(ReadValue)}: a = ");
                        }
                        if (ret?.Info != null)
                        {
                            var value = ret.Info.Value;
                            // Only a successfully decoded reply updates DetectedDeviceAddress.
                            // Failed decodes leave the previous value in place.
                            DetectedDeviceAddress = ret.Info.Address;

                            string valueStr = Utils.BytesToHex(value);
                            NLogDebug.WriteLine($"{nameof(ReadValue)}: valueStr = {valueStr}");
                            return value;
                        }
                    }
                    else if (answer[0] == 0x68)
                    {
                        AnswerCommandLong ret = Utils.DecompileCommand<AnswerCommandLong>(answer);

                        if (ret?.Info != null)
                        {
                            var value = ret.Info.Value;
                            DetectedDeviceAddress = ret.Info.Address;
                            string valueStr = Utils.BytesToHex(value);
                            return value;
                        }
                    }
                    else if (answer[0] == 0xE5)
                    {
                        // This is the only exception ReadValue lets out. ReadByteArrValue,
                        // ReadDoubleValue and the state readers depend on it to tell refusal apart
                        // from silence.
                        throw new TbkDeviceAccessException();
                    }
                    else
                    {
                        NLogDebug.WriteLine($"{nameof(ReadValue)}: answer[0] ==  {Utils.BytesToHex(new byte[] { answer[0] })}");
                        // An unknown first byte is logged and returned as an empty value.
                        return new byte[0];
                    }
                }
            }
            // Reached when the request failed to compile, no answer arrived, or a 0x10/0x68 reply
            // decoded without Info.
            return new byte[0];
        }

        /// <summary>
        /// Completion predicate for reads that may get either of two answer types. It accepts a
        /// single 0xE5 or 0xA2 byte at once; otherwise the frame must end in 0x16 or 0x10 and pass
        /// the single-type check for T1 or T2.
        /// </summary>
        private bool IsAnswerRecived<T1,T2>(byte[] answer, byte[] request)
        {
            if (answer != null && answer.Length == 1)
            {
                if (answer[0] == 0xE5 || answer[0] == 0xA2)
                {
                    return true;
                }
            }

            // A frame ending in 0x10 passes this filter, but the single-type check below requires
            // 22 (0x16) as the last byte. With the short and long types used here, such a frame
            // therefore ends as false.
            if (answer == null || answer.Length == 0 || (answer[answer.Length - 1] != 0x16 && answer[answer.Length - 1] != 0x10))
            {
                return false;
            }

            // T1 is tried first. Each attempt can run a full checksum test and trial decode, so a
            // long reply is decoded twice when T1 is the short type.
            return IsAnswerRecived<T1>(answer, request) || IsAnswerRecived<T2>(answer, request);
        }

        /// <summary>
        /// Completion predicate for one answer type. Single-byte replies are handled first.
        /// Otherwise the checks run in order: frame shape, counter nibble against the request,
        /// checksum, count byte for the long and archive types, and finally a trial decode that
        /// must return non-null.
        /// </summary>
        private bool IsAnswerRecived<T>(byte[] answer, byte[] request)
        {
            // For AnswerCommandOneByte any single byte completes the wait. That is why WriteValue
            // sees 0xA2, 0xE5 or any other lone byte as a finished reply.
            if (typeof(T) == typeof(AnswerCommandOneByte) && answer != null && answer.Length == 1)
            {
                return true;
            }
            if (answer != null && answer.Length == 1 && answer[0] == 0xE5)
            {
                return true;
            }

            // At least 4 bytes, last byte 22 (0x16), first byte 16 (0x10) or 0x68. Anything else
            // is treated as still incomplete or invalid.
            if (answer == null || answer.Length < 4
            || answer[answer.Length - 1] != 22
            || (answer[0] != 16 && answer[0] != 0x68))
            {
                return false;
            }

            // The checksum is the byte just before the final 0x16.
            byte crcByteAnswer = answer[answer.Length - 2];

            byte[] infoBytesData = new byte[0];

            // The counter is checked before the checksum, so a valid-looking reply to a different
            // request is rejected early.
            if (!IsPCounterCorrect(answer, request))
            {
                return false;
            }

            if (answer[0] == 16)
            {
                // For a 0x10 frame the checksum covers everything between the first byte and the
                // checksum. For example, in 10 A B C 16 it covers A and B, and C must equal (A+B)
                // mod 256.
                infoBytesData = new byte[answer.Length - 3];
                Array.Copy(answer, 1, infoBytesData, 0, answer.Length - 3);
            }
            else if (answer[0] == 0x68)
            {
                // For a 0x68 frame the first four bytes and the last two are excluded. In a
                // 12-byte frame the checksum covers bytes 4 to 9, which is 6 bytes.
                infoBytesData = new byte[answer.Length - 6];
                Array.Copy(answer, 4, infoBytesData, 0, answer.Length - 6);
            }
            if (GetCRC(infoBytesData) != crcByteAnswer)
            {
                return false;
            }

            // For the long and archive types, byte 1 must equal the length of the checksummed
            // region (Length - 6). A 12-byte 0x68 frame therefore needs answer[1] == 6. Short
            // frames skip this test.
            byte countByteAnswer = answer[1];
            if (typeof(T) == typeof(AnswerCommandLong) && countByteAnswer != answer.Length - 6)
            {
                return false;
            }
            if (typeof(T) == typeof(AnswerCommandArchive) && countByteAnswer != answer.Length - 6)
            {
                return false;
            }
            if (typeof(T) == typeof(AnswerCommandArchive2) && countByteAnswer != answer.Length - 6)
            {
                return false;
            }
            if (typeof(T) == typeof(AnswerCommandArchiveNew) && countByteAnswer != answer.Length - 6)
            {
                return false;
            }
            if (typeof(T) == typeof(AnswerCommandArchiveIntervalNew) && countByteAnswer != answer.Length - 6)
            {
                return false;
            }
            NLogDebug.WriteLine("IsAnswerRecived check answer for type {0}: {1}",typeof(T),Utils.BytesToHex(answer));
            try
            {
                // The trial decode is the last gate. Any decoder exception is logged and reported
                // as not yet received, not rethrown.
                T ret = Utils.DecompileCommand<T>(answer);
                return ret != null;
            }
            catch (Exception ex)
            {
                NLogDebug.WriteLine(ex.Message + " " + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Takes the counter byte from each frame by its start byte: index 1 for 0x10 frames, index
        /// 4 for 0x68 frames. The result is false when either frame has another start byte or is
        /// too short to hold a counter.
        /// </summary>
        public static bool IsPCounterCorrect(byte[] answer, byte[] request)
        {
            byte? answerPCounter = null;
            byte? requestPCounter = null;
            if (answer[0] == 0x10 && answer.Length > 1)
            {
                answerPCounter = answer[1];
            }
            if (answer[0] == 0x68 && answer.Length > 4)
            {
                answerPCounter = answer[4];
            }
            if (request[0] == 0x10 && request.Length > 1)
            {
                requestPCounter = request[1];
            }
            if (request[0] == 0x68 && request.Length > 4)
            {
                requestPCounter = request[4];
            }
            // Only the low nibbles are compared. For example, counters 0x35 and 0x45 match, but
            // 0x35 and 0x36 do not.
            return answerPCounter != null && requestPCounter != null && CompareBytesSecondHalf((byte)answerPCounter, (byte)requestPCounter);
        }

        /// <summary>
        /// Compares only bits 0 to 3 of the two bytes; the high nibble is ignored.
        /// </summary>
        public static bool CompareBytesSecondHalf(byte answer, byte request)
        {
            if ((answer & 15) != (request & 15))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The checksum is the plain byte sum modulo 256. For example, 0x80 + 0x90 = 0x110 gives
        /// 0x10, and an empty array gives 0.
        /// </summary>
        private byte GetCRC(byte[] info)
        {
            int sum = 0;
            for (int i = 0; i < info.Length; i++)
            {
                sum += info[i];
            }

            return (byte)(sum % 256);
        }

        /// <summary>
        /// Reads parameter F020 and maps its single byte, as hex text, through
        /// IntervalTypeMethods.GetIntervalByCode. Any other length, or a lookup exception, falls
        /// back to 5. TbkDeviceAccessException from the read is not caught here, and
        /// ReadDeviceStateValues relies on that.
        /// </summary>
        public virtual int ReadInervalTimeInfo()
        {
            var invalue = ReadByteArrValue("F020");

            if (invalue.Length == 1)
            {
                try
                {
                    return IntervalTypeMethods.GetIntervalByCode(Utils.BytesToHex(invalue));

                }
                catch (Exception ex)
                {
                    NLogDebug.WriteLine(ex.Message);
                    NLogDebug.WriteLine(ex.StackTrace);

                }
            }
            return 5;
        }

        /// <summary>
        /// archiveType 4 or 14 selects the interval archive request. Any other value, including the
        /// default -1, selects the usual one.
        /// </summary>
        public List<TbkDeviceArchive> ReadArchive(string hexStrParamAddress, DateTime dateStart, byte count, int archiveType = -1)
        {
            if (archiveType == 4 || archiveType == 14)
            {
                return ReadIntervalArchive(hexStrParamAddress, dateStart, count);
            }
            return ReadUsualArchive(hexStrParamAddress, dateStart, count);
        }
 
        /// <summary>
        /// Same dispatch as the single-parameter overload, but the request carries several
        /// parameters and each record is tagged with its parameter string.
        /// </summary>
        public List<TbkDeviceArchive2> ReadArchive(List<string> hexStrParamAddress, DateTime dateStart, byte count, int archiveType = -1)
        {
            if (archiveType == 4 || archiveType == 14)
            {
                return ReadIntervalArchive(hexStrParamAddress, dateStart, count);
            }
            return ReadUsualArchive(hexStrParamAddress, dateStart, count);
        }

        /// <summary>
        /// Requests up to count records from dateStart for one parameter. It returns null on
        /// transport failure, an unexpected first byte, or no records, and throws
        /// TbkDeviceAccessException on an 0xE5 reply.
        /// </summary>
        private List<TbkDeviceArchive> ReadUsualArchive(string hexStrParamAddress, DateTime dateStart, byte count)
        {
            byte[] hexAddress = Utils.HexToBytes(hexStrParamAddress);
            // The parameter needs at least two bytes; its two bytes are sent in reverse order.
            var hexarr = new byte[] { hexAddress[1], hexAddress[0] };
            byte[] compiledCommand = Utils.CompileCommand(new RequestCommandArchive(dateStart) { Address = NetworkDeviceAddress == null ? DeviceAddress : (byte)NetworkDeviceAddress, Parameter = hexarr, Amount = count});
            NLogDebug.WriteLine($"{nameof(ReadArchive)}: hexStrParamAddress = {hexStrParamAddress}");
            if (compiledCommand != null && compiledCommand.Length != 0)
            {
                NLogDebug.WriteLine($"{nameof(ReadArchive)}: compiledCommand = {Utils.BytesToHex(compiledCommand.ToArray())}");
                byte[] answer;
                try
                {
                    // Transport exceptions are swallowed without logging, and the method then
                    // returns null.
                    answer = _dataTransfer.SendMessage(compiledCommand, DeviceTimeout != null ? (int)DeviceTimeout : Timeout, IsAnswerRecived<AnswerCommandArchive>, $"Чтение архива c {dateStart}, параметр: {hexStrParamAddress}, кол-во: {count}");
                }
                catch (Exception)
                {
                    answer = null;
                }

                if (answer == null)
                {
                    NLogDebug.WriteLine($"{nameof(ReadArchive)}: answer = null");
                }
                else if (answer.Length == 0)
                {
                    NLogDebug.WriteLine($"{nameof(ReadArchive)}: answer.Length = 0");
                }

                if (answer != null && answer.Length != 0)
                {
                    NLogDebug.WriteLine($"{nameof(ReadArchive)}: answer = {Utils.BytesToHex(answer.ToArray())}");
                    if (answer[0] == 0x68)
                    {
                        AnswerCommandArchive ret = Utils.DecompileCommand<AnswerCommandArchive>(answer);
                        // A reply with an empty Data list drops through to the final null, just
                        // like a failed decode.
                        if (ret?.Info?.Data != null && ret != null)
                        {
                            if (ret.Info?.Data.Count > 0)
                            {
                                List<TbkDeviceArchive> records = new List<TbkDeviceArchive>();
                                foreach (var datax in ret.Info.Data)
                                {
                                    {
                                        // Record times come from BCD fields, with the year counted
                                        // from 2000 and seconds always 0. An invalid combination
                                        // makes the DateTime constructor throw
                                        // ArgumentOutOfRangeException, and nothing here catches
                                        // it.
                                        DateTime dt = new DateTime(2000 + Utils.BcdToInt(datax.Value.Year), Utils.BcdToInt(datax.Value.Month), Utils.BcdToInt(datax.Value.Day), Utils.BcdToInt(datax.Value.Hour), Utils.BcdToInt(datax.Value.Minute), 0);
                                        var value = datax.Value.RawData;
                                        TbkDeviceArchive rec = new TbkDeviceArchive { Data = value, DateTime = dt };
                                        records.Add(rec);
                                    }
                                }
                                return records;
                            }
                        }
                    }
                    else if (answer[0] == 0xE5)
                    {
                        throw new TbkDeviceAccessException();
                    }
                    else
                    {
                        NLogDebug.WriteLine($"{nameof(ReadArchive)}: answer[0] ==  {Utils.BytesToHex(new byte[] { answer[0] })}");
                        return null;
                    }
                }
            }
            return null;
        }

        private List<TbkDeviceArchive2> ReadUsualArchive(List<string> hexStrParamAddress, DateTime dateStart, byte count)
        {
            // Packs two bytes per parameter, each pair reversed as in the single-parameter read.
            // Three parameters give 6 address bytes.
            byte[] addressses = new byte[hexStrParamAddress.Count * 2];

            for (int i = 0; i < hexStrParamAddress.Count; i++)
            {
                byte[] hexAddress = Utils.HexToBytes(hexStrParamAddress[i]);

                addressses[i*2] = hexAddress[1];
                addressses[i*2+1] = hexAddress[0];
            }
            // Both length fields are set to the address bytes plus 9. With three parameters, that
            // is 6 + 9 = 15.
            RequestCommandArchive request = new RequestCommandArchive(dateStart)
            {
                Address = NetworkDeviceAddress == null ? DeviceAddress : (byte)NetworkDeviceAddress,
                Parameter = addressses,
                Amount = count,
                Length1 = (byte)(addressses.Length + 9),
                Length2 = (byte)(addressses.Length + 9)
            };
            string strparam = "";
            foreach(string p in hexStrParamAddress)
            {
                strparam += p + ", ";
            }
            byte[] compiledCommand = Utils.CompileCommand(request);
            NLogDebug.WriteLine($"{nameof(ReadArchive)}: hexStrParamAddress = {strparam}");
            if (compiledCommand != null && compiledCommand.Length != 0)
            {
                NLogDebug.WriteLine($"{nameof(ReadArchive)}: compiledCommand = {Utils.BytesToHex(compiledCommand.ToArray())}");
                byte[] answer;
                try
                {
                    answer = _dataTransfer.SendMessage(compiledCommand, DeviceTimeout != null ? (int)DeviceTimeout : Timeout, IsAnswerRecived<AnswerCommandArchiveNew>, $"Чтение архива c {dateStart}, параметры: {hexStrParamAddress.Count}, кол-во: {count}");
                }
                catch (Exception)
                {
                    answer = null;
                }

                if (answer == null)
                {
                    NLogDebug.WriteLine($"{nameof(ReadArchive)}: answer = null");
                }
                else if (answer.Length == 0)
                {
                    NLogDebug.WriteLine($"{nameof(ReadArchive)}: answer.Length = 0");
                }

                if (answer != null && answer.Length != 0)
                {
                    NLogDebug.WriteLine($"{nameof(ReadArchive)}: answer = {Utils.BytesToHex(answer.ToArray())}");
                    if (answer[0] == 0x68)
                    {
                        AnswerCommandArchiveNew ret = Utils.DecompileCommand<AnswerCommandArchiveNew>(answer);
                        if (ret?.Info?.Data != null && ret != null)
                        {
                            if (ret.Info?.Data.Count > 0)
                            {
                                List<TbkDeviceArchive2> records = new List<TbkDeviceArchive2>();
                                foreach (var datax in ret.Info.Data)
                                {
                                    // A single empty entry discards every record already built and
                                    // makes the whole call return null.
                                    if(datax.Length == 0)
                                    {
                                        return null;
                                    }
                                    // Each archive entry expands into one record per requested
                                    // parameter, all with the same timestamp. For example, 2
                                    // parameters and 3 entries give 6 records.
                                    for (int a = 0; a<hexStrParamAddress.Count;a++)
                                    {
                                        DateTime dt = new DateTime(2000 + Utils.BcdToInt(datax.Value.Year), Utils.BcdToInt(datax.Value.Month), Utils.BcdToInt(datax.Value.Day), Utils.BcdToInt(datax.Value.Hour), Utils.BcdToInt(datax.Value.Minute), 0);

                                        byte[] value;

                                        // An entry of length 5 gives every parameter a null Data.
                                        // Otherwise parameter a takes RawData bytes a*5 to a*5+4,
                                        // so the second parameter reads bytes 5 to 9.
                                        if (datax.Length == 5)
                                        {
                                            value = null;
                                        }
                                        else
                                        {
                                            value = datax.Value.RawData.Skip(a*5).Take(5).ToArray();
                                        }

                                        TbkDeviceArchive2 rec = new TbkDeviceArchive2 { Data = value, DateTime = dt, Address = hexStrParamAddress[a] };
                                        records.Add(rec);
                                    }
                                   
                                }
                                return records;
                            }
                        }
                    }
                    else if (answer[0] == 0xE5)
                    {
                        throw new TbkDeviceAccessException();
                    }
                    else
                    {
                        NLogDebug.WriteLine($"{nameof(ReadArchive)}: answer[0] ==  {Utils.BytesToHex(new byte[] { answer[0] })}");
                        return null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same flow as the usual single-parameter archive, but it sends
        /// RequestCommandIntervalArchive, validates with AnswerCommandArchive2, and keeps the BCD
        /// seconds field in each record time.
        /// </summary>
        private List<TbkDeviceArchive> ReadIntervalArchive(string hexStrParamAddress, DateTime dateStart, byte count)
        {
            byte[] hexAddress = Utils.HexToBytes(hexStrParamAddress);
            var hexarr = new byte[] { hexAddress[1], hexAddress[0] };
            byte[] compiledCommand = Utils.CompileCommand(new RequestCommandIntervalArchive(dateStart) { Address = NetworkDeviceAddress == null ? DeviceAddress : (byte)NetworkDeviceAddress, Parameter = hexarr, Amount = count });
            NLogDebug.WriteLine($"{nameof(ReadArchive)}: hexStrParamAddress = {hexStrParamAddress}");
            if (compiledCommand != null && compiledCommand.Length != 0)
            {
                NLogDebug.WriteLine($"{nameof(ReadArchive)}: compiledCommand = {Utils.BytesToHex(compiledCommand.ToArray())}");
                byte[] answer;
                try
                {
                    answer = _dataTransfer.SendMessage(compiledCommand, DeviceTimeout != null ? (int)DeviceTimeout : Timeout, IsAnswerRecived<AnswerCommandArchive2>, $"Чтение архива c {dateStart}, параметр: {hexStrParamAddress}, кол-во: {count}");
                }
                catch (Exception)
                {
                    answer = null;
                }

                if (answer == null)
                {
                    NLogDebug.WriteLine($"{nameof(ReadArchive)}: answer = null");
                }
                else if (answer.Length == 0)
                {
                    NLogDebug.WriteLine($"{nameof(ReadArchive)}: answer.Length = 0");
                }

                if (answer != null && answer.Length != 0)
                {
                    NLogDebug.WriteLine($"{nameof(ReadArchive)}: answer = {Utils.BytesToHex(answer.ToArray())}");
                    if (answer[0] == 0x68)
                    {
                        AnswerCommandArchive2 ret = Utils.DecompileCommand<AnswerCommandArchive2>(answer);
                        if (ret?.Info?.Data != null && ret != null)
                        {
                            if (ret.Info?.Data.Count > 0)
                            {
                                List<TbkDeviceArchive> records = new List<TbkDeviceArchive>();
                                foreach (var datax in ret.Info.Data)
                                {
                                    DateTime dt = new DateTime(2000 + Utils.BcdToInt(datax.Value.Year), Utils.BcdToInt(datax.Value.Month), Utils.BcdToInt(datax.Value.Day), Utils.BcdToInt(datax.Value.Hour), Utils.BcdToInt(datax.Value.Minute), Utils.BcdToInt(datax.Value.Second));
                                    var value = datax.Value.RawData;
                                    TbkDeviceArchive rec = new TbkDeviceArchive { Data = value, DateTime = dt };
                                    records.Add(rec);
                                }
                                return records;
                            }
                        }
                    }
                    else if (answer[0] == 0xE5)
                    {
                        throw new TbkDeviceAccessException();
                    }
                    else
                    {
                        NLogDebug.WriteLine($"{nameof(ReadArchive)}: answer[0] ==  {Utils.BytesToHex(new byte[] { answer[0] })}");
                        return null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Multi-parameter interval archive. Both length fields are the address bytes plus 10, so
        /// two parameters give 14, and record times include seconds.
        /// </summary>
        private List<TbkDeviceArchive2> ReadIntervalArchive(List<string> hexStrParamAddress, DateTime dateStart, byte count)
        {
            byte[] addressses = new byte[hexStrParamAddress.Count * 2];

            for (int i = 0; i < hexStrParamAddress.Count; i++)
            {
                byte[] hexAddress = Utils.HexToBytes(hexStrParamAddress[i]);

                addressses[i * 2] = hexAddress[1];
                addressses[i * 2 + 1] = hexAddress[0];
            }
            RequestCommandIntervalArchive request = new RequestCommandIntervalArchive(dateStart)
            {
                Address = NetworkDeviceAddress == null ? DeviceAddress : (byte)NetworkDeviceAddress,
                Parameter = addressses,
                Amount = count,
                Length1 = (byte)(addressses.Length + 10),
                Length2 = (byte)(addressses.Length + 10)
            };
            string strparam = "";
            foreach (string p in hexStrParamAddress)
            {
                strparam += p + ", ";
            }
            byte[] compiledCommand = Utils.CompileCommand(request);
            NLogDebug.WriteLine($"{nameof(ReadArchive)}: hexStrParamAddress = {strparam}");
            if (compiledCommand != null && compiledCommand.Length != 0)
            {
                NLogDebug.WriteLine($"{nameof(ReadArchive)}: compiledCommand = {Utils.BytesToHex(compiledCommand.ToArray())}");
                byte[] answer;
                try
                {
                    answer = _dataTransfer.SendMessage(compiledCommand, DeviceTimeout != null ? (int)DeviceTimeout : Timeout, IsAnswerRecived<AnswerCommandArchiveIntervalNew>, $"Чтение архива c {dateStart}, параметры: {hexStrParamAddress.Count}, кол-во: {count}");
                }
                catch (Exception)
                {
                    answer = null;
                }

                if (answer == null)
                {
                    NLogDebug.WriteLine($"{nameof(ReadArchive)}: answer = null");
                }
                else if (answer.Length == 0)
                {
                    NLogDebug.WriteLine($"{nameof(ReadArchive)}: answer.Length = 0");
                }

                if (answer != null && answer.Length != 0)
                {
                    NLogDebug.WriteLine($"{nameof(ReadArchive)}: answer = {Utils.BytesToHex(answer.ToArray())}");
                    if (answer[0] == 0x68)
                    {
                        AnswerCommandArchiveIntervalNew ret = Utils.DecompileCommand<AnswerCommandArchiveIntervalNew>(answer);
                        if (ret?.Info?.Data != null && ret != null)
                        {
                            if (ret.Info?.Data.Count > 0)
                            {
                                List<TbkDeviceArchive2> records = new List<TbkDeviceArchive2>();
                                foreach (var datax in ret.Info.Data)
                                {
                                    if (datax.Length == 0)
                                    {
                                        return null;
                                    }
                                    for (int a = 0; a < hexStrParamAddress.Count; a++)
                                    {
                                        DateTime dt = new DateTime(2000 + Utils.BcdToInt(datax.Value.Year), Utils.BcdToInt(datax.Value.Month), Utils.BcdToInt(datax.Value.Day), Utils.BcdToInt(datax.Value.Hour), Utils.BcdToInt(datax.Value.Minute), Utils.BcdToInt(datax.Value.Second));

                                        byte[] value;

                                        // Here an entry of length 6 means null Data for every
                                        // parameter. Otherwise the data is sliced into 5-byte
                                        // pieces per parameter, as in the usual archive.
                                        if (datax.Length == 6)
                                        {
                                            value = null;
                                        }
                                        else
                                        {
                                            value = datax.Value.RawData.Skip(a * 5).Take(5).ToArray();
                                        }

                                        TbkDeviceArchive2 rec = new TbkDeviceArchive2 { Data = value, DateTime = dt, Address = hexStrParamAddress[a] };
                                        records.Add(rec);
                                    }
                                }
                                return records;
                            }
                        }
                    }
                    else if (answer[0] == 0xE5)
                    {
                        throw new TbkDeviceAccessException();
                    }
                    else
                    {
                        NLogDebug.WriteLine($"{nameof(ReadArchive)}: answer[0] ==  {Utils.BytesToHex(new byte[] { answer[0] })}");
                        return null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reads Kol elements of an indexed parameter starting at index and wraps the bytes with
        /// that index and parameter. BitConverter.GetBytes emits the short in machine byte order,
        /// which is low byte first on little-endian hosts, and the bytes are sent unchanged. The
        /// result is null on transport failure or an unknown first byte; an 0xE5 reply throws.
        /// </summary>
        public TbkDeviceIndexArchive ReadIndexArchive(string hexStrParamAddress, short index, byte Kol)
        {
            byte[] hexAddress = Utils.HexToBytes(hexStrParamAddress);
            byte[] ind = BitConverter.GetBytes(index);
            byte[] compiledCommand = Utils.CompileCommand(new RequestCommandIndexArchive2 { Address = NetworkDeviceAddress == null ? DeviceAddress : (byte)NetworkDeviceAddress, Parameter = hexAddress, Index = ind, Size = Kol});

            NLogDebug.WriteLine($"{nameof(ReadIndexArchive)}: hexStrParamAddress = {hexStrParamAddress}");
            NLogDebug.WriteLine($"{nameof(ReadIndexArchive)}: request = {Utils.BytesToHex(compiledCommand)}");
            if (compiledCommand != null && compiledCommand.Length != 0)
            {
                NLogDebug.WriteLine($"{nameof(ReadIndexArchive)}: compiledCommand = {Utils.BytesToHex(compiledCommand.ToArray())}");
                byte[] answer;
                try
                {
                    answer = _dataTransfer.SendMessage(compiledCommand, DeviceTimeout != null ? (int)DeviceTimeout : Timeout, IsAnswerRecived<AnswerCommandShort, AnswerCommandLong>, $"Чтение индексного параметра: {hexStrParamAddress}, индекс: {index}");
                }
                catch (Exception)
                {
                    answer = null;
                }

                if (answer == null)
                {
                    NLogDebug.WriteLine($"{nameof(ReadIndexArchive)}: answer = null");
                }
                else if (answer.Length == 0)
                {
                    NLogDebug.WriteLine($"{nameof(ReadIndexArchive)}: answer.Length = 0");
                }

                if (answer != null && answer.Length != 0)
                {
                    NLogDebug.WriteLine($"{nameof(ReadIndexArchive)}: answer = {Utils.BytesToHex(answer.ToArray())}");
                    if (answer[0] == 0x10)
                    {
                        AnswerCommandShort ret = Utils.DecompileCommand<AnswerCommandShort>(answer);
                        // A short reply counts only when its value is non-empty. An empty value
                        // falls through to the final null.
                        if (ret?.Info?.Value != null && ret != null)
                        {
                            if (ret.Info?.Value.Length > 0)
                            {
                                TbkDeviceIndexArchive rec = new TbkDeviceIndexArchive();
                                NLogDebug.WriteLine($"{nameof(ReadIndexArchive)}: Index = {index}, Data = {Utils.BytesToHex(answer.ToArray())}");
                                rec.Data = ret.Info.Value;
                                rec.Index = index;
                                rec.ParameterAddress = hexStrParamAddress;
                                return rec;
                            }
                        }
                    }
                    else if (answer[0] == 0x68)
                    {
                        AnswerCommandLong ret = Utils.DecompileCommand<AnswerCommandLong>(answer);
                        // A long reply is accepted with any Info, even an empty value, unlike the
                        // short branch above.
                        if (ret?.Info != null)
                        {
                            var value = ret.Info.Value;
                            string valueStr = Utils.BytesToHex(value);

                            TbkDeviceIndexArchive rec = new TbkDeviceIndexArchive();
                            NLogDebug.WriteLine($"{nameof(ReadIndexArchive)}: Index = {index}, Data = {Utils.BytesToHex(answer.ToArray())}");
                            rec.Data = ret.Info.Value;
                            rec.Index = index;
                            rec.ParameterAddress = hexStrParamAddress;
                            return rec;
                        }
                    }
                    else if (answer[0] == 0xE5)
                    {
                        throw new TbkDeviceAccessException();
                    }
                    else
                    {
                        NLogDebug.WriteLine($"{nameof(TbkDeviceIndexArchive)}: answer[0] ==  {Utils.BytesToHex(new byte[] { answer[0] })}");
                        return null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same request and validation as ReadIndexArchive, but it returns only the value bytes.
        /// ReadMemoryValueFast splits those bytes per element.
        /// </summary>
        public byte[] ReadIndexArchive2(string hexStrParamAddress, short index, byte size)
        {
            byte[] hexAddress = Utils.HexToBytes(hexStrParamAddress);
            byte[] ind = BitConverter.GetBytes(index);
            byte[] compiledCommand = Utils.CompileCommand(new RequestCommandIndexArchive2 { Address = NetworkDeviceAddress == null ? DeviceAddress : (byte)NetworkDeviceAddress, Parameter = hexAddress, Index = ind, Size = size });

            NLogDebug.WriteLine($"{nameof(ReadIndexArchive)}: hexStrParamAddress = {hexStrParamAddress}");
            NLogDebug.WriteLine($"{nameof(ReadIndexArchive)}: request = {Utils.BytesToHex(compiledCommand)}");
            if (compiledCommand != null && compiledCommand.Length != 0)
            {
                NLogDebug.WriteLine($"{nameof(ReadIndexArchive)}: compiledCommand = {Utils.BytesToHex(compiledCommand.ToArray())}");
                byte[] answer;
                try
                {
                    answer = _dataTransfer.SendMessage(compiledCommand, DeviceTimeout != null ? (int)DeviceTimeout : Timeout, IsAnswerRecived<AnswerCommandShort, AnswerCommandLong>, $"Чтение индексного параметра: {hexStrParamAddress}, индекс: {index}");
                }
                catch (Exception)
                {
                    answer = null;
                }

                if (answer == null)
                {
                    NLogDebug.WriteLine($"{nameof(ReadIndexArchive)}: answer = null");
                }
                else if (answer.Length == 0)
                {
                    NLogDebug.WriteLine($"{nameof(ReadIndexArchive)}: answer.Length = 0");
                }

                if (answer != null && answer.Length != 0)
                {
                    NLogDebug.WriteLine($"{nameof(ReadIndexArchive)}: answer = {Utils.BytesToHex(answer.ToArray())}");
                    if (answer[0] == 0x10)
                    {
                        AnswerCommandShort ret = Utils.DecompileCommand<AnswerCommandShort>(answer);
                        if (ret?.Info?.Value != null && ret != null)
                        {
                            if (ret.Info?.Value.Length > 0)
                            {
                                return ret?.Info?.Value;
                            }
                        }
                    }
                    else if (answer[0] == 0x68)
                    {
                        AnswerCommandLong ret = Utils.DecompileCommand<AnswerCommandLong>(answer);
                        if (ret?.Info != null)
                        {
                            var value = ret.Info.Value;
                            string valueStr = Utils.BytesToHex(value);
                            return ret?.Info?.Value;
                        }
                    }
                    else if (answer[0] == 0xE5)
                    {
                        throw new TbkDeviceAccessException();
                    }
                    else
                    {
                        NLogDebug.WriteLine($"{nameof(TbkDeviceIndexArchive)}: answer[0] ==  {Utils.BytesToHex(new byte[] { answer[0] })}");
                        return null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Thin wrapper over ReadValue that logs the result in hex. TbkDeviceAccessException is
        /// logged and rethrown, so callers such as ReadDeviceStateValues can substitute defaults.
        /// </summary>
        public override byte[] ReadByteArrValue(string deviceParameterKey)
        {
            byte[] rawValue;
            try
            {
                rawValue = ReadValue(deviceParameterKey);
            }
            catch (TbkDeviceAccessException ex)
            {
                NLogDebug.WriteLine($"TbkDeviceAccessException for address:   {deviceParameterKey}");
                rawValue = new byte[0];
                throw ex;
            }
            string valueStr = Utils.BytesToHex(rawValue);
            NLogDebug.WriteLine($"Read Byte Value:   {valueStr}");

            return rawValue;
        }

        /// <summary>
        /// The value bytes are reversed before being turned into hex text for Utils.HexToDouble.
        /// The last byte read therefore leads the string.
        /// </summary>
        public virtual double? ReadDoubleValue(string deviceParameterKey)
        {
            byte[] rawValue;
            try
            {
                rawValue = ReadValue(deviceParameterKey);
            }
            catch (TbkDeviceAccessException ex)
            {
                NLogDebug.WriteLine($"TbkDeviceAccessException for address:   {deviceParameterKey}");
                rawValue = new byte[0];
                throw ex;
            }

            string valueStr = Utils.BytesToHex(rawValue.Reverse().ToArray());
            double? returnValue = Utils.HexToDouble(valueStr);
            if (returnValue != null)
            {
                NLogDebug.WriteLine($"{nameof(ReadDoubleValue)}: return  {returnValue.Value}");
            }
            else
            {
                NLogDebug.WriteLine($"{nameof(ReadDoubleValue)}: return  no value");
            }

            return Utils.HexToDouble(valueStr);
        }

        /// <summary>
        /// Needs both the date and the time parameter to return exactly 4 bytes; otherwise it
        /// returns null. An access refusal on either read propagates.
        /// </summary>
        public virtual DateTime? ReadDeviceDateTime()
        {
            byte[] dateRawValueArr = ReadByteArrValue(Tbk100Consts.DateAddress);
            byte[] timeRawValueArr = ReadByteArrValue(Tbk100Consts.TimeAddress);
            if (dateRawValueArr.Length == 4 && timeRawValueArr.Length == 4)
            {
                return ParseToDateTimeFormat1(dateRawValueArr, timeRawValueArr);
            }
            return null;
        }

        /// <summary>
        /// Reads two elements of index parameter 031D from index 0 and expects 8 bytes, of which
        /// Format3 uses the first 6. Parse errors, a length other than 8, or a year before 2010
        /// give null; an access refusal propagates.
        /// </summary>
        public virtual DateTime? ReadIntervalArchiveStartDate()
        {
            var data = ReadIndexArchive("031D", 0, 2);

            if (data?.Data != null && data.Data.Length == 8)
            {
                try
                {
                    var startDate = ParseToDateTimeFormat3(data.Data);

                    if (startDate.Year >= 2010)
                    {
                        return startDate;
                    }
                }
                catch (Exception ex)
                {
                    NLogDebug.WriteLine(ex.Message);
                    NLogDebug.WriteLine(ex.StackTrace);
                }
            }

            return null;
        }

        public virtual DateTime? ReadHourArchiveStartDate()
        {
            // The hour, day and month archive start dates each read a 4-byte parameter (031E,
            // 031F, 0320) and parse it with Format2. A parse exception or a wrong length gives
            // null.
            byte[] dateRawValueArr = ReadByteArrValue("031E");

            if (dateRawValueArr.Length == 4)
            {
                try
                {
                    return ParseToDateTimeFormat2(dateRawValueArr);
                }
                catch (Exception ex)
                {
                    NLogDebug.WriteLine(ex.Message);
                    NLogDebug.WriteLine(ex.StackTrace);
                }

            }
            return null;
        }

        public virtual DateTime? ReadDayArchiveStartDate()
        {
            byte[] dateRawValueArr = ReadByteArrValue("031F");

            if (dateRawValueArr.Length == 4)
            {
                try
                {
                    return ParseToDateTimeFormat2(dateRawValueArr);
                }
                catch (Exception ex)
                {
                    NLogDebug.WriteLine(ex.Message);
                    NLogDebug.WriteLine(ex.StackTrace);
                }

            }
            return null;
        }
        public virtual DateTime? ReadMonthArchiveStartDate()
        {
            byte[] dateRawValueArr = ReadByteArrValue("0320");

            if (dateRawValueArr.Length == 4)
            {
                try
                {
                    return ParseToDateTimeFormat2(dateRawValueArr);
                }
                catch (Exception ex)
                {
                    NLogDebug.WriteLine(ex.Message);
                    NLogDebug.WriteLine(ex.StackTrace);
                }

            }
            return null;
        }

        /// <summary>
        /// The single byte is taken as a plain number, not BCD like the dates, so 0x15 gives 21.
        /// Any other length gives null.
        /// </summary>
        private int? ReadCheckoutDay()
        {
            byte[] valueRaw = ReadByteArrValue(Tbk100Consts.CheckoutDayAddress);
            if (valueRaw.Length == 1)
            {
                return Convert.ToInt32(valueRaw[0]);
            }
            return null;
        }

        private int? ReadCheckoutHour()
        {
            byte[] valueRaw = ReadByteArrValue(Tbk100Consts.CheckoutHourAddress);
            if (valueRaw.Length == 1)
            {
                return Convert.ToInt32(valueRaw[0]);
            }
            return null;
        }

        /// <summary>
        /// Each byte's hex text is parsed as a decimal number, so a byte shown as "24" becomes 24,
        /// and a byte containing hex letters throws FormatException. Date bytes are read as
        /// [unused, day, month, year], time bytes as [unused, second, minute, hour], and the year
        /// is counted from 2000.
        /// </summary>
        public static DateTime ParseToDateTimeFormat1(byte[] dateRawValueArr, byte[] timeRawValueArr)
        {
            int year = 2000 + int.Parse(Utils.BytesToHex(new byte[] { dateRawValueArr[3] }));
            int month = int.Parse(Utils.BytesToHex(new byte[] { dateRawValueArr[2] }));
            int day = int.Parse(Utils.BytesToHex(new byte[] { dateRawValueArr[1] }));

            int hour = int.Parse(Utils.BytesToHex(new byte[] { timeRawValueArr[3] }));
            int minute = int.Parse(Utils.BytesToHex(new byte[] { timeRawValueArr[2] }));
            int second = int.Parse(Utils.BytesToHex(new byte[] { timeRawValueArr[1] }));
            return new DateTime(year, month, day, hour, minute, second);
        }

        /// <summary>
        /// Layout is [hour, day, month, year], with the same hex-text-as-decimal parsing and
        /// minutes and seconds set to 0. A day of 0 becomes 1, so 00 00 05 24 parses as 1 May 2024
        /// at 00:00.
        /// </summary>
        public static DateTime ParseToDateTimeFormat2(byte[] dateRawValueArr)
        {
            int year = 2000 + int.Parse(Utils.BytesToHex(new byte[] { dateRawValueArr[3] }));
            int month = int.Parse(Utils.BytesToHex(new byte[] { dateRawValueArr[2] }));
            int day = int.Parse(Utils.BytesToHex(new byte[] { dateRawValueArr[1] }));
            int hour = int.Parse(Utils.BytesToHex(new byte[] { dateRawValueArr[0] }));

            if(day == 0) {
                day = 1;
            }
            return new DateTime(year, month, day, hour, 0, 0);
        }
        /// <summary>
        /// Layout is [hour, day, month, year, second, minute], so the minute comes from index 5 and
        /// the second from index 4. A day of 0 becomes 1, as in Format2.
        /// </summary>
        public static DateTime ParseToDateTimeFormat3(byte[] dateRawValueArr)
        {
            int year = 2000 + int.Parse(Utils.BytesToHex(new byte[] { dateRawValueArr[3] }));
            int month = int.Parse(Utils.BytesToHex(new byte[] { dateRawValueArr[2] }));
            int day = int.Parse(Utils.BytesToHex(new byte[] { dateRawValueArr[1] }));
            int hour = int.Parse(Utils.BytesToHex(new byte[] { dateRawValueArr[0] }));
            int minute = int.Parse(Utils.BytesToHex(new byte[] { dateRawValueArr[5] }));
            int second = int.Parse(Utils.BytesToHex(new byte[] { dateRawValueArr[4] }));

            if (day == 0)
            {
                day = 1;
            }
            return new DateTime(year, month, day, hour, minute, second);
        }

        /// <summary>
        /// Succeeds only when the reply is a long answer whose value is exactly one byte equal to
        /// the requested level. It uses Timeout, not DeviceTimeout, and does not catch transfer
        /// exceptions.
        /// </summary>
        public virtual bool ChangeLevel(byte level, byte[] password)
        {
            byte[] levelData = Utils.CompileCommand(new RequestCommandLevel2 { Address = NetworkDeviceAddress == null ? DeviceAddress : (byte)NetworkDeviceAddress, Level = level, Password = password });
            NLogDebug.WriteLine($"{nameof(ChangeLevel)} compiledCommand = {Utils.BytesToHex(levelData)}");

            if (levelData == null || levelData.Length == 0)
            {
                return false;
            }
            
            byte[] answer = _dataTransfer.SendMessage(levelData, Timeout, IsAnswerRecived<AnswerCommandLong>, $"Изменение уровня доступа на {level}");
            NLogDebug.WriteLine($"{nameof(ChangeLevel)} answer = {Utils.BytesToHex(answer)}");


            if (answer == null || answer.Length == 0)
            {
                return false;
            }
            var ret = Utils.DecompileCommand<AnswerCommandLong>(answer);
            byte[] value = ret?.Info?.Value;
            if (value == null || value.Length != 1)
            {
                return false;
            }
            return value[0] == level;
        }

        /// <summary>
        /// Requests level 3 with four zero password bytes. Returns true only when the device
        /// answers with level 3.
        /// </summary>
        public bool TestFactoryLevel ()
        {
            byte[] levelData = Utils.CompileCommand(new RequestCommandLevel2 { Address = NetworkDeviceAddress == null ? DeviceAddress : (byte)NetworkDeviceAddress, Level = (byte)3, Password = new byte[] { 0x00, 0x00, 0x00, 0x00 } });
            NLogDebug.WriteLine($"{nameof(ChangeLevel)} compiledCommand = {Utils.BytesToHex(levelData)}");

            if (levelData == null || levelData.Length == 0)
            {
                return false;
            }

            byte[] answer = _dataTransfer.SendMessage(levelData, Timeout, IsAnswerRecived<AnswerCommandLong>, $"Тестирование заводского доступа на {(byte)3}");
            NLogDebug.WriteLine($"{nameof(ChangeLevel)} answer = {Utils.BytesToHex(answer)}");


            if (answer == null || answer.Length == 0)
            {
                return false;
            }
            var ret = Utils.DecompileCommand<AnswerCommandLong>(answer);
            byte[] value = ret?.Info?.Value;
            if (value == null || value.Length != 1)
            {
                return false;
            }
            return value[0] == (byte)3;
        }

        /// <summary>
        /// Sends the same level-3 request as TestFactoryLevel, but returns the single level byte
        /// from the reply instead of comparing it. Any failure gives 0.
        /// </summary>
        public override int GetLevel()
        {
            byte[] levelData = Utils.CompileCommand(new RequestCommandLevel2 { Address = NetworkDeviceAddress == null ? DeviceAddress : (byte)NetworkDeviceAddress, Level = (byte)3, Password = new byte[] { 0x00, 0x00, 0x00, 0x00 } });
            NLogDebug.WriteLine($"{nameof(ChangeLevel)} compiledCommand = {Utils.BytesToHex(levelData)}");

            if (levelData == null || levelData.Length == 0)
            {
                return 0;
            }

            byte[] answer = _dataTransfer.SendMessage(levelData, Timeout, IsAnswerRecived<AnswerCommandLong>, $"Получение доступа");
            NLogDebug.WriteLine($"{nameof(ChangeLevel)} answer = {Utils.BytesToHex(answer)}");


            if (answer == null || answer.Length == 0)
            {
                return 0;
            }
            var ret = Utils.DecompileCommand<AnswerCommandLong>(answer);
            byte[] value = ret?.Info?.Value;
            if (value == null || value.Length != 1)
            {
                return 0;
            }
            return value[0];
        }

       /// <summary>
       /// Sends a null password, which RequestCommandLevel2 encodes as four zero bytes.
       /// </summary>
       public virtual bool ChangeLevel(byte level)
        {
            return ChangeLevel(level, null);
        }

        /// <summary>
        /// Converts the hex text to bytes and delegates to the byte-array overload.
        /// </summary>
        public virtual bool WriteValue(string hexStrParamAddress, string hexStrParamValue)
        {
            byte[] hexValue = Utils.HexToBytes(hexStrParamValue);
            return WriteValue(hexStrParamAddress, hexValue);
        }

        /// <summary>
        /// Writes one parameter. It returns true on an 0xA2 reply and false on any other byte or no
        /// reply, and throws TbkDeviceAccessException on 0xE5.
        /// </summary>
        public override bool WriteValue(string hexStrParamAddress, byte[] paramNewValue)
        {
            byte[] hexAddress = Utils.HexToBytes(hexStrParamAddress);
            byte[] compiledCommand = Utils.CompileCommand(new RequestCommandWrite { Address = NetworkDeviceAddress == null ? DeviceAddress : (byte)NetworkDeviceAddress, Parameter = hexAddress, NewValue = paramNewValue });

            if (compiledCommand == null || compiledCommand.Length == 0)
            {
                return false;
            }
            string value = Utils.BytesToHex(paramNewValue);
            bool IsPassword = false;
            // For the code-word parameters the logged value is masked as *** and the transfer
            // receives IsPassword = true.
            if(Tbk100Consts.CodeWord.Equals(hexStrParamAddress) || Tbk100Consts.OldCodeWord.Equals(hexStrParamAddress))
            {
                value = "***";
                IsPassword = true;
            }

             // The one-byte predicate lets any single-byte reply end the wait. Longer replies
             // still go through the full frame checks.
             byte[] answer = _dataTransfer.SendMessage(compiledCommand, Timeout, IsAnswerRecived<AnswerCommandOneByte>, $"Запись параметра: {hexStrParamAddress}, значение: {value}",IsPassword);

            if (answer == null || answer.Length == 0)
            {
                return false;
            }

            // The decoded one-byte answer must hold exactly one byte; anything else counts as
            // failure rather than an exception.
            var ret = Utils.DecompileCommand<AnswerCommandOneByte>(answer);
            byte[] answerOneByte = ret?.Value;
            if (answerOneByte == null || answerOneByte.Length != 1)
            {
                return false;
            }

            if (answerOneByte[0] == 0xE5)
            {
                throw new TbkDeviceAccessException();
            }

            return answerOneByte[0] == 0xA2;
        }

        /// <summary>
        /// Writes one element of an indexed parameter; reply handling and password masking are the
        /// same as in WriteValue.
        /// </summary>
        public override bool WriteIndexArrayValue(string hexStrParamAddress, int index, byte[] paramNewValue)
        {
            byte[] hexAddress = Utils.HexToBytes(hexStrParamAddress);
            // The index is cut to a short, and its two bytes are swapped after BitConverter. On a
            // little-endian host, index 258 gives 02 01, which is sent as 01 02.
            var indBytes = BitConverter.GetBytes((short)index);
            byte[] compiledCommand = Utils.CompileCommand(new RequestCommandWriteIndexArray { Address = NetworkDeviceAddress == null ? DeviceAddress : (byte)NetworkDeviceAddress, Parameter = hexAddress, NewValue = paramNewValue, Index = new byte[] { indBytes[1], indBytes[0] }});

            if (compiledCommand == null || compiledCommand.Length == 0)
            {
                return false;
            }
            string value = Utils.BytesToHex(paramNewValue);
            bool IsPassword = false;
            if (Tbk100Consts.CodeWord.Equals(hexStrParamAddress) || Tbk100Consts.OldCodeWord.Equals(hexStrParamAddress))
            {
                value = "***";
                IsPassword = true;
            }

            byte[] answer = _dataTransfer.SendMessage(compiledCommand, Timeout, IsAnswerRecived<AnswerCommandOneByte>, $"запись индексного параметра: {hexStrParamAddress}, индекс: {index}, значение: {value}", IsPassword);

            if (answer == null || answer.Length == 0)
            {
                return false;
            }

            var ret = Utils.DecompileCommand<AnswerCommandOneByte>(answer);
            byte[] answerOneByte = ret?.Value;
            if (answerOneByte == null || answerOneByte.Length != 1)
            {
                return false;
            }

            if (answerOneByte[0] == 0xE5)
            {
                throw new TbkDeviceAccessException();
            }

            return answerOneByte[0] == 0xA2;
        }


        /// <summary>
        /// The link counts as working only if the serial-number read returns exactly 2 bytes. An
        /// 0xE5 reply throws out of ReadValue instead of returning false.
        /// </summary>
        public override bool CommunicationTest()
        {
            byte[] serialNumberArr = ReadValue(Tbk100Consts.SerialNumberAddress);
            if (serialNumberArr.Length == 2)
            {
                return true;
            }
            return false;
        }

        public override void ThrowIfCommunicationTestFailed()
        {
            NLogDebug.WriteLine($"{nameof(ThrowIfCommunicationTestFailed)}. Datatransfer{_dataTransfer}");
            // The transfer is cleaned before the test read, so the check starts from a fresh
            // transfer state.
            _dataTransfer.Clean();
            if (!CommunicationTest())
            {
                throw new CommunicationTestFailedException("Нет ответов от устройства, проверьте подключение");
            }
        }

        /// <summary>
        /// Compares the reversed 2-byte module name, as hex text, with requiredModuleName. Any
        /// other reply length leaves the method without an exception.
        /// </summary>
        public override void ThrowIfDeviceMismatch(string requiredModuleName)
        {
            byte[] moduleNameArr = ReadValue(Tbk100Consts.ModuleNameAddress);
            if (moduleNameArr.Length == 2)
            {
                string moduleName = Utils.BytesToHex(moduleNameArr.Reverse().ToArray());
                if (moduleName != requiredModuleName)
                {
                    throw new DeviceMismatchException($"Тип подключенного устройства не совпадает с типом ожидаемого. Подключено: {moduleName}, ожидается: {requiredModuleName}", moduleName, requiredModuleName);
                }
            }
        }

        public override void ThrowIfDeviceUnsuitableStateForWriting(IDeviceState deviceState)
        {
            // The state is refreshed first, so the decision uses a fresh work/pause read. A state
            // of Pause or Unknown allows writing.
            RefreshDeviceState(deviceState);
            if (deviceState.State == "Work")
            {
                throw new DeviceUnsuitableStateForWritingException($"Устройство находится в режиме \"работа\" и не готово для записи. Включите режим \"паузы\" и повторите операцию.");
            }
        }

        /// <summary>
        /// Sets State from the pause/work parameter. Any read exception, or a length other than one
        /// byte, gives Unknown and skips the other values.
        /// </summary>
        public override void RefreshDeviceState(IDeviceState deviceState)
        {
            byte[] pauseWorkModeArr = null;
            try
            {
                pauseWorkModeArr = ReadValue(Tbk100Consts.PauseWorkModeAddress);
            }
            catch (Exception ex)
            {
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
            }

            if (pauseWorkModeArr != null && pauseWorkModeArr.Length == 1)
            {
                string pauseWorkMode = Utils.BytesToHex(pauseWorkModeArr.Reverse().ToArray());
                // Only the second hex digit, the low nibble, is tested. For example, 0x01 reads as
                // "01" and gives Pause, 0x10 gives Work, and 0x02 gives Unknown.
                if (pauseWorkMode[1] == '0')
                {
                    deviceState.State = "Work";
                }
                else if (pauseWorkMode[1] == '1')
                {
                    deviceState.State = "Pause";
                }
                else
                {
                    deviceState.State = "Unknown";
                }

                // When the device address is 255, only the work/pause state is filled in.
                if ((NetworkDeviceAddress ?? DeviceAddress) != 255)
                {
                    ReadDeviceStateValues(deviceState);
                }
            }
            else
            {
                deviceState.State = "Unknown";
            }
        }

        /// <summary>
        /// Fills the remaining state fields. Most are read only while still null, so earlier values
        /// are kept, but Interval is read on every call. A TbkDeviceAccessException for one field
        /// stores that field's TbkDeviceState default and moves on; other exceptions propagate.
        /// </summary>
        private void ReadDeviceStateValues(IDeviceState deviceState)
        {
            try
            {
                if (deviceState.CurrentDateTime == null)
                {
                    deviceState.CurrentDateTime = ReadDeviceDateTime();
                }
            }
            catch (TbkDeviceAccessException ex)
            {
                deviceState.CurrentDateTime = TbkDeviceState.DefaultCurrentDateTime;

                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
            }
            try
            {
                // When the interval read is refused, the interval is 5 and IsHaveInterval is
                // false. A non-refusing failure still counts as having an interval, with the
                // fallback of 5 from ReadInervalTimeInfo.
                deviceState.Interval = ReadInervalTimeInfo();
                deviceState.IsHaveInterval = true;
            }
            catch (TbkDeviceAccessException ex)
            {
                deviceState.IsHaveInterval = false;
                deviceState.Interval = 5;

                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
            }

            if (deviceState.IntervalArchiveStartDate == null)
            {
                try
                {
                    deviceState.IntervalArchiveStartDate = ReadIntervalArchiveStartDate();
                    // The default flag is cleared even when the read returns null. Only a refusal
                    // marks the default as set.
                    deviceState.IsDefaultIntervalStartDateSet = false;
                }
                catch (TbkDeviceAccessException ex)
                {
                    deviceState.IntervalArchiveStartDate = TbkDeviceState.DefaultIntervalArchiveStartDate;
                    deviceState.IsDefaultIntervalStartDateSet = true;

                    NLogDebug.WriteLine(ex.Message);
                    NLogDebug.WriteLine(ex.StackTrace);
                }
            }

            if (deviceState.HourArchiveStartDate == null)
            {
                try
                {
                    deviceState.HourArchiveStartDate = ReadHourArchiveStartDate();
                    deviceState.IsDefaultHourStartDateSet = false;
                }
                catch (TbkDeviceAccessException ex)
                {
                    deviceState.HourArchiveStartDate = TbkDeviceState.DefaultHourArchiveStartDate;
                    deviceState.IsDefaultHourStartDateSet = true;

                    NLogDebug.WriteLine(ex.Message);
                    NLogDebug.WriteLine(ex.StackTrace);
                }
            }
            if (deviceState.DayArchiveStartDate == null)
            {
                try
                {
                    deviceState.DayArchiveStartDate = ReadDayArchiveStartDate();
                    deviceState.IsDefaultDayStartDateSet = false;
                }
                catch (TbkDeviceAccessException ex)
                {
                    deviceState.DayArchiveStartDate = TbkDeviceState.DefaultDayArchiveStartDate;
                    deviceState.IsDefaultDayStartDateSet = true;

                    NLogDebug.WriteLine(ex.Message);
                    NLogDebug.WriteLine(ex.StackTrace);
                }
            }
            if (deviceState.MonthArchiveStartDate == null)
            {
                try
                {
                    deviceState.MonthArchiveStartDate = ReadMonthArchiveStartDate();
                    deviceState.IsDefaultMonthStartDateSet = false;
                }
                catch (TbkDeviceAccessException ex)
                {
                    deviceState.MonthArchiveStartDate = TbkDeviceState.DefaultMonthArchiveStartDate;
                    deviceState.IsDefaultMonthStartDateSet = true;

                    NLogDebug.WriteLine(ex.Message);
                    NLogDebug.WriteLine(ex.StackTrace);
                }
            }

            try
            {
                if (deviceState.CheckoutHour == null)
                {
                    deviceState.CheckoutHour = ReadCheckoutHour();
                }
            }
            catch (TbkDeviceAccessException ex)
            {
                deviceState.CheckoutHour = TbkDeviceState.DefaultCheckoutHour;

                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
            }
            try
            {
                if (deviceState.CheckoutDay == null)
                {
                    deviceState.CheckoutDay = ReadCheckoutDay();
                }
            }
            catch (TbkDeviceAccessException ex)
            {
                deviceState.CheckoutDay = TbkDeviceState.DefaultCheckoutDay;

                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
            }

            // The serial read is not guarded: a refusal here escapes the method. An empty reply
            // stores an empty string.
            string serial = Utils.BytesToHex(ReadValue(Tbk100Consts.SerialNumberAddress).Reverse().ToArray());

            deviceState.Serial = serial;
        }

        /// <summary>
        /// Sends the bytes as given, with Timeout, no predicate and no description, and returns
        /// whatever the transfer returns.
        /// </summary>
        public byte[] RawWrite(byte[] raw)
        {
            byte[] answer = _dataTransfer.SendMessage(raw, Timeout, (string)null, false);
            return answer;
        }

        /// <summary>
        /// Reads size elements one request at a time and concatenates their data. A single failed
        /// element makes the whole result empty.
        /// </summary>
        public override byte[] ReadMemoryValue(string deviceParameterKey, int startIndex, int size)
        {

            byte[][] retBytes = new byte[size][];
            List<TbkDeviceIndexArchive> archives = new List<TbkDeviceIndexArchive>();
            // The loop index is a short, so a startIndex outside the short range throws
            // OverflowException from Convert.ToInt16.
            for (short i = Convert.ToInt16(startIndex); i < startIndex + size; i++)
            {
                TbkDeviceIndexArchive indArchive = ReadIndexArchive(deviceParameterKey, i, 1);
                if(indArchive == null)
                {
                    return new byte[0];
                }
                archives.Add(indArchive);
                retBytes[i - startIndex] = indArchive.Data;
            }
            return Utils.Combine(retBytes);
        }

        public override byte[] ReadMemoryValueFast(string deviceParameterKey, int startIndex, int size)
        {

            byte[][] retBytes = new byte[size][];

            // Elements are fetched 16 per request. For example, startIndex 10 and size 40 give
            // requests at 10, 26 and 42, with sizes 16, 16 and 8.
            for (short i = Convert.ToInt16(startIndex); i < startIndex + size; i += 16)
            {
                // The chunk size is the smaller of 16 and the number of elements left; it also
                // serves as the divisor for splitting the reply.
                int smallArrSize = startIndex + size - i > 16 ? 16 : startIndex + size - i;
                byte[] retBytesSmall = ReadIndexArchive2(deviceParameterKey, i, (byte)smallArrSize);
                // The reply is split evenly across the elements. When there is none, or its length
                // is not a multiple of the element count, that chunk's slots stay unfilled.
                if (retBytesSmall != null && retBytesSmall.Length % smallArrSize == 0)
                {
                    int paramLength = retBytesSmall.Length / smallArrSize;
                    for (int j = 0; j < smallArrSize; j++)
                    {
                        retBytes[i - startIndex + j] = retBytesSmall.Skip(paramLength * j).Take(paramLength).ToArray();
                    }
                }
            }
            // Unfilled slots add no bytes.
            return Utils.Combine(retBytes.Select(b => b ?? new byte[0]).ToArray());
        }


        /// <summary>
        /// Returns size slots of Length bytes each and reports every element to
        /// callbackOnIndexReaded with its absolute index. Cancellation is checked after each
        /// callback, and when it is requested the partly filled array is returned rather than an
        /// exception.
        /// </summary>
        public override byte[][] ReadArray(string deviceParameterKey, int startIndex, int size, int Length, Action<int, byte[]> callbackOnIndexReaded = null, CancellationTokenSource cancellationTokenSource = null)
        {
            byte[][] retBytes = new byte[size][];
            int tempStartIndex = 0;
            int tempSize = 0;
            List<TbkDeviceIndexArchive> records = new List<TbkDeviceIndexArchive>();
            try
            {
                TbkDeviceIndexArchive data = new TbkDeviceIndexArchive();
                // When size * Length is under 240 bytes, everything left is requested at once.
                // Otherwise requests take 60 elements while more than 60 remain, and the remainder
                // is taken last.
                for (short i = Convert.ToInt16(startIndex); i < startIndex + size; i++)
                {
                    //for taking big arrays of data (big amount of bytes)
                    if (size * Length < 240)
                    {
                        data = ReadIndexArchive(deviceParameterKey, i, (byte)(startIndex + size - i));

                        // tempStartIndex is the last index covered by this request, and tempSize
                        // is its element count.
                        tempStartIndex = i + (startIndex + size - i - 1);
                        tempSize = startIndex + size - i;
                    }
                    else if (i + 60 < startIndex + size)
                    {
                        // For example, with startIndex 0, size 130 and Length 4 (520 bytes),
                        // requests start at 0 and 60 with 60 elements each, then at 120 with 10.
                        data = ReadIndexArchive(deviceParameterKey, i, 60);

                        tempStartIndex = i + 60 - 1;
                        tempSize = 60;

                    }
                    else
                    {
                        data = ReadIndexArchive(deviceParameterKey, i, (byte)(startIndex + size - i));

                        tempStartIndex = i + (startIndex + size - i - 1);
                        tempSize = startIndex + size - i;
                    }
                    if (data == null)
                    {
                        // A failed request empties only the first slot of its chunk. The other
                        // slots of that chunk stay null, because the loop still jumps past the
                        // whole chunk.
                        retBytes[i - startIndex] = new byte[0];

                    }
                    else
                    {
                        for (int j = 0; j < tempSize; j++)
                        {
                            // The reply is cut into Length-byte slices, one per element. A shorter
                            // reply leaves the trailing slices short or empty.
                            retBytes[i - startIndex + j] = data.Data.Skip(Length * j).Take(Length).ToArray();
                        }

                        for (int j = 0; j < tempSize; j++)
                        {
                            var archive = new TbkDeviceIndexArchive();
                            archive.Index = data.Index + j;
                            archive.ParameterAddress = data.ParameterAddress;
                            archive.Data = retBytes[i - startIndex + j];

                            if (callbackOnIndexReaded != null)
                            {
                                // The callback runs before the cancellation check, so the element
                                // that triggers cancellation has already been reported.
                                callbackOnIndexReaded(i + j, retBytes[i - startIndex + j]);
                            }
                            if (cancellationTokenSource != null)
                            {
                                cancellationTokenSource.Token.ThrowIfCancellationRequested();
                            }
                            records.Add(archive);
                        }
                    }
                    // Jumps to the chunk's last index; the loop's i++ then moves to the first
                    // index of the next chunk.
                    i = (short)tempStartIndex;
                }
                
            }
            catch(OperationCanceledException) { }

            return retBytes;
        }

    }
}
