using System.Windows;
using Welnolin.Programs.Tbk.TbkService.ImportExport.ViewModels;

namespace Welnolin.Programs.Tbk.TbkService.ImportExport.Forms
{
	/// <summary>
	/// Window of the import into the device; MainWindow sets ImportViewModel as its DataContext.
	/// </summary>
	public partial class ImportForm : Window
	{
		public ImportForm()
		{
			InitializeComponent();
		}

		public ImportViewModel ImportViewModel { get; set; }
	}
}
