/*
 * Base for calibration screens that read measurements from a device and write the calculated
 * settings back to it. The constructor stores the device context, the transport and the calibrator
 * config, then runs Init, which builds the device, the commands and the two StableReaders. Single
 * measurements are read through _calibrationReader, old settings through _initReader, and every
 * setting is written through Write. All operations share one cancellation source, which is
 * replaced before each run. Each operation sets IsFreeDevice to false while it runs and back to
 * true in a finally block. Close asks the user whether to save when the subclass reports there is
 * something to save.
 */
using Welnolin.Base.Tool.DeviceContext;
using Welnolin.Base.Tool.DeviceContext.Exceptions;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.Common;
using Welnolin.M2M.Base.DataTransfers;
using Welnolin.M2M.Base.DataTransfers.Exceptions;
using Welnolin.M2M.Base.Protocols.Base;
using Welnolin.M2M.Tbk.TbkProtocol;
using Welnolin.M2M.Tbk.TbkProtocol.Exceptions;
using Welnolin.Programs.Tbk.TbkService.Calibration;
using Welnolin.Programs.Tbk.TbkService.Calibration.Base;
using Welnolin.Programs.Tbk.TbkService.Calibration.Config;
using Welnolin.Programs.Tbk.TbkService.Configuration;
using Welnolin.Programs.Tbk.TbkService.WpfTbkCommon.ErrorHandlers;
using Welnolin.WpfCommon;
using Welnolin.WpfCommon.Converters;
using Welnolin.WpfCommon.MVVM;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using static Welnolin.Common.NLogDebug;

namespace Welnolin.Programs.Tbk.TbkService.CalibrationUI.ViewModels.Base
{
  public abstract class CalibrationViewModel : INotifyPropertyChanged
  {
    /// <summary>
    /// Reader for single measurements, built in SetupCalibrationReader. CanExecuteSingleRead reads
    /// its IsBusy, so it must exist before the read command is evaluated.
    /// </summary>
    protected StableReader _calibrationReader;

    private readonly DeviceContext _deviceContext;
    /// <summary>
    /// Assigned in Init from NumberDigitsAfterDecimalPoint, after SetupCommands and before
    /// SetupCalibrator, so the subclass setup methods run with it already set.
    /// </summary>
    protected DoubleRoundFormat az;
    /// <summary>
    /// Assigned by the subclass in SetupInitReader and used only by
    /// ExecuteReadOldSettingsCommandAsync.
    /// </summary>
    protected StableReader _initReader;

    protected bool _isAllMeasurementsBusy;
    /// <summary>
    /// Backs IsFreeDevice. True means no device operation is running, and it starts that way.
    /// </summary>
    protected bool _isBusyDevice = true;
    private bool _isSaveConfigNotRunning = true;
    protected bool _IsVisibleCalibr;
    protected bool _IsVisiblePreassure;
    /// <summary>
    /// Shared by every read and write. Each operation creates a new source before it starts, so
    /// CancelReadCommand and StopSingleMeasurementCommand cancel whichever operation began most
    /// recently.
    /// </summary>
    protected CancellationTokenSource _stopReadOldSettings = new CancellationTokenSource();

    protected TbkCalibratorConfig _tbkCalibratorConfig;
    protected TbkServiceConfiguration _tbkServiceConfiguration = TbkServiceConfiguration.GetInstance();
    protected TbkDevice _tbkDevice;
    protected IDataTransfer _dataTransfer;

    /// <summary>
    /// The same handler instance is given to both write commands, so ParamWriteException rethrown
    /// by the write methods reaches it.
    /// </summary>
    private readonly IErrorHandler _writeErrorHandler = new ParamWriteErrorHandler();

    /// <summary>
    /// Init runs inside the base constructor, so subclass overrides of the setup hooks run before
    /// the subclass constructor body does.
    /// </summary>
    public CalibrationViewModel(DeviceContext deviceContext, IDataTransfer dataTransfer,
      TbkCalibratorConfig tbkCalibratorConfig)
    {
      _deviceContext = deviceContext;
      _dataTransfer = dataTransfer;
      _tbkCalibratorConfig = tbkCalibratorConfig;

      Init();
    }

