/*
 * Dialog window that runs automatic meter-device detection through its view model and lets the
 * user choose a result. The constructor binds the view model, hands it this window and starts
 * detection at once. Closing the window stops detection. Confirming stores the list's selected
 * item and returns DialogResult true, and double-clicking a row polls just that row.
 */
using Welnolin.Base.Dispatcher.ViewModels.ViewModels;
using Welnolin.M2M.Tbk.AutoDetect;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Welnolin.Base.Dispatcher.Views
{
    public partial class DetectDispatcherMeterDeviceWindow : Window
    {
        public DetectDispatcherMeterDeviceViewModel ViewModel { get; set; }

        public DetectDispatcherMeterDeviceWindow(DetectDispatcherMeterDeviceViewModel detectMeterDeviceViewModel)
        {
            InitializeComponent();

            this.ViewModel = detectMeterDeviceViewModel;
            DataContext = detectMeterDeviceViewModel;
            detectMeterDeviceViewModel.SetWindow(this);
            detectMeterDeviceViewModel.AutoDetect(); //startup autodetect
        }

        private void btnCreateProject_Click(object sender, RoutedEventArgs e)
        {
            var vm = (DetectDispatcherMeterDeviceViewModel)DataContext;
            vm.SelectedDetectedMeterDevice = (DetectedDispatcherMeterDeviceModel)lv_DetectedMeterDevices.SelectedItem;

            this.DialogResult = true;
            this.Close();
        }

        private void DetectMeterDeviceWindow_OnClosing(object sender, CancelEventArgs e)
        {
            var vm = (DetectDispatcherMeterDeviceViewModel)DataContext;
            // Runs on every close, including the close after confirming, so detection still in
            // progress is halted.
            vm.Stop();
        }

        private void lv_DetectedMeterDevices_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // OriginalSource is the element actually clicked. Its DataContext is a device model
            // only when the click hit a row; otherwise row is null and nothing happens.
            var frameworkElement = (FrameworkElement)e.OriginalSource;
            DetectedDispatcherMeterDeviceModel row = frameworkElement.DataContext as DetectedDispatcherMeterDeviceModel;

            if (row != null)
            {
                var vm = (DetectDispatcherMeterDeviceViewModel)DataContext;
                // Any is used for its side effect. The assignment evaluates to false, so Any never
                // stops early and clears Selected on every device before the clicked row is
                // marked.
                vm.DetectedMeterDevices.Any(d => d.Selected = false);
                row.Selected = true;
                var selectedList = new System.Collections.Generic.List<DetectedDispatcherMeterDeviceModel> { row };
                vm.InitiatePolling(selectedList);
            }
        }
    }
}
