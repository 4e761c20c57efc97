using System.ComponentModel;
using System.Runtime.CompilerServices;
using Welnolin.WpfCommon.Converters;

namespace Welnolin.Programs.Tbk.TbkService.CalibrationUI.ViewModels.Base
{
  /// <summary>
  /// One measured channel of a calibration screen: the device key it is read from and the
  /// text shown while readings come in.
  /// </summary>
  public class Measurement : INotifyPropertyChanged
  {
    private readonly DoubleRoundFormat _doubleRoundFormat;
    private bool _isBusy;
    private string _textValue = string.Empty;

    public Measurement(string id, string title, DoubleRoundFormat doubleRoundFormat)
    {
      Id = id;
      Title = title;
      _doubleRoundFormat = doubleRoundFormat;
    }

    public string Id { get; }

    public string Title { get; }

    public string DeviceKey { get; set; }

    public bool IsBusy
    {
      get => _isBusy;
      set
      {
        _isBusy = value;
        OnPropertyChanged();
      }
    }

    public string TextValue
    {
      get => _textValue;
      set
      {
        _textValue = value;
        OnPropertyChanged();
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public void StartRead()
    {
      IsBusy = true;
      TextValue = string.Empty;
    }

    public void SetupValue(double? value)
    {
      TextValue = _doubleRoundFormat.Round(value);
    }

    public void Clear()
    {
      IsBusy = false;
      TextValue = string.Empty;
    }

    private void OnPropertyChanged([CallerMemberName] string prop = "")
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
    }
  }
}