    public List<Measurement> AllMeasurements { get; set; }

    public List<SettingResult> AllResults { get; set; }

    public bool IsFreeDevice
    {
      get => _isBusyDevice;
      set
      {
        _isBusyDevice = value;
        OnPropertyChanged(nameof(IsFreeDevice));
      }
    }

    public bool IsSaveConfigNotRunning
    {
      get => _isSaveConfigNotRunning;
      set
      {
        _isSaveConfigNotRunning = value;
        OnPropertyChanged(nameof(IsSaveConfigNotRunning));
      }
    }

    public IAsyncCommand SaveConfigCommand { get; protected set; }

    public IAsyncCommand LoadResultsFromConfigCommand { get; private set; }

    public AsyncCommand<Measurement> ReadSingleMeasurementCommand { get; set; }

    public AsyncCommand<Measurement> StopSingleMeasurementCommand { get; set; }

    public AsyncCommand<SettingResult> WriteSingleResultCommand { get; set; }

    public IAsyncCommand WriteAllResultsCommand { get; set; }

    public IAsyncCommand ReadOldSettingsCommand { get; private set; }

    /// <summary>
    /// Each get creates a new RelayCommand. It cancels the source current at the time it is
    /// invoked.
    /// </summary>
    public RelayCommand CancelReadCommand => new RelayCommand((obj) => { _stopReadOldSettings.Cancel(); });

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// The order matters: the device must exist before the commands and readers that use it. The
    /// rounding format must be set before the subclass Setup methods.
    /// </summary>
    public void Init()
    {
      ReadIniConfig();

      // If the thermo config or the COM port check fails, Init returns here. In that case no
      // device, commands or readers are created.
      if (!_tbkCalibratorConfig.IsTermoValid())
      {
        return;
      }

      if (!CheckComPort())
      {
        return;
      }

      InitDevice();

      SetupCommands();

      az = new DoubleRoundFormat(_tbkCalibratorConfig.NumberDigitsAfterDecimalPoint);
      SetupCalibrator();
      SetupMeasurements();
      SetupEtalons();
      SetupResults();

      SetupInitReader();
      SetupCalibrationReader();
    }

    public void OnPropertyChanged([CallerMemberName] string prop = "")
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
    }

    /// <summary>
    /// Reads one measurement by its DeviceKey and Id through the calibration reader, under a fresh
    /// token that the stop command can cancel. Cancellation and other exceptions are only logged,
    /// when LogsRequired is set, and are not rethrown. The finally block always frees the device
    /// and clears measurement.IsBusy.
    /// </summary>
    protected void ExecuteReadSingleMeasurementCommandAsync(Measurement measurement)
    {
      try
      {
        measurement.StartRead();
        IsFreeDevice = false;

        List<DeviceParameter> parameters = new List<DeviceParameter>();
        parameters.Add(new DeviceParameter(measurement.DeviceKey, measurement.Id));

        _stopReadOldSettings = new CancellationTokenSource();
        _calibrationReader.Read(parameters, _stopReadOldSettings.Token);
      }
      catch (OperationCanceledException)
      {
        if (TbkServiceConfiguration.GetInstance().LogsRequired)
        {
          WriteLine("OperationCanceledException  ExecuteReadSingleMeasurementCommandAsync ");
        }
      }
      catch (Exception ex)
      {
        if (TbkServiceConfiguration.GetInstance().LogsRequired)
        {
          WriteLine("Exception  ExecuteReadSingleMeasurementCommandAsync " + ex.GetType() + " " + ex.Message);
        }
      }
      finally
      {
        IsFreeDevice = true;
        measurement.IsBusy = false;
      }
    }

    /// <summary>
    /// The measurement argument is ignored. The command is enabled only while the shared
    /// calibration reader is idle.
    /// </summary>
    protected bool CanExecuteSingleRead(Measurement measurement)
    {
      return !_calibrationReader.IsBusy;
    }

