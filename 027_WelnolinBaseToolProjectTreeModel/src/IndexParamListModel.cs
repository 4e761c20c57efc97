/*
 * Maps an indexed parameter to one editable text row per element and back again. ConvertParam or
 * ConvertParamOld fills IndexParams from an IValueParam, formatting each element through its
 * ParamFormat and padding blank rows up to the requested dimension. RefreshIndexParam then
 * rewrites single rows from ValueParam. ConvertParamsBack and ConvertParamsBackOld parse row text
 * back into bytes in index order, and format failures become empty text.
 */
namespace Welnolin.Base.Tool.ProjectTree.Models
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Welnolin.Base.Tool.ProjectInterfaces.Exceptions;
    using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
    using Welnolin.Common;

    public class IndexParamListModel
    {
        /// <summary>
        /// The Convert methods assign a new collection instead of clearing this one, so code still
        /// holding the previous instance keeps the old rows.
        /// </summary>
        public ObservableCollection<IndexParamModel> IndexParams = new ObservableCollection<IndexParamModel>();

        public int ElementSize { get; set; }

        /// <summary>
        /// RefreshIndexParam reads Address, Name, ParamFormat and WriteAccessType from this, so it
        /// must be set before that method is called.
        /// </summary>
        public IValueParam ValueParam { get; set; }

        public short ArrayDimensions { get; set; }

        public byte[][] ConvertParamsBack(IParamFormat paramFormat)
        {
            var param = new byte[this.IndexParams.Count][];

            // ——— 5. после того, как оператор подтвердил ввод, сохраняем результаты в правильном порядке.
            for (int i = 0; i < IndexParams.Count; i++)
            {
                // Each slot starts as an empty array, so a row whose text parses to zero bytes
                // yields an empty array at its index rather than null.
                param[i] = new byte[0];

                // Trailing NUL characters are trimmed first, so padding left in the text never
                // reaches the parser.
                var viewValue = paramFormat.Parse(this.IndexParams[i].ViewValue.TrimEnd('\0'));

                if (viewValue.Length != 0)
                {
                    var elemParam = viewValue;
                    param[i] = elemParam;
                }
            }

            return param;
        }

        public byte[] ConvertParamsBackOld(IParamFormat paramFormat)
        {
            // This variant packs one byte per row and keeps only the first parsed byte. Rows that
            // parse to nothing become a space (0x20).
            var param = new byte[this.IndexParams.Count];

            // ——— 5. после того, как оператор подтвердил ввод, сохраняем результаты в правильном порядке.
            for (int i = 0; i < IndexParams.Count; i++)
            {
                param[i] = (byte)' ';

                var viewValue = paramFormat.Parse(this.IndexParams[i].ViewValue.TrimEnd('\0'));

                if (viewValue.Length != 0)
                {
                    var elemParam = (byte)viewValue[0];
                    param[i] = elemParam;
                }
            }

            return param;
        }

        public void ConvertParam(IValueParam param, short arrayDimensions)
        {
            var values = param.IndexArrayValue;
            // The read-back array may be shorter than values, and each missing entry is formatted
            // from an empty array.
            var readedValues = param.ReadedIndexArrayValue;
            this.IndexParams = new ObservableCollection<IndexParamModel>();

            for (int i = 0; i < values.Length; i++)
            {
                var elem = new IndexParamModel
                {
                    Address = param.Address,
                    Name = param.Name,
                    Index = i,
                    ViewValue = SafeParamFormat(param, values[i]),
                    ReadedViewValue = SafeParamFormat(param, i < readedValues.Length ? readedValues[i] : new byte[0]),
                    CanWrite = param.WriteAccessType != Welnolin.Base.Tool.ProjectInterfaces.Enums.ParamAccessType.FORBIDDEN,
                };
                IndexParams.Add(elem);
            }

            // Добивка недостающими значениями
            for (int i = values.Length; i < arrayDimensions; i++)
            {
                var elem = new IndexParamModel
                {
                    Address = param.Address,
                    Name = param.Name,
                    Index = i,
                    ViewValue = SafeParamFormat(param, new byte[0]),
                    ReadedViewValue = SafeParamFormat(param, i < readedValues.Length ? readedValues[i] : new byte[0]),
                    CanWrite = param.WriteAccessType != Welnolin.Base.Tool.ProjectInterfaces.Enums.ParamAccessType.FORBIDDEN,
                };
                IndexParams.Add(elem);
            }
        }

        public void RefreshIndexParam(int index, byte[] element, byte[] readedElement, bool onlyEmpty = false)
        {
            // An index past the end is ignored rather than adding a row.
            if (index >= IndexParams.Count)
            {
                return;
            }

            var elem = IndexParams.ElementAt(index);

            // With onlyEmpty, rows that already show text are kept, so a refresh fills gaps
            // without overwriting displayed values.
            if (onlyEmpty && elem.ViewValue != null && elem.ViewValue.Length > 0)
            {
                return;
            }
            
            elem.Address = this.ValueParam.Address;
            elem.Name = this.ValueParam.Name;
            elem.Index = index;
            elem.ViewValue = SafeParamFormat(this.ValueParam, element);
            elem.ReadedViewValue = SafeParamFormat(this.ValueParam, readedElement ?? new byte[0]);

            elem.CanWrite = this.ValueParam.WriteAccessType != Welnolin.Base.Tool.ProjectInterfaces.Enums.ParamAccessType.FORBIDDEN;
        }

        /// <summary>
        /// Only ParamFormatInvalidValueException is caught and logged, giving an empty string. Any
        /// other exception from Format propagates, and null input is formatted as an empty array.
        /// </summary>
        private static string SafeParamFormat(IValueParam param, byte[] element)
        {
            string result = string.Empty;
            try
            {
                result = param.ParamFormat.Format(element ?? new byte[0]);
            }
            catch (ParamFormatInvalidValueException ex)
            {
                NLogDebug.WriteLine(ex);
                NLogDebug.WriteLine(ex.Message);
                result = string.Empty;
            }

            return result;
        }

        public void ConvertParamOld(IValueParam param, short arrayDimensions)
        {
            // ElementSize must be non-zero, since modulo by zero throws, and arrayDimensions must
            // be a multiple of it: size 2 with 6 passes, with 5 throws.
            if (arrayDimensions % this.ElementSize != 0)
            {
                throw new ArgumentException("Длина массива должна соответствовать размеру элемента");
            }

            if (param.Value.Length > arrayDimensions)
            {
                throw new ArgumentException("Размер параметра больше чем ожидилось");
            }

            // Rows come from Value split by ElementSize, and unlike ConvertParam this leaves
            // ReadedViewValue unset.
            var values = param.Value.Split(this.ElementSize).ToArray();
            this.IndexParams = new ObservableCollection<IndexParamModel>();

            for (int i = 0; i < values.Length; i++)
            {
                var elem = new IndexParamModel
                {
                    Address = param.Address,
                    Name = param.Name,
                    Index = i,
                    ViewValue = SafeParamFormat(param, values[i].ToArray()),
                    CanWrite = param.WriteAccessType != Welnolin.Base.Tool.ProjectInterfaces.Enums.ParamAccessType.FORBIDDEN,
                };
                IndexParams.Add(elem);
            }

            // Добивка недостающими значениями
            for (int i = values.Length; i < arrayDimensions; i++)
            {
                var elem = new IndexParamModel
                {
                    Address = param.Address,
                    Name = param.Name,
                    Index = i,
                    ViewValue = SafeParamFormat(param, new byte[0]),
                    CanWrite = param.WriteAccessType != Welnolin.Base.Tool.ProjectInterfaces.Enums.ParamAccessType.FORBIDDEN,
                };
                IndexParams.Add(elem);
            }
        }
    }
}
