using System.Windows;
using Welnolin.Programs.Tbk.TbkService.ViewModels;

namespace Welnolin.Programs.Tbk.TbkService
{
	/// <summary>
	/// Device search dialog; it closes with true once a found device is chosen.
	/// </summary>
	public partial class DetectMeterDeviceWindow : Window
	{
		private readonly DetectMeterDeviceViewModel _viewModel;

		public DetectMeterDeviceWindow(DetectMeterDeviceViewModel viewModel)
		{
			InitializeComponent();
			_viewModel = viewModel;
			DataContext = viewModel;
		}

		private void btnSelect_Click(object sender, RoutedEventArgs e)
		{
			if (_viewModel.SelectedDetectedMeterDevice != null)
			{
				DialogResult = true;
			}
		}
	}
}