    protected void ExecuteStopSingleMeasurementCommandAsync(Measurement measurement)
    {
      _stopReadOldSettings.Cancel();
    }

    protected bool CanExecuteStopSingleMeasurement(Measurement measurement)
    {
      return true;
    }

    /// <summary>
    /// Writes one result, but only when it has a value and the access level can be changed to
    /// Factory. If either condition fails, the method returns without writing and without reporting
    /// an error.
    /// </summary>
    protected void ExecuteWriteSingleResultCommandAsync(SettingResult settingResult)
    {
      try
      {
        IsFreeDevice = false;

        _stopReadOldSettings = new CancellationTokenSource();

        if (settingResult.Value != null)
        {
          Utils.DoubleToHex((double)settingResult.Value);

          if (ServiceResolver.GetInstance().TbkDeviceAccessManager.ChangeLevel(_tbkDevice, ParamAccessType.Factory))
          {
            Write(settingResult);
          }
        }
      }
      catch (OperationCanceledException)
      {
      }
      catch (ParamWriteException bx)
      {
        // Passed on to the command, whose _writeErrorHandler deals with it. Cancellation is
        // swallowed.
        throw bx;
      }
      finally
      {
        // Runs after every attempt, whether it succeeded or failed. It refreshes the device state
        // and checks whether the serial number changed.
        _tbkDevice.RefreshDeviceState(_deviceContext.GetDeviceState());
        DeviceUtilsService.CheckSerialNumberChange(_deviceContext, _deviceContext.createProtocolDevice());
        IsFreeDevice = true;
      }
    }

    protected bool CanExecuteSingleWrite(SettingResult id)
    {
      return true;
    }

    /// <summary>
    /// Writes every result in AllResults and clears the screen only when all results with values
    /// were written. For example, with A=1.5, B=null and C=2.0: B is skipped and does not count. If
    /// WriteValue returns false for C, then C.IsWritten stays false and nothing is cleared. If both
    /// A and C succeed, Clear resets all measurements and results.
    /// </summary>
    protected void ExecuteWriteAllResultsCommandAsync()
    {
      try
      {
        IsFreeDevice = false;

        bool allWritten = true;
        foreach (var result in AllResults)
        {
          if (result.Value != null)
          {
            // The flag is reset first, so a success left over from an earlier write cannot count
            // for this one.
            result.IsWritten = false;
          }

          Write(result);

          if (result.Value != null && !result.IsWritten)
          {
            allWritten = false;
          }
        }

        // Entries are only cleared after every result with a value has been written.
        if (allWritten)
        {
          Clear();
        }
      }
      catch (ParamWriteException bx)
      {
        throw bx;
      }
      catch (PreCommunicationException communicationException)
      {
        // Write and communication errors go on to the command. Any other exception is logged and
        // swallowed.
        throw communicationException;
      }
      catch (Exception ex)
      {
        if (TbkServiceConfiguration.GetInstance().LogsRequired)
        {
          NLogDebug.WriteLine(ex.Message);
        }

        if (TbkServiceConfiguration.GetInstance().LogsRequired)
        {
          NLogDebug.WriteLine(ex.StackTrace);
        }
      }
      finally
      {
        _tbkDevice.RefreshDeviceState(_deviceContext.GetDeviceState());
        DeviceUtilsService.CheckSerialNumberChange(_deviceContext, _deviceContext.createProtocolDevice());
        IsFreeDevice = true;
      }
    }

    /// <summary>
    /// Resets the measurements and results in the base class, then lets the subclass clear its
    /// old-settings state.
    /// </summary>
    public void Clear()
    {
      ClearAfterWriteResults();
      ClearOldSettings();
    }

    protected bool CanExecuteWriteAllResults()
    {
      return true;
    }

