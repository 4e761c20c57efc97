using System;
using System.Windows;
using System.Windows.Controls;
using Welnolin.Base.Dispatcher.ViewModels.DTO;
using Welnolin.Base.Dispatcher.ViewModels.ViewModels;

namespace Welnolin.Base.Dispatcher.Views
{
    /// <summary>
    /// Edits an address, its device and meter through PointRegistryViewModel; a save is passed on
    /// through OnSave and closes the window.
    /// </summary>
    public partial class PointRegistryView : Window
    {
        private readonly PointRegistryViewModel _viewModel;

        public PointRegistryView(PointRegistryViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            CbParity.ItemsSource = Enum.GetValues(typeof(ParityType));
            DataContext = viewModel;
            viewModel.OnSave += (s, e) =>
            {
                OnSave?.Invoke(this, e);
                Close();
            };
        }

        public event EventHandler OnSave;

        private void Device_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel.SelectedDevice != null) _viewModel.OnSelectDeviceCommand.Execute(null);
        }

        private void Address_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel.SelectedAddress != null) _viewModel.OnSelectAddressCommand.Execute(null);
        }
    }
}
