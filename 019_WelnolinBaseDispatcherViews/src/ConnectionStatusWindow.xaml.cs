using System.Windows;

namespace Welnolin.Base.Dispatcher.Views
{
    /// <summary>
    /// Interaction logic for ConnectionStatusWindow.xaml
    /// </summary>
    public partial class ConnectionStatusWindow : Window
    {
        public ConnectionStatusWindow()
        {
            // Loads an empty grid layout; no data context is assigned here.
            InitializeComponent();
        }
    }
}
