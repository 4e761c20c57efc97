/*
 * Reads and writes fixed-position binary fields for the task queue, module and algorithm files,
 * and pulls module numbers out of their file names. Every read seeks the FileStream to an absolute
 * offset and reads an exact byte count. Callers pass that offset, so no position is carried
 * between calls, and a short read throws BdTbkIOException. Words and dwords are decoded with
 * BitConverter. Strings use a one-byte length prefix and windows-1251 text. The internal
 * GetBytesFrom* helpers do the reverse encoding for WriterHelper, so files written there read back
 * through these methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Welnolin.Programs.Tbk.BdTbkIO.Exceptions;

namespace Welnolin.Programs.Tbk.BdTbkIO
{
    public static class DataUtils
    {
        /// <summary>
        /// Windows-1251 is a single-byte code page, so character count equals byte count;
        /// GetBytesFromStr relies on this when it stores str.Length as the length prefix.
        /// </summary>
        private static readonly Encoding encoding = Encoding.GetEncoding("windows-1251");
        private const short WORD_SIZE = 2;
        private const short DWORD_SIZE = 4;

        public static short[] getWordArray(FileStream fs, int from, int arrLen)
        {
            return getAnyWordArrayFromBytes<short>(fs, from, arrLen, WORD_SIZE, bytesToShort);
        }

        public static int[] getDWordArray(FileStream fs, int from, int arrLen)
        {
            return getAnyWordArrayFromBytes<int>(fs, from, arrLen, DWORD_SIZE, bytesToInt);
        }

        /// <summary>
        /// The whole block of arrLen * wordSize bytes is read in one call and then sliced into one
        /// reused buffer per element. Example: arrLen 3, wordSize 2 reads 6 bytes, and element 2
        /// comes from bytes 4 and 5. The buffer can be reused because both converters decode it at
        /// once.
        /// </summary>
        private static T[] getAnyWordArrayFromBytes<T>(FileStream fs,int from, int arrLen, short wordSize, Func<byte[], T> convertionFunc)
        {
            byte[] wholeSubArray = getBytesFromFile(fs, from, arrLen * wordSize);
            T[] result = new T[arrLen];
            byte[] subArray = new byte[wordSize];
            for (int i = 0; i < arrLen; i++)
            {
                for (int j = 0; j < wordSize; j++)
                    subArray[j] = wholeSubArray[i * wordSize + j];
                result[i] = convertionFunc(subArray);
            }
            return result;
        }

        /// <summary>
        /// The layout is row-major: element [i,j] starts at byte (i * cols + j) * 4. With rows 2
        /// and cols 4, [1,2] comes from bytes 24 to 27 of the block.
        /// </summary>
        public static int[,] getDWord2DArray(FileStream fs, int from, int rows, int cols)
        {
            byte[] wholeSubArray = getBytesFromFile(fs, from, DWORD_SIZE * cols * rows);
            int[,] result = new int[rows,cols];
            byte[] subArray = new byte[DWORD_SIZE];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    for (int k = 0; k < DWORD_SIZE; k++)
                        subArray[k] = wholeSubArray[(i * cols + j) * DWORD_SIZE + k];
                    result[i,j] = bytesToInt(subArray);
                }
            }
            return result;
        }

        /// <summary>
        /// len is the full field width, including the prefix byte, so it must be at least 1. The
        /// prefix is clamped to len - 1. Example: len 9 with a prefix of 12 yields 8 characters.
        /// </summary>
        public static string getStr(FileStream fs, int from, int len)
        {
            byte[] strLenByte = getBytesFromFile(fs, from, len);
            int strLen = strLenByte[0];
            if (strLen > strLenByte.Length - 1)
                strLen = strLenByte.Length - 1;
            byte[] strBytes = new byte[strLen];
            Array.Copy(strLenByte, 1, strBytes, 0, strLen);
            return BytesToStr(strBytes);
        }

        /// <summary>
        /// A single Read call must return all len bytes; any shorter result throws instead of
        /// retrying.
        /// </summary>
        private static byte[] getBytesFromFile(FileStream fs, int from, int len)
        {
            byte[] subArray = new byte[len];
            fs.Position = from;
            if (fs.Read(subArray, 0, len) < len)
                throw new BdTbkIOException("Ожидалось больше байт");
            return subArray;
        }

        public static short getWord(FileStream fs, int from)
        {
            return bytesToShort(getBytesFromFile(fs, from, WORD_SIZE));
        }

        public static ushort getUWord(FileStream fs, int from)
        {
            return bytesToUShort(getBytesFromFile(fs, from, WORD_SIZE));
        }

        public static int getDWord(FileStream fs, int from)
        {
            return bytesToInt(getBytesFromFile(fs, from, DWORD_SIZE));
        }

        /// <summary>
        /// These converters and GetBytesFromWord and GetBytesFromDWord all go through BitConverter,
        /// so reads and writes use the same host byte order.
        /// </summary>
        private static short bytesToShort(byte[] subArray)
        {
            return BitConverter.ToInt16(subArray, 0);
        }

        private static ushort bytesToUShort(byte[] subArray)
        {
            return BitConverter.ToUInt16(subArray, 0);
        }

        private static int bytesToInt(byte[] subArray)
        {
            return BitConverter.ToInt32(subArray, 0);
        }

        internal static byte getByte(FileStream fs, int from)
        {
            return getBytesFromFile(fs, from, 1)[0];
        }

        private static string BytesToStr(byte[] bytes)
        {
            return encoding.GetString(bytes);
        }

        internal static byte[] GetBytesFromDWord(int dword)
        {
            return BitConverter.GetBytes(dword);
        }

        internal static byte[] GetBytesFromWord(short word)
        {
            return BitConverter.GetBytes(word);
        }

        internal static byte[] GetBytesFromStr(string str, int strLen)
        {
            // str.Length is stored in one byte, so 255 is the largest length that fits.
            if (str.Length > 255) throw new ArgumentException("Строка слишком большая");
            // res has the fixed field width strLen. Byte 0 is the length and the text starts at
            // byte 1, and unused tail bytes stay zero. The encoded text must fit in strLen - 1
            // bytes or CopyTo throws.
            byte[] res = new byte[strLen];
            res[0] = (byte) str.Length;
            encoding.GetBytes(str).CopyTo(res, 1);
            return res;
        }

        public static string GetModuleNumberFromTaskPath(string taskQueuePath)
        {
            // Regex.Match returns the leftmost match. Group 1 is the four hex characters just
            // before optional digits or parentheses and the extension, e.g. "mod_0A1F(2).tsk"
            // yields "0A1F".
            var regex = @"([A-Fa-f0-9]{4})[\)\(0-9]*\.tsk";
            var matches = Regex.Match(taskQueuePath, regex);
            if (matches.Groups.Count == 2)
            {
                return matches.Groups[1].Value;
            }

            throw new ArgumentException("Не удалось выделить номер модуля в строке " + taskQueuePath);
        }

        public static string GetModuleNumberFromModulePath(string modulePath)
        {
            // This is the same extraction as for task paths, but it looks for the .mod extension.
            var regex = @"([A-Fa-f0-9]{4})[\)\(0-9]*\.mod";
            var matches = Regex.Match(modulePath, regex);
            if (matches.Groups.Count == 2)
            {
                return matches.Groups[1].Value;
            }

            throw new ArgumentException("Не удалось выделить номер модуля в строке " + modulePath);
        }
    }
}
