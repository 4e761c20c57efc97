/*
 * Import window that wires a new log viewer model into the import view model's Logger. It refuses
 * to close while an import is running and tells the user to wait.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Welnolin.Base.Dispatcher.Views.Import;
using Welnolin.WpfCommon.Controls.Logger;
using Welnolin.WpfCommon.MVVM;
using Welnolin.WpfCommon.Tools;

namespace Welnolin.Base.Dispatcher.Views
{
	/// <summary>
    /// Представление формы импорта проектов ТБК.
    /// </summary>
    public partial class ImportView : Window
    {
		private ImportViewModel viewModel;

		private LogViewerModel logViewModel;
		
		public ImportView(ImportViewModel importViewModel)
        {
            InitializeComponent();
			logViewModel = new LogViewerModel();
            // The log viewer gets its own DataContext, separate from the window's, which is the
            // import view model.
            this.LogViewer.DataContext = logViewModel;
            this.viewModel = importViewModel;
			this.viewModel.Logger = logViewModel;
			this.DataContext = viewModel;
        }
        
        /// <summary>
        /// Обработчик события закрытия окна программы.
        /// </summary>
        private void ImportView_OnClosing(object sender, CancelEventArgs e)
        {
            // Cancelling keeps the window open; the user can close it once IsImportingProjects
            // turns false.
            if (viewModel.IsImportingProjects)
            {
                DialogShower.ShowInfoOk("Вы сможете закрыть окно после завершения процесса импорта.");
                e.Cancel = true;
                return;
            }
        }
    }
}
