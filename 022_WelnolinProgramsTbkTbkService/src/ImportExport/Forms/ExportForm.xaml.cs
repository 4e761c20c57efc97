using System.Windows;
using Welnolin.Programs.Tbk.TbkService.ImportExport.ViewModels;

namespace Welnolin.Programs.Tbk.TbkService.ImportExport.Forms
{
	/// <summary>
	/// Window of the export from the device; MainWindow sets ExportViewModel as its DataContext.
	/// </summary>
	public partial class ExportForm : Window
	{
		public ExportForm()
		{
			InitializeComponent();
		}

		public ExportViewModel ExportViewModel { get; set; }
	}
}
