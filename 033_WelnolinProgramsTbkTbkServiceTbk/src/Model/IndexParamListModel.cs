/*
 * Splits an array-valued parameter into one IndexValueParam row per element so the elements can be
 * edited, then joins the rows back. The constructor fixes the element format but leaves
 * IndexParams empty, so ConvertParam must run before rows exist. RefreshIndexParam updates a
 * single existing row in place. ConvertParamsBack collects the rows' values in index order.
 */
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
using Welnolin.Programs.Tbk.TbkService.TbkProject.DTO;
using Welnolin.Programs.Tbk.TbkService.TbkProject.Imp;
using System.Collections.ObjectModel;
using System.Linq;

namespace Welnolin.Programs.Tbk.TbkService.TbkProject.Model
{
    public class IndexParamListModel : IIndexParamListModel
    {
        public ObservableCollection<IValueParam> IndexParams { get; set; } = new ObservableCollection<IValueParam>();

        public IndexParamListModel(IValueParam editedParam)
        {
            EditedParam = editedParam;
            EditedParamFormat = editedParam.ParamFormat;
            var editedParamFormat = (TbkParamFormat)EditedParamFormat;
            // Copies every attribute of the edited format except the array flag, which is set to
            // NONARRAY so each row is handled as a single value.
            ElementParamFormat = new TbkParamFormat(editedParamFormat.TbkParamType, editedParamFormat.TbkParamPrintType, editedParamFormat.TbkArchiveType,
                TbkArrayAttribute.NONARRAY, editedParamFormat.TbkIOAttribute, (short)editedParamFormat.Size, editedParamFormat.ArrayDimensions);
        }

        public IParamFormat ElementParamFormat { get; set; }
        public IValueParam EditedParam { get; set; }
        public IParamFormat EditedParamFormat { get; set; }
        public int ArrayDimensions { get => ((TbkParamFormat)EditedParamFormat).ArrayDimensions; }

        /// <summary>
        /// The result has one slot per row, in row order, and each slot holds that row's Value.
        /// </summary>
        public byte[][] ConvertParamsBack()
        {
            var value = new byte[IndexParams.Count][];
            for (int i = 0; i < IndexParams.Count; i++)
            {
                value[i] = new byte[0];
                if (i < IndexParams.Count)
                {
                    var valueParam = (IndexValueParam)IndexParams.ElementAt(i);
                    value[i] = valueParam.Value;
                }
            }
            return value;
        }

        public void ConvertParam()
        {
            byte[][] manipulatedValues = EditedParam.IndexArrayValue;
            byte[][] readedManipulatedValues = EditedParam.ReadedIndexArrayValue;
            // A new collection instance replaces the old one rather than the old one being
            // cleared.
            IndexParams = new ObservableCollection<IValueParam>();
            ValueParam valueParam = (ValueParam)EditedParam;
            // Builds one row per stored element. Read-back values are matched by index, and an
            // element with no read-back value gets an empty array.
            for (int i = 0; i < manipulatedValues.Length; i++)
            {
                IndexValueParam elementValueParam = new IndexValueParam
                {
                    Address = EditedParam.Address,
                    Name = EditedParam.Name,
                    Index = i,
                    Value = manipulatedValues[i],
                    ReadedValue = i < readedManipulatedValues.Length ? readedManipulatedValues[i] : new byte[0],
                    ParamFormat = ElementParamFormat,

                    Access = valueParam.Access,
                    DataFormat = valueParam.DataFormat,
                    Format = valueParam.Format,
                    WriteAccessType = valueParam.WriteAccessType,
                    ReadAccessType = valueParam.ReadAccessType
                };
                IndexParams.Add(elementValueParam);
            }
            // Pads with empty rows up to ArrayDimensions. With 2 stored values and 5 dimensions,
            // rows 2 to 4 are added with empty Value. When there are more stored values than
            // dimensions, no padding happens and every stored row is kept.
            for (int i = manipulatedValues.Length; i < ((TbkParamFormat)EditedParamFormat).ArrayDimensions; i++)
            {
                IndexValueParam elementValueParam = new IndexValueParam
                {
                    Address = EditedParam.Address,
                    Name = EditedParam.Name,
                    Index = i,
                    Value = new byte[0],
                    ReadedValue = i < readedManipulatedValues.Length ? readedManipulatedValues[i] : new byte[0],
                    ParamFormat = ElementParamFormat,

                    Access = valueParam.Access,
                    DataFormat = valueParam.DataFormat,
                    Format = valueParam.Format,
                    WriteAccessType = valueParam.WriteAccessType,
                    ReadAccessType = valueParam.ReadAccessType
                };
                IndexParams.Add(elementValueParam);
            }
        }

        public void RefreshIndexParam(int index, byte[] element, byte[] readedElement, bool onlyEmpty = false)
        {
            // An index past the last row is ignored without error.
            if (index >= IndexParams.Count)
            {
                return;
            }
            var valueParam = (IndexValueParam)IndexParams.ElementAt(index);
            // With onlyEmpty set, a row whose ViewValue already has content is left untouched.
            if (onlyEmpty && valueParam.ViewValue != null && valueParam.ViewValue.Length > 0)
            {
                return;
            }
            ValueParam editParam = (ValueParam)EditedParam;
            valueParam.Address = EditedParam.Address;
            valueParam.Name = EditedParam.Name;
            valueParam.Index = index;
            // The value is cleared when no element data is given.
            valueParam.Value = element != null ? element : new byte[0];
            valueParam.ReadedValue = readedElement != null ? readedElement : new byte[0];
            valueParam.ParamFormat = ElementParamFormat;

            // Access and format attributes are copied again from the edited parameter, so the row
            // follows that parameter's current settings.
            valueParam.Access = editParam.Access;
            valueParam.DataFormat = editParam.DataFormat;
            valueParam.Format = editParam.Format;
            valueParam.WriteAccessType = editParam.WriteAccessType;
            valueParam.ReadAccessType = editParam.ReadAccessType;
        }
    }
}
