using System.Windows.Controls;

namespace Welnolin.Base.Tool.ProjectTree.ViewModels
{
    /// <summary>
    /// The list of parameters chosen for the charts.
    /// </summary>
    public class SelectedParamsViewModel
    {
        public ListView ParamsListView { get; set; }
    }
}
