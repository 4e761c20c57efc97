/*
 * User control that fills its period selector with every ArchivePeriodType value. Through
 * SetupViewModel it hands its browsers, report and graph views, and itself to a
 * MeterInfoViewModel, which needs that call before it can use them.
 */
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;
using Welnolin.Base.Dispatcher.ViewModels.DTO;
using Welnolin.Base.Dispatcher.ViewModels.ViewModels;

namespace Welnolin.Base.Dispatcher.Views
{
	/// <summary>
	/// Interaction logic for MeterInfoControl.xaml
	/// </summary>
	public partial class MeterInfoControl : UserControl
	{
		public MeterInfoControl()
		{
			InitializeComponent();
			period.ItemsSource = System.Enum.GetValues(typeof(ArchivePeriodType));
		}
		
		public void SetupViewModel(MeterInfoViewModel _viewModel)
		{
			_viewModel.ReportBrowser = ReportBrowser;
			_viewModel.CurrentBrowser = CurrentBrowser;
			_viewModel.ProgramMapBrowser = ProgramMapBrowser;
			_viewModel.ReportView = ReportView;
			_viewModel.GraphView = GraphView;
			_viewModel.View = this;
		}
        
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
		{
			// Matches any run of non-digits, so typed "5" passes while "a" or "-" is blocked by
			// marking the input handled.
			Regex regex = new Regex("[^0-9]+");
			e.Handled = regex.IsMatch(e.Text);
		}
	}
}
