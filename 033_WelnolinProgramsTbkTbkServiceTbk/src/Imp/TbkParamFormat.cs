using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Welnolin.Base.Tool.ProjectInterfaces.Exceptions;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
using Welnolin.Common;

namespace Welnolin.Programs.Tbk.TbkService.TbkProject.Imp
{
    public enum TbkParamType
    {
        BYTE = 0, FLOAT = 1, TIME = 2, DATE = 3, COMPLEX = 4, HEX = 0x80
    }

    public enum TbkParamPrintType
    {
        BY_FORMAT
    }

    public enum TbkArchiveType
    {
        UKNOWN
    }

    public enum TbkArrayAttribute
    {
        NONARRAY, ARRAY
    }

    public enum TbkIOAttribute
    {
        READ
    }

    /// <summary>
    /// Text form of a device value by the BD parameter's DataFormat byte: 0 one byte, 1 a
    /// little-endian float, 2 time [x ss mm hh] and 3 date [x DD MM YY] in BCD, 4..6 four bytes,
    /// and with bit 0x80 a hex number of (DataFormat &amp; 7) bytes, low byte first. A byte array
    /// is text in windows-1251.
    /// </summary>
    public class TbkParamFormat : IParamFormat
    {
        public TbkParamFormat(TbkParamType type)
            : this(type, TbkParamPrintType.BY_FORMAT, TbkArchiveType.UKNOWN, TbkArrayAttribute.NONARRAY, TbkIOAttribute.READ, GetSize(type, 0), 0)
        {
        }

        public TbkParamFormat(TbkParamType type, TbkParamPrintType printType, TbkArchiveType archiveType,
            TbkArrayAttribute arrayAttribute, TbkIOAttribute ioAttribute, short size, int arrayDimensions)
        {
            TbkParamType = type;
            TbkParamPrintType = printType;
            TbkArchiveType = archiveType;
            TbkArrayAttribute = arrayAttribute;
            TbkIOAttribute = ioAttribute;
            Size = size;
            ArrayDimensions = arrayDimensions;
        }

        public TbkParamFormat(byte dataFormat) : this(GetParamType(dataFormat))
        {
            Size = GetSize(TbkParamType, dataFormat);
        }

        public TbkParamType TbkParamType { get; }
        public TbkParamPrintType TbkParamPrintType { get; }
        public TbkArchiveType TbkArchiveType { get; }
        public TbkArrayAttribute TbkArrayAttribute { get; }
        public TbkIOAttribute TbkIOAttribute { get; }
        public int Size { get; private set; }
        public int ArrayDimensions { get; }

        public static TbkParamType GetParamType(byte dataFormat)
        {
            if ((dataFormat & 0x80) == 0x80)
            {
                return TbkParamType.HEX;
            }
            if (dataFormat >= 4 && dataFormat <= 6)
            {
                return TbkParamType.COMPLEX;
            }
            return dataFormat <= 3 ? (TbkParamType)dataFormat : TbkParamType.BYTE;
        }

        public static short GetSize(TbkParamType type, byte dataFormat)
        {
            if (type == TbkParamType.HEX)
            {
                return (short)(dataFormat & 7);
            }
            return (short)(type == TbkParamType.BYTE ? 1 : 4);
        }

        private static Encoding TextEncoding => Encoding.GetEncoding(1251);

        public string Format(byte[] rawValueArr)
        {
            if (rawValueArr == null || rawValueArr.Length == 0)
            {
                return "";
            }
            if (TbkArrayAttribute == TbkArrayAttribute.ARRAY && TbkParamType == TbkParamType.BYTE)
            {
                return TextEncoding.GetString(rawValueArr).TrimEnd('\0');
            }
            switch (TbkParamType)
            {
                case TbkParamType.FLOAT:
                    return Utils.ByteArrayToDouble(rawValueArr).Value.ToString(CultureInfo.CurrentCulture);
                case TbkParamType.TIME:
                    return $"{rawValueArr[3]:X2}:{rawValueArr[2]:X2}:{rawValueArr[1]:X2}";
                case TbkParamType.DATE:
                    return $"{rawValueArr[1]:X2}.{rawValueArr[2]:X2}.20{rawValueArr[3]:X2}";
                case TbkParamType.BYTE:
                    return rawValueArr[0].ToString(CultureInfo.InvariantCulture);
                default:
                    return Utils.BytesToHex(rawValueArr.Reverse().ToArray());
            }
        }

        public string SafeFormat(byte[] rawValueArr)
        {
            try
            {
                return Format(rawValueArr);
            }
            catch (Exception)
            {
                return "";
            }
        }

        public string Format(string rawValueHex)
        {
            return Format(Utils.HexToBytes(rawValueHex));
        }

        /// <summary>
        /// Empty text gives no bytes. A date or time may carry the other part after a space, as
        /// "dd.MM.yyyy HH:mm:ss"; only its own part is taken.
        /// </summary>
        public byte[] Parse(string formatedValue)
        {
            if (string.IsNullOrEmpty(formatedValue))
            {
                return new byte[0];
            }
            try
            {
                if (TbkArrayAttribute == TbkArrayAttribute.ARRAY && TbkParamType == TbkParamType.BYTE)
                {
                    return TextEncoding.GetBytes(formatedValue);
                }
                switch (TbkParamType)
                {
                    case TbkParamType.FLOAT:
                        return BitConverter.GetBytes(float.Parse(formatedValue, CultureInfo.CurrentCulture));
                    case TbkParamType.TIME:
                        var time = DateTime.ParseExact(formatedValue.Split(' ').Last(), "HH:mm:ss", CultureInfo.InvariantCulture);
                        return new byte[] { 0, Utils.IntToBcd(time.Second), Utils.IntToBcd(time.Minute), Utils.IntToBcd(time.Hour) };
                    case TbkParamType.DATE:
                        var date = DateTime.ParseExact(formatedValue.Split(' ').First(), "dd.MM.yyyy", CultureInfo.InvariantCulture);
                        return new byte[] { 0, Utils.IntToBcd(date.Day), Utils.IntToBcd(date.Month), Utils.IntToBcd(date.Year % 100) };
                    case TbkParamType.BYTE:
                        return new byte[] { byte.Parse(formatedValue, CultureInfo.InvariantCulture) };
                    default:
                        var bytes = Utils.HexToBytes(formatedValue.PadLeft(Size * 2, '0')).Reverse().ToArray();
                        if (bytes.Length != Size)
                        {
                            throw new FormatException();
                        }
                        return bytes;
                }
            }
            catch (Exception e)
            {
                throw new ParamFormatInvalidValueException($"Значение '{formatedValue}' не соответствует формату параметра", e);
            }
        }

        public string ParseToHex(string formatedValue)
        {
            return Utils.BytesToHex(Parse(formatedValue));
        }

        public bool CheckFormat(string formatedValue, string nextSymbol, string fullString)
        {
            try
            {
                Parse(fullString);
                return true;
            }
            catch (ParamFormatInvalidValueException)
            {
                return false;
            }
        }
    }
}
