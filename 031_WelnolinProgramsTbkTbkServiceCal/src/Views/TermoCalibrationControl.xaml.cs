using System.Windows.Controls;

namespace Welnolin.Programs.Tbk.TbkService.CalibrationUI.Views
{
    /// <summary>
    /// Thermo calibration tab; its DataContext is the CalibrationControlViewModel.
    /// </summary>
    public partial class TermoCalibrationControl : UserControl
    {
        public TermoCalibrationControl()
        {
            InitializeComponent();
        }
    }
}
