/*
 * Converts between bytes and hex text, numbers and BCD, and turns objects into byte arrays and
 * back through the BinarySerialization library. It also splits, joins, compares and prints byte
 * arrays and arrays of byte rows. Hex helpers pair up: HexToBytes reads what BytesToHex writes,
 * and HexToTwoDimensionsBytesArray reads what TwoDimensionsBytesArrayToHex writes. Multi-byte
 * numbers go through BitConverter, so byte order follows the machine unless a method reverses it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BinarySerialization;

namespace Welnolin.Common
{
    public static class Utils
    {
        // Conversion Functions
        // String to Byte Array, Byte Array to String, Byte Array to HEX String, ...
        public static string BytesToHex(this byte[] ba)
        {
            // BitConverter gives "01-AB", and dropping the dashes yields "01AB". Null or empty
            // input yields an empty string.
            if (ba != null && ba.Length > 0)
            {
                var hex = BitConverter.ToString(ba);
                return hex.Replace("-", "");
            }

            return string.Empty;
        }

        public static string ByteToHex(byte b)
        {
            // X2 pads to two digits, so 0x0A becomes "0A"; ByteToHexWithoutPadding gives "A".
            var hex = b.ToString("X2");
            return hex;
        }

        public static string ByteToHexWithoutPadding(byte b)
        {
            var hex = b.ToString("X");
            return hex;
        }

        public static string BytesToHexWithSpace(byte[] ba)
        {
            if (ba != null && ba.Length > 0)
            {
                var hex = BitConverter.ToString(ba);
                // Keeps a space between bytes, the form HexLogs writes.
                return hex.Replace("-", " ");
            }

            return string.Empty;
        }

        public static byte[] CompileCommand<T>(T command)
        {
            using (var stream = new MemoryStream())
            {
                var serializer = new BinarySerializer();
                serializer.Serialize(stream, command);
                // ToArray returns exactly the bytes the serializer wrote.
                var array = stream.ToArray();

                return array;
            }
        }

        public static T DecompileCommand<T>(byte[] array)
        {
            var serializer = new BinarySerializer();
            // Any exception from the serializer yields default(T), which is null for classes.
            try
            {
                var command = serializer.Deserialize<T>(array);
                return command;
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public static T DecompileCommand1<T>(byte[] array)
        {
            var serializer = new BinarySerializer();
            var command = Deserialize<T>(array).Result;
            return command;
        }

        public static async Task<T> Deserialize<T>(byte[] array)
        {
            var serializer = new BinarySerializer();
            var cancellationToken = new CancellationTokenSource();
            Console.WriteLine("Starting");
            // The token is cancelled 20 ms after this line. If the library then stops with an
            // exception, DeserializeAsync turns it into null and the result becomes default(T).
            cancellationToken.CancelAfter(20);
            var command = await DeserializeAsync<T>(array, cancellationToken.Token);
            Console.WriteLine("Deserialize Result " + command + " ms");
            if (command != null)
                return (T)command;
            return default(T);
        }

        private static async Task<object> DeserializeAsync<T>(byte[] array, CancellationToken cancellationToken)
        {
            try
            {
                NLogDebug.WriteLine("DeserializeAsync Started  at {0}", Environment.TickCount);
                // The untyped task is cast to Task<object> so its result can be returned as
                // object; errors are logged and reported as null.
                var command = await (Task<object>)new BinarySerializer().DeserializeAsync(array, typeof(T), null,
                    cancellationToken);
                NLogDebug.WriteLine("DeserializeAsync Finished  at {0}", Environment.TickCount);
                return command;
            }
            catch (Exception e)
            {
                NLogDebug.WriteLine($"DeserializeAsync Exception: {e.Message}");
                return null;
            }
        }

        private static async Task<object> CancelDeserializeAsync(int ms,
            CancellationTokenSource cancellationTokenSource)
        {
            NLogDebug.WriteLine("CancelDeserializeAsync Sleeping for {0} at {1}", ms, Environment.TickCount);
            await Task.Delay(ms);
            cancellationTokenSource.Cancel();
            NLogDebug.WriteLine("CancelDeserializeAsync Sleeping for {0} finished at {1}", ms, Environment.TickCount);
            return null;
        }

        private static async Task<int> Sleep(int ms)
        {
            Console.WriteLine("Sleeping for {0} at {1}", ms, Environment.TickCount);
            await Task.Delay(ms);
            Console.WriteLine("Sleeping for {0} finished at {1}", ms, Environment.TickCount);
            return ms;
        }

        public static byte[] HexToBytes(string hex)
        {
            // Whitespace is removed and an odd count gets a leading zero, so "A BC" becomes "0ABC"
            // and then {0x0A, 0xBC}. A non-hex digit makes Convert.ToByte throw FormatException.
            var hexTrimmed = hex.Replace(" ", "").Replace("\t", "").Replace("\r", "").Replace("\n", "");
            if (hexTrimmed.Length % 2 == 1) hexTrimmed = hexTrimmed.Insert(0, "0");
            var numberChars = hexTrimmed.Length;
            var bytes = new byte[numberChars / 2];
            for (var i = 0; i < numberChars; i += 2)
                bytes[i / 2] = Convert.ToByte(hexTrimmed.Substring(i, 2), 16);
            return bytes;
        }

        public static byte[] HexToBytesBack(string hex)
        {
            var hexTrimmed = hex.Replace(" ", "").Replace("\t", "").Replace("\r", "").Replace("\n", "");
            if (hexTrimmed.Length % 2 == 1) hexTrimmed = hexTrimmed.Insert(0, "0");
            var numberChars = hexTrimmed.Length;
            // Only the first eight digits are read, and pairs are stored in reverse into a fixed
            // four-byte array. So "0102" gives {0x02, 0x01, 0, 0}, and "0102030405" keeps
            // "01020304" and gives {0x04, 0x03, 0x02, 0x01}.
            if (numberChars > 8) numberChars = 8;
            var bytes = new byte[4];
            for (var i = 0; i < numberChars; i += 2)
            {
                bytes[numberChars / 2 - 1 - i / 2] = Convert.ToByte(hexTrimmed.Substring(i, 2), 16);
            }

            return bytes;
        }

        public static byte[] HexToBytesWithTrailingZero(string hex)
        {
            var hexTrimmed = hex.Replace(" ", "").Replace("\t", "").Replace("\r", "").Replace("\n", "");
            // Here the zero goes before the last digit, so "ABC" becomes "AB0C" and {0xAB, 0x0C}.
            // A single digit isn't padded here; HexToBytes then prefixes it, so "A" gives {0x0A}.
            if (hexTrimmed.Length % 2 == 1 && hexTrimmed.Length >= 2)
                hexTrimmed = hexTrimmed.Insert(hexTrimmed.Length - 1, "0");
            return HexToBytes(hexTrimmed);
        }

        public static double? HexToDouble(string hexString)
        {
            if (hexString == string.Empty)
                return null;
            // The digits are read as a 32-bit pattern and reinterpreted as an IEEE 754 single, so
            // "3F800000" gives 1.0. More than eight digits throw OverflowException, and non-hex
            // text throws FormatException.
            uint intValue = uint.Parse(hexString,
                System.Globalization.NumberStyles.AllowHexSpecifier);
            return BitConverter.ToSingle(BitConverter.GetBytes(intValue), 0);
        }

        public static double? ByteArrayToDouble(byte[] array)
        {
            if (array == null || array.Length < 4)
                return null;
            // Reads the first four bytes in machine order and ignores the rest; on little-endian
            // hardware {0x00, 0x00, 0x80, 0x3F} gives 1.0.
            float returnValue = BitConverter.ToSingle(array, 0);
            return returnValue;
        }

        public static uint? HexToUInt(string hexString)
        {
            if (hexString == string.Empty)
                return null;
            uint intValue = uint.Parse(hexString,
                System.Globalization.NumberStyles.AllowHexSpecifier);
            return intValue;
        }

        public static ushort? BEBytesToUShort(byte[] bytes)
        {
            // Expects exactly two bytes, most significant first: {0x12, 0x34} gives 0x1234, that
            // is 4660. Any other length gives null.
            if (bytes.Length != 2)
                return null;
            if (BitConverter.IsLittleEndian)
                return BitConverter.ToUInt16(new[] { bytes[1], bytes[0] }, 0);
            else
                return BitConverter.ToUInt16(bytes, 0);
        }

        public static short? HexToShort(string hexString)
        {
            short? intValue;
            if (hexString == string.Empty)
                return null;
            try
            {
                // Hex parsing of a signed type reads the bits as two's complement, so "FFFF" gives
                // -1. More than four digits or non-hex text is logged to the console and gives
                // null.
                intValue = short.Parse(hexString,
                    System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return null;
            }

            return intValue;
        }

        public static int? HexToInt(string hexString)
        {
            if (hexString == string.Empty)
                return null;
            // As with shorts, "FFFFFFFF" gives -1; unlike HexToShort, bad input throws instead of
            // returning null.
            int intValue = int.Parse(hexString, System.Globalization.NumberStyles.AllowHexSpecifier);
            return intValue;
        }

        public static string DoubleToHex(double value)
        {
            // The value is narrowed to float and its bytes printed in machine order. So on
            // little-endian hardware 1.0 gives "0000803F", not the "3F800000" that HexToDouble
            // reads as 1.0.
            byte[] bytes = BitConverter.GetBytes((float)value);
            StringBuilder retVal = new StringBuilder();
            foreach (byte t in bytes)
                retVal.Append(t.ToString("X2"));

            return retVal.ToString();
        }

        public static string ShortToHex(this short value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            StringBuilder retVal = new StringBuilder();
            // Walking the bytes from last to first prints the most significant byte first on
            // little-endian hardware. So 0x1234 gives "1234" and -1 gives "FFFF", always four
            // digits.
            for (int i = bytes.Length - 1; i >= 0; i--)
            { retVal.Append(bytes[i].ToString("X2")); }

            return retVal.ToString();
        }

        public static string IntToHex(int value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            StringBuilder retVal = new StringBuilder();
            // Same reversal over four bytes, giving eight digits: 255 becomes "000000FF".
            for (int i = bytes.Length - 1; i >= 0; i--)
            { retVal.Append(bytes[i].ToString("X2")); }

            return retVal.ToString();
        }

        public static byte IntToBcd(int value)
        {
            // Packs only the last two decimal digits, tens in the high nibble: 42 gives 0x42 and
            // 123 gives 0x23.
            byte l = (byte)(value % 10);
            value /= 10;
            byte hAndL = (byte)(l | (byte)((value % 10) << 4));
            value = value / 10;
            return hAndL;
        }

        public static int BcdToInt(this byte value)
        {
            // Reverses IntToBcd: 0x42 gives 4 * 10 + 2 = 42.
            var h = value >> 4;
            var l = value & 0b1111;
            var retVal = 10 * h + l;
            return retVal;
        }

        // Used for debugging
        private static void OnMemberDeserializing(object sender, MemberSerializingEventArgs e)
        {
            // Logs each member's name and stream offset as its deserialization begins; the handler
            // below logs the value when it ends.
            NLogDebug.WriteLine("D-Start: {0} @ {1}", e.MemberName, e.Offset);
        }

        private static void OnMemberDeserialized(object sender, MemberSerializedEventArgs e)
        {
            var value = (object)e.Value ?? "null";
            if (value is byte)
                NLogDebug.WriteLine("D-End: {0} ({1}) @ {2}", e.MemberName, BytesToHex(new[] { byte.Parse(value.ToString()) }),
                    e.Offset);
            else
                NLogDebug.WriteLine("D-End: {0} ({1}) @ {2}", e.MemberName, value, e.Offset);
        }

        // Split data array into smaller arrays
        public static IEnumerable<IEnumerable<T>> Split<T>(this T[] array, int size)
        {
            // Yields ceil(Length / size) lazy chunks, the last one shorter. Ten items with size 4
            // give chunks of 4, 4 and 2, each reading the array only when enumerated.
            for (var i = 0; i < (float)array.Length / size; i++)
            {
                yield return array.Skip(i * size).Take(size);
            }
        }

        public static byte[] Combine(this byte[][] arrays)
        {
            // Allocates the summed length once, then copies each array in order: {0x01, 0x02} and
            // {0x03} give {0x01, 0x02, 0x03}.
            var rv = new byte[arrays.Sum(x => x.Length)];
            var offset = 0;
            foreach (var array in arrays)
            {
                System.Buffer.BlockCopy(array, 0, rv, offset, array.Length);
                offset += array.Length;
            }
            return rv;
        }

        public static byte[][] Combine(params byte[] arrays)
        {
            // Wraps each byte in its own one-element row, so bytes 1 and 2 give [[1], [2]].
            var twoDimm = new byte[arrays.Length][];
            for (var i = 0; i < arrays.Length; i++)
            {
                twoDimm[i] = new byte[] { arrays[i] };
            }

            return twoDimm;
        }

        public static bool TwoDimmensionArrayEquals(byte[][] array1, byte[][] array2)
        {
            if (array1.Length != array2.Length)
                return false;

            for (var i = 0; i < array1.Length; i++)
            {
                // Rows are compared by position. Two null rows match, and a null against a
                // non-null row doesn't; other rows must hold the same bytes in the same order.
                if ((array1[i] == null) && (array2[i] == null))
                    continue;
                if ((array1[i] == null) && (array2[i] != null))
                    return false;
                if ((array1[i] != null) && (array2[i] == null))
                    return false;
                if (!array1[i].SequenceEqual(array2[i]))
                    return false;
            }

            return true;
        }

        public static string TwoDimensionsBytesArrayToHex(byte[][] indexArrayValue, char separator)
        {
            var arrays = "";
            for (var i = 0; i < indexArrayValue.Length; i++)
            {
                // Rows are joined with the separator and none trails: [[0x01, 0xAB], [], [0xFF]]
                // with ';' gives "01AB;;FF". A null row also gives empty text.
                arrays += Utils.BytesToHex(indexArrayValue[i]);
                if (i != indexArrayValue.Length - 1)
                {
                    arrays += separator;
                }
            }

            return arrays;
        }

        public static byte[][] HexToTwoDimensionsBytesArray(string indexArrayValueStr, char separator)
        {
            var split = indexArrayValueStr.Split(separator);
            var retVal = new byte[split.Length][];
            for (var i = 0; i < split.Length; i++)
            {
                // Each part between separators goes through HexToBytes, so an empty part gives an
                // empty row. A null row written by TwoDimensionsBytesArrayToHex therefore comes
                // back empty.
                retVal[i] = Utils.HexToBytes(split[i]);
            }

            return retVal;
        }
    }
}