    /// <summary>
    /// Builds one parameter per result from its DeviceKey. It reads them through _initReader only
    /// when the Factory level can be obtained, under a fresh token so the read can be cancelled.
    /// </summary>
    public virtual void ExecuteReadOldSettingsCommandAsync()
    {
      try
      {
        IsFreeDevice = false;

        List<DeviceParameter> parameters = new List<DeviceParameter>();
        foreach (var settingResult in AllResults)
        {
          parameters.Add(new DeviceParameter(settingResult.DeviceKey));
        }

        _stopReadOldSettings = new CancellationTokenSource();
        if (ServiceResolver.GetInstance().TbkDeviceAccessManager.ChangeLevel(_tbkDevice, ParamAccessType.Factory))
        {
          _initReader.Read(parameters, _stopReadOldSettings.Token);
        }
      }
      catch (OperationCanceledException)
      {
      }
      catch (Exception ex)
      {
        if (TbkServiceConfiguration.GetInstance().LogsRequired)
        {
          WriteLine("Exception  ExecuteReadOldSettingsCommandAsync " + ex.GetType() + ex.Message);
        }
      }
      finally
      {
        IsFreeDevice = true;
      }
    }

    private bool CanExecuteReadOldSettings()
    {
      return true;
    }

    /// <summary>
    /// Overload with an object parameter so it fits the command prepare hook. The argument is
    /// ignored.
    /// </summary>
    protected bool CheckFactoryLevel(object obj)
    {
      return CheckFactoryLevel();
    }

    /// <summary>
    /// Calls ChangeLevel, so checking may also switch the device to the Factory access level. It
    /// returns whether that succeeded.
    /// </summary>
    protected bool CheckFactoryLevel()
    {
      return ServiceResolver.GetInstance().TbkDeviceAccessManager.ChangeLevel(_tbkDevice, ParamAccessType.Factory);
    }

