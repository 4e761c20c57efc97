using System.Windows.Controls;

namespace Welnolin.WpfCommon.Controls.Logger
{
    /// <summary>
    /// Shows a LogViewerModel (its DataContext) and keeps the newest line in view.
    /// </summary>
    public partial class LogViewer : UserControl
    {
        public LogViewer()
        {
            InitializeComponent();
        }

        private void LogText_TextChanged(object sender, TextChangedEventArgs e)
        {
            LogText.ScrollToEnd();
        }
    }
}
