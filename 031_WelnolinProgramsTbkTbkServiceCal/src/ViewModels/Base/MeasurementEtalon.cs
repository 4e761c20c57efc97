using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Welnolin.Programs.Tbk.TbkService.CalibrationUI.ViewModels.Base
{
  /// <summary>
  /// A reference value the operator sets on the calibration stand; a change is raised so the
  /// calibrator recalculates.
  /// </summary>
  public class MeasurementEtalon : INotifyPropertyChanged
  {
    private double? _value;

    public MeasurementEtalon(double value)
    {
      _value = value;
    }

    public double? Value
    {
      get => _value;
      set
      {
        _value = value;
        OnPropertyChanged();
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged([CallerMemberName] string prop = "")
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
    }
  }
}
