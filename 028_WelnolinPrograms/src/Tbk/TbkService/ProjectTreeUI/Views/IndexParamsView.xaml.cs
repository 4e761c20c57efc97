using System.Windows;
using Welnolin.Base.Tool.ProjectTree.ViewModels;

namespace Welnolin.Programs.Tbk.TbkService.ProjectTreeUI.Views
{
    /// <summary>
    /// Editor of an index-array parameter: its elements are read, edited and written through the
    /// IndexParamViewModel, which saves the edits into the parameter when the window closes.
    /// </summary>
    public partial class IndexParamsView : Window
    {
        private readonly IndexParamViewModel _viewModel;

        public IndexParamsView(IndexParamViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            DataContext = viewModel;
            viewModel.SetupView(this);
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.ExecuteCloseCommand(null);
        }
    }
}