    /// <summary>
    /// Returns whether the window may close. The prompt asks whether to save changes to the config
    /// named by the subclass. Yes saves synchronously and closes, No closes, and Cancel keeps the
    /// window open. When there is nothing to save, closing is always allowed.
    /// </summary>
    public bool Close()
    {
      if (CanExecuteSaveConfig())
      {
        var result = MessageBox.Show($"Вы хотите сохранить изменения в {GetConfigTitleInPrepositionalCase()}?", "Выход", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

        if (result == MessageBoxResult.Yes)
        {
          ExecuteSaveConfigCommandAsync();
          return true;
        }

        if (result == MessageBoxResult.No)
        {
          return true;
        }

        if (result == MessageBoxResult.Cancel)
        {
          return false;
        }
      }
      return true;
    }

    protected abstract void ExecuteSaveConfigCommandAsync();

    protected abstract bool CanExecuteSaveConfig();

    protected abstract void ExecuteLoadResultsFromConfigCommand();

    protected abstract bool CanExecuteLoadResultsFromConfigCommand();

    /// <summary>
    /// Supplies the config name in the grammatical form the exit prompt needs.
    /// </summary>
    protected abstract string GetConfigTitleInPrepositionalCase();

    protected abstract void SetupCalibrator();

    protected abstract void SetupMeasurements();

    protected abstract void SetupEtalons();

    protected abstract void SetupResults();

    /// <summary>
    /// Must assign _initReader, because the read-old-settings command uses it.
    /// </summary>
    protected abstract void SetupInitReader();

    protected abstract void ClearOldSettings();

    /// <summary>
    /// First step of Init. It runs before the thermo config is validated.
    /// </summary>
    protected virtual void ReadIniConfig()
    {
    }

    /// <summary>
    /// Returning false stops Init before the device is created.
    /// </summary>
    protected virtual bool CheckComPort()
    {
      return true;
    }

    protected virtual void InitDevice()
    {
      _tbkDevice = new TbkDevice(_dataTransfer);
    }

    /// <summary>
    /// The read, write-single, write-all and read-old-settings commands get CheckFactoryLevel as
    /// their prepare hook. Save, load and stop have no prepare hook.
    /// </summary>
    protected virtual void SetupCommands()
    {
      SaveConfigCommand =
        new AsyncCommand(ExecuteSaveConfigCommandAsync, CanExecuteSaveConfig);
      ReadSingleMeasurementCommand =
        new AsyncCommand<Measurement>(ExecuteReadSingleMeasurementCommandAsync,
          CanExecuteSingleRead, errorHandler: null, syncPrepareExecute: CheckFactoryLevel);
      StopSingleMeasurementCommand =
        new AsyncCommand<Measurement>(ExecuteStopSingleMeasurementCommandAsync, CanExecuteStopSingleMeasurement);
      WriteSingleResultCommand = new AsyncCommand<SettingResult>(ExecuteWriteSingleResultCommandAsync,
        CanExecuteSingleWrite, _writeErrorHandler, syncPrepareExecute: CheckFactoryLevel);
      WriteAllResultsCommand = new AsyncCommand(ExecuteWriteAllResultsCommandAsync,
        CanExecuteWriteAllResults, _writeErrorHandler, syncPrepareExecuteFunc: CheckFactoryLevel);
      LoadResultsFromConfigCommand = new AsyncCommand(ExecuteLoadResultsFromConfigCommand,
        CanExecuteLoadResultsFromConfigCommand);
      ReadOldSettingsCommand = new AsyncCommand(ExecuteReadOldSettingsCommandAsync,
        CanExecuteReadOldSettings, syncPrepareExecuteFunc: CheckFactoryLevel);
    }

    /// <summary>
    /// Calls Clear on every measurement and every result, in that order.
    /// </summary>
    protected void ClearAfterWriteResults()
    {
      foreach (var measurement in AllMeasurements)
      {
        measurement.Clear();
      }

      foreach (var settingResult in AllResults)
      {
        settingResult.Clear();
      }
    }

    /// <summary>
    /// The reader is configured from the thermo thresholds in the calibrator config: the allowed
    /// offset between values, the required count, the time budget and the delay between
    /// measurements.
    /// </summary>
    protected virtual void SetupCalibrationReader()
    {
      _calibrationReader = new StableReader(_tbkDevice);

      _calibrationReader.Config = new StableReaderConfig()
      {
        AcceptableOffsetBetweenMeasurementValues = _tbkCalibratorConfig.AcceptableOffsetBetweenTermoMeasurementValues,
        MillisecondsAllocatedTimeForMeasurements = _tbkCalibratorConfig.MillisecondsAllocatedTimeForMeasurements,
        MillisecondsDelayBetweenMeasurements = _tbkCalibratorConfig.MillisecondsDelayBetweenMeasurements,
        NumberOfMeasurementsRequired = _tbkCalibratorConfig.NumberOfTermoMeasurementsRequired
      };
    }

    /// <summary>
    /// Matches on Id only and returns the first match. Returns null when no measurement has that
    /// Id.
    /// </summary>
    protected Measurement FindByDeviceParameter(DeviceParameter parameter)
    {
      foreach (var measurement in AllMeasurements)
      {
        if (parameter.Id == measurement.Id)
        {
          return measurement;
        }
      }

      return null;
    }

    /// <summary>
    /// A null Value returns without touching IsWritten. Otherwise the value is converted with
    /// DoubleToHex and written by DeviceKey. IsWritten becomes true only when WriteValue returns
    /// true. On false it is left as it was.
    /// </summary>
    protected void Write(SettingResult settingResult)
    {
      try
      {
        if (settingResult.Value == null)
        {
          return;
        }

        string strResult = Utils.DoubleToHex((double)settingResult.Value);

        if (_tbkDevice.WriteValue(settingResult.DeviceKey, strResult))
        {
          settingResult.IsWritten = true;
        }
      }
      catch (TbkDeviceAccessException)
      {
        // Turns an access failure into ParamWriteException. The exception carries the title, the
        // key, the required Factory level and the current access type, for the error handler.
        throw new ParamWriteException(settingResult.Title, settingResult.DeviceKey, ParamAccessType.Factory,
          ServiceResolver.GetInstance().TbkDeviceAccessManager.CurrentAccessType);
      }
    }
  }
}
