/*
 * Contract for editing an array parameter through a collection of element parameters. Its members
 * convert between that collection and jagged byte arrays, and refresh one element by index from
 * two byte arrays.
 */
using System.Collections.ObjectModel;

namespace Welnolin.Base.Tool.ProjectInterfaces.Interfaces
{
    public interface IIndexParamListModel
    {
        IValueParam EditedParam { get; set; }
        IParamFormat EditedParamFormat { get; set; }
        int ArrayDimensions { get; }
        System.Collections.ObjectModel.ObservableCollection<IValueParam> IndexParams { get; set; }
        byte[][] ConvertParamsBack();
        void ConvertParam();
        void RefreshIndexParam(int index, byte[] element, byte[] readedElement, bool onlyEmpty = false);
    }


}
