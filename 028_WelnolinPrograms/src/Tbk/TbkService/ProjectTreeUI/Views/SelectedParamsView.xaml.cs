using System.Windows.Controls;
using Welnolin.Base.Tool.ProjectTree.ViewModels;

namespace Welnolin.Programs.Tbk.TbkService.ProjectTreeUI.Views
{
    /// <summary>
    /// Interaction logic for SelectedParamsView.xaml
    /// </summary>
    public partial class SelectedParamsView : UserControl
    {
        #region Konstruktor
        /// <summary>
        /// Konstruktor.
        /// </summary>

        public SelectedParamsView()
        {
            InitializeComponent();
        }
        #endregion

        #region helper methode
        /// <summary>
        /// Setup the Filter
        /// </summary>
        public void SetupFilter(SelectedParamsViewModel selectedParamsViewModel)
        {
            // The view model gets the parameter list inside ParamsViewControl, as ProjectTreeControl
            // hands it on.
            selectedParamsViewModel.ParamsListView = ParamsViewControl.ParamsList;
        }
        #endregion       
    }
}
