using System.ComponentModel;
using System.Runtime.CompilerServices;
using Welnolin.WpfCommon.Converters;

namespace Welnolin.Programs.Tbk.TbkService.CalibrationUI.ViewModels.Base
{
  /// <summary>
  /// One device setting of a calibration screen: the value read from or computed for the device
  /// key, and whether it has been written.
  /// </summary>
  public class SettingResult : INotifyPropertyChanged
  {
    private readonly DoubleRoundFormat _doubleRoundFormat;
    private bool _isWritten;
    private double? _value;

    public SettingResult(string id, string title, DoubleRoundFormat doubleRoundFormat)
    {
      Id = id;
      Title = title;
      _doubleRoundFormat = doubleRoundFormat;
    }

    public string Id { get; }

    public string Title { get; }

    public string DeviceKey { get; set; }

    public double? Value
    {
      get => _value;
      set
      {
        _value = value;
        OnPropertyChanged();
        OnPropertyChanged(nameof(TextValue));
      }
    }

    public string TextValue => _doubleRoundFormat.Round(Value);

    public bool IsWritten
    {
      get => _isWritten;
      set
      {
        _isWritten = value;
        OnPropertyChanged();
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public void Clear()
    {
      Value = null;
      IsWritten = false;
    }

    private void OnPropertyChanged([CallerMemberName] string prop = "")
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
    }
  }
}
