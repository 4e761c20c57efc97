/*
 * Code-behind for a window that only loads its XAML; no view model is attached here.
 */
using Welnolin.Base.Dispatcher.ViewModels;
using System.Windows;

namespace Welnolin.Base.Dispatcher.Views
{
    /// <summary>
    /// Interaction logic for AutoReadView.xaml
    /// </summary>
    public partial class AutoReadView : Window
    {
        public AutoReadView()
        {
            InitializeComponent();
        }
    }
}
