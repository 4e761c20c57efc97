using System.ComponentModel;
using System.Linq;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
using Welnolin.Common;
using Welnolin.Programs.Tbk.BDTbkDTO;
using Welnolin.Programs.Tbk.TbkService.TbkProject.Imp;
using Welnolin.WpfCommon.Converters;

namespace Welnolin.Programs.Tbk.TbkService.TbkProject.DTO
{
    /// <summary>
    /// A task parameter of the module with the value read from or to be written to the device.
    /// The BD parameter gives its format, array and archive attributes: Attrs 1 marks an event,
    /// Attrs 2 and up with a depth an archive of type Attrs - 1 (2 hour, 3 day, 4 month, 5
    /// interval); the low bit of IsArray marks an array of ArrayDimensions elements, of bytes
    /// (text) when DataFormat is 0.
    /// </summary>
    public class ValueParam : IValueParam, INotifyPropertyChanged
    {
        private readonly DoubleRoundFormat _doubleRoundFormat;
        private byte[] _value = new byte[0];
        private byte[] _readedValue = new byte[0];
        private byte[][] _indexArrayValue = new byte[0][];
        private short _positionInGraph = 127;

        public ValueParam()
        {
        }

        public ValueParam(TaskParam taskParam, Parameter parameter, DoubleRoundFormat doubleRoundFormat)
        {
            _doubleRoundFormat = doubleRoundFormat;
            Name = taskParam.Header.Name;
            ShortName = taskParam.Header.ShortName;
            Address = taskParam.Header.ParamNumPlacementOrValueOfConstant[0].ShortToHex();
            Access = taskParam.Header.ParamAccess;
            DataFormat = parameter.Header.DataFormat;
            Attrs = parameter.Header.Attrs;
            Dimensions = parameter.Header.ArrayDimensions;
            IsArray = (parameter.Header.IsArray & 1) == 1;
            var type = TbkParamFormat.GetParamType(DataFormat);
            ParamFormat = new TbkParamFormat(type, TbkParamPrintType.BY_FORMAT, TbkArchiveType.UKNOWN,
                IsArray ? TbkArrayAttribute.ARRAY : TbkArrayAttribute.NONARRAY, TbkIOAttribute.READ,
                TbkParamFormat.GetSize(type, DataFormat), Dimensions);
            Format = type.ToString();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public long WelnolinAuxiliaryFlag { get; set; }
        public int SortIndex { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string ShortTaskName { get; set; }
        public string Address { get; set; }
        public short Access { get; set; }
        public string Format { get; set; }
        public IParamFormat ParamFormat { get; set; }
        public byte DataFormat { get; set; }
        public byte Attrs { get; set; }
        public int Dimensions { get; set; }
        public bool IsArray { get; set; }
        public bool Selected { get; set; }
        public bool EditorMode { get; set; }
        public ParamAccessType ReadAccessType { get; set; }
        public ParamAccessType WriteAccessType { get; set; }

        /// <summary>
        /// A parameter the user can write is an input (a setting), any other an output.
        /// </summary>
        public bool IsInputParam => WriteAccessType != ParamAccessType.FORBIDDEN;
        public bool IsOutputParam => !IsInputParam;

        public byte[] Value
        {
            get => _value;
            set
            {
                _value = value;
                OnPropertyChanged(nameof(Value));
                OnPropertyChanged(nameof(ViewValue));
            }
        }

        public byte[] ReadedValue
        {
            get => _readedValue;
            set
            {
                _readedValue = value;
                OnPropertyChanged(nameof(ReadedValue));
            }
        }

        public byte[][] IndexArrayValue
        {
            get => _indexArrayValue;
            set
            {
                _indexArrayValue = value;
                OnPropertyChanged(nameof(IndexArrayValue));
            }
        }

        public byte[][] ReadedIndexArrayValue { get; set; } = new byte[0][];

        /// <summary>
        /// Value as text; a float is rounded to the program's number of digits. Setting it parses
        /// the text into Value.
        /// </summary>
        public string ViewValue
        {
            get
            {
                if (Value == null || Value.Length == 0)
                {
                    return "";
                }
                if (_doubleRoundFormat != null && ((TbkParamFormat)ParamFormat).TbkParamType == TbkParamType.FLOAT && !IsArray)
                {
                    return _doubleRoundFormat.Round(Utils.ByteArrayToDouble(Value));
                }
                return ParamFormat.Format(Value);
            }
            set => Value = ParamFormat.Parse(value);
        }

        public short PositionInGraph
        {
            get => _positionInGraph;
            set
            {
                _positionInGraph = value;
                OnPropertyChanged(nameof(PositionInGraph));
            }
        }

        public bool IsIndexArray => IsArray && DataFormat != 0;
        public bool IsSymbolArray => IsArray && DataFormat == 0;

        /// <summary>
        /// An array of one-byte hex elements, kept whole in Value as well.
        /// </summary>
        public bool IsShortHexIndexArray => IsIndexArray && DataFormat == 0x81;

        public int ArrayDimensions => Dimensions;

        public ArchiveType ArchiveType => Dimensions > 0 && Attrs >= 2 && !IsArray ? (ArchiveType)(Attrs - 1) : ArchiveType.NONE;

        /// <summary>
        /// True when the value differs from the one last read from the device.
        /// </summary>
        public bool IsChanged()
        {
            return !(Value ?? new byte[0]).SequenceEqual(ReadedValue ?? new byte[0]);
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
