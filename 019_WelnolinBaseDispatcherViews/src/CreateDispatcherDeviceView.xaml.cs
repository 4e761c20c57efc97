/*
 * Window that keeps the given CreateDispatcherDeviceViewModel and sets it as DataContext, so the
 * XAML bindings resolve against it.
 */
using Welnolin.Base.Dispatcher.ViewModels.ViewModels;
using System.Windows;

namespace Welnolin.Base.Dispatcher.Views
{
    public partial class CreateDispatcherDeviceView : Window
    {
        private CreateDispatcherDeviceViewModel _viewModel;
        public CreateDispatcherDeviceView(CreateDispatcherDeviceViewModel vm)
        {
            InitializeComponent();
            _viewModel = vm;
            DataContext = vm;
        }
    }
}
