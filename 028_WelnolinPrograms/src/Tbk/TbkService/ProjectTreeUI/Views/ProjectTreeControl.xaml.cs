using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Welnolin.Base.Tool.ProjectTree.ViewModels;

namespace Welnolin.Programs.Tbk.TbkService.ProjectTreeUI.Views
{
    /// <summary>
    /// Interaction logic for ProjectTreeControl.xaml
    /// </summary>
    public partial class ProjectTreeControl : UserControl
    {
        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ProjectTreeControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ProjectTreeControl(ProjectTreeViewModel viewModel)
        {
            InitializeComponent();
            // Must follow InitializeComponent, because SetupDataContext reads ParamsViewControl,
            // which only exists once the XAML has loaded.
            SetupDataContext(viewModel);
        }

        #endregion

        #region public methode

        /// <summary>
        /// Weist einem Control ein ViewModel zu
        /// </summary>
        /// <param name="viewModel"></param>
        public void SetupDataContext(ProjectTreeViewModel viewModel)
        {
            this.DataContext = viewModel;

            //init collectionview for parameter
            viewModel.ParamsCollectionView = (CollectionView)CollectionViewSource.GetDefaultView(ParamsViewControl.ParamsList.ItemsSource);
            // Needs ParamsList.ItemsSource to be set already: GetDefaultView returns null for a
            // null source, and this line would then throw. The filter is put on the shared default
            // view, so it acts on the list that is shown.
            viewModel.ParamsCollectionView.Filter = viewModel.ParamsDetailsViewModel.ParamsFilter;
        }

        #endregion

        #region EventHandler

        /// <summary>
        /// Checks if a key is pressed wich is unnecessary if type is double - helper methode for
        /// the eventy PreviewTextInput 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">contains text of every keyboard input</param>
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // Checks only the newly typed text, not the whole box. A comma is the decimal
            // separator, so "5" and "," pass and "." is rejected.
            Regex regex = new Regex(@"^[0-9]*(?:,[0-9]*)?$");
            // A comma is refused once the box already holds one, so "3,1" cannot become "3,1,".
            if (regex.IsMatch(e.Text))
                if (!(e.Text == "," && ((TextBox)sender).Text.Contains(e.Text)))
                {
                    e.Handled = false;
                    return;
                }
            e.Handled = true;
        }

        /// <summary>
        /// Checks if a key is pressed wich is unnecessary if type is byte - helper methode for
        /// the eventy PreviewTextInput 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">contains text of every keyboard input</param>
        private void ByteValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex(@"^[01]{1,8}$");
            // Only single 0 or 1 keys pass, and only while the box holds fewer than 8 characters.
            // After "10110011", further keys are dropped.
            if ((regex.IsMatch(e.Text)) && ((TextBox)sender).Text.Length < 8)
            {
                e.Handled = false;
                return;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Checks if a key is pressed wich is unnecessary if type is date - helper methode for
        /// the eventy PreviewTextInput 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">contains text of every keyboard input</param>
        private void DateValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex(@"^[0-9\ ]+$");
            if ((regex.IsMatch(e.Text)) && ((TextBox)sender).Text.Length < 8)
            {
                e.Handled = false;
                return;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Checks if a key is pressed wich is unnecessary if type is time - helper methode for
        /// the eventy PreviewTextInput 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">contains text of every keyboard input</param>
        private void TimeValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex(@"^[0-9\ ]+$");
            if ((regex.IsMatch(e.Text)) && ((TextBox)sender).Text.Length < 8)
            {
                e.Handled = false;
                return;
            }
            e.Handled = true;
        }


        #endregion

        #region helper method

        /// <summary>
        /// Setup the Filter
        /// </summary>
        /// <param name="projectTreeViewModel"></param>
        public void SetupFilter(ProjectTreeViewModel projectTreeViewModel)
        {
            // Passes the list control itself, not a view of it, to the view model for filtering.
            projectTreeViewModel.ParamsDetailsViewModel.ParamsListView = ParamsViewControl.ParamsList;
        }

        /// <summary>
        /// Setup the Tabs
        /// </summary>
        /// <param name="projectTreeViewModel"></param>
        public void SetupTabs(ProjectTreeViewModel projectTreeViewModel)
        {
            // Run only after construction, since these named elements come from
            // InitializeComponent.
            projectTreeViewModel.Tabs = this.Tabs;
            projectTreeViewModel.ArchiveTab = this.ArchiveTab;
            projectTreeViewModel.ParametersTab = this.ParametersTab;
            projectTreeViewModel.EventsTab = this.EventsTab;
        }

        #endregion
    }
}
