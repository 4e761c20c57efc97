/*
 * Code-behind for the progress bar window; its constructor only loads the content defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Welnolin.Base.Dispatcher.Reports.WpfUI;

namespace Welnolin.Base.Dispatcher.Reports.WpfUI
{
    /// <summary>
    /// Interaction logic for ProgressBarView.xaml
    /// </summary>
    public partial class ProgressBarView
    {
        public ProgressBarView()
        {
            InitializeComponent();
        }
    }
}
