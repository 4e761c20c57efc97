using System.Windows;
using System.Windows.Controls;

namespace Welnolin.Base.Dispatcher.Views
{
    /// <summary>
    /// The tree of addresses and meters (DataContext: MetersTreeViewModel); opening a node is
    /// passed on through OnExpanded.
    /// </summary>
    public partial class MetersTreeControl : UserControl
    {
        public MetersTreeControl()
        {
            InitializeComponent();
        }

        public event RoutedEventHandler OnExpanded;

        private void MetersTreeView_Expanded(object sender, RoutedEventArgs e)
        {
            OnExpanded?.Invoke(sender, e);
        }
    }
}
