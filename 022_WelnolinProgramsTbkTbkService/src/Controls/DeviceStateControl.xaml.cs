using System.Windows.Controls;

namespace Welnolin.Programs.Tbk.TbkService.Controls
{
	/// <summary>
	/// Status bar of the main window; its DataContext is the DeviceStateViewModel.
	/// </summary>
	public partial class DeviceStateControl : UserControl
	{
		public DeviceStateControl()
		{
			InitializeComponent();
		}
	}
}
