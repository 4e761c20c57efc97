using System.Windows.Controls;

namespace Welnolin.Programs.Tbk.TbkService.CalibrationUI.Views
{
    /// <summary>
    /// Pressure calibration tab; its DataContext is the PressureCalibrationViewModel.
    /// </summary>
    public partial class PressureCalibrationControl : UserControl
    {
        public PressureCalibrationControl()
        {
            InitializeComponent();
        }
    }
}
