using System.Windows;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.M2M.Base.ComStatus.ViewModels;

namespace Welnolin.M2M.Base.ComStatus
{
	/// <summary>
	/// Connection settings window over the program's TbkSerialConfigurationViewModel: Save stores
	/// and applies the settings, Open and Close act on the connection.
	/// </summary>
	public partial class ConfigurationSerialWindow : Window
	{
		private readonly TbkSerialConfigurationViewModel _viewModel;

		public ConfigurationSerialWindow(TbkSerialConfigurationViewModel viewModel)
		{
			InitializeComponent();
			_viewModel = viewModel;
			cbDeviceModelType.ItemsSource = new[]
			{
				DataTransferDeviceModelType.SERIAL, DataTransferDeviceModelType.ETHERNET_CONVERTER,
				DataTransferDeviceModelType.CSD
			};
			DataContext = viewModel;
		}

		private void btnOpen_Click(object sender, RoutedEventArgs e)
		{
			_viewModel.ComPortOpenCommandAsync();
		}

		private void btnClose_Click(object sender, RoutedEventArgs e)
		{
			_viewModel.ComPortCloseCommandAsync();
		}

		private void btnSave_Click(object sender, RoutedEventArgs e)
		{
			_viewModel.SaveData();
			Close();
		}
	}
}
