using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using Welnolin.Base.Tool.DeviceContext;
using Welnolin.Base.Tool.DeviceContext.TemplateMethods;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
using Welnolin.Common;
using Welnolin.M2M.Base.DataTransfers.ErrorHandlers;
using Welnolin.M2M.Base.DataTransfers.ViewModels;
using Welnolin.M2M.Base.Protocols.Base.Exceptions;
using Welnolin.M2M.Tbk.TbkProtocol;
using Welnolin.M2M.Tbk.TbkProtocol.Configuration;
using Welnolin.Programs.Tbk.TbkService.Configuration;
using Welnolin.Programs.Tbk.TbkService.ImportExport.DTO;
using Welnolin.Programs.Tbk.TbkService.TbkProject.DTO;
using Welnolin.Programs.Tbk.TbkService.TbkProject.Exceptions;
using Welnolin.Programs.Tbk.TbkService.WpfTbkCommon.ErrorHandlers;
using Welnolin.WpfCommon.MVVM;

namespace Welnolin.Programs.Tbk.TbkService.ImportExport.ViewModels
{
    /// <summary>
    ///     Модель представления для окна записи проекта в прибор.
    ///     Writes the values of the imported project's parameters into the device, each checked by
    ///     reading it back, as ImportSettings chooses them: by write access level, without the
    ///     serial number, network address and speed, work mode or clock when these are excluded,
    ///     and with the computer's clock when ImportPcTime is set.
    /// </summary>
    public class ImportViewModel : INotifyPropertyChanged
    {
        private readonly DataExchangeStatusErrorHandler _comStatusErrorHandler;
        private readonly DeviceContext _deviceContext;
        private readonly ExportErrorHandler _importErrorHandler = new ExportErrorHandler();
        private readonly Project _project;
        private readonly TbkDevice _tbkDevice;
        private readonly TbkDeviceAccessManager _tbkDeviceAccessManager = TbkDeviceAccessManager.GetInstance();
        private readonly IDataExchangeConfigurationViewModel _tbkSerialConfigurationViewModel;
        private bool _existError;
        private string _importStatus;
        private bool _isImportStarted;
        private string _log = "";
        private double _progressPercentage;
        private CancellationTokenSource _stopImportCancelationToken = new CancellationTokenSource();
        private Action _closeView;

        public ImportViewModel(Project project, DeviceContext deviceContext, Project importedProject)
        {
            _project = project;
            _deviceContext = deviceContext;
            ImportedProject = importedProject;
            _tbkSerialConfigurationViewModel = deviceContext.GetDataExchangeConfigurationViewModel();
            _tbkDevice = (TbkDevice)deviceContext.createProtocolDevice();
            _comStatusErrorHandler =
                new DataExchangeStatusErrorHandler(_tbkSerialConfigurationViewModel, 5, _stopImportCancelationToken);

            // As in the export, the levels the program already has are preselected.
            ImportSettings = new ImportSettings { InUser = true, OutUser = true };
            ImportSettings.InDebug = ImportSettings.OutDebug = _tbkDeviceAccessManager.CurrentAccessType >= ParamAccessType.Debug;
            ImportSettings.InFactory = ImportSettings.OutFactory = _tbkDeviceAccessManager.CurrentAccessType >= ParamAccessType.Factory;

            CancelImportCommand = new AsyncCommand(ExecuteCancelImportCommand, () => true);
            ImportCommand = new AsyncCommand(ExecuteImportCommand, () => true, _importErrorHandler,
                CheckUserLevel, CloseIfSuccess);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ImportSettings ImportSettings { get; set; }

        public AsyncCommand ImportCommand { get; }
        public AsyncCommand CancelImportCommand { get; }

        public ProcessStatus ProcessStatus { get; set; }

        public Project ImportedProject { get; set; }

        public string Log
        {
            get => _log;
            set
            {
                _log = value;
                OnPropertyChanged(nameof(Log));
            }
        }

        public string ImportStatus
        {
            get => _importStatus;
            set
            {
                _importStatus = value;
                OnPropertyChanged(nameof(ImportStatus));
            }
        }

        public double ProgressPercentage
        {
            get => _progressPercentage;
            set
            {
                _progressPercentage = value;
                OnPropertyChanged(nameof(ProgressPercentage));
            }
        }

        /// <summary>
        ///     Метод устанавливает окно, привязанное к ViewModel этого окна.
        ///     Closing during a run asks whether to stop it.
        /// </summary>
        public void SetupView(Window window)
        {
            _closeView = window.Close;
            window.Closing += (sender, e) =>
            {
                if (_isImportStarted)
                    if (AskYesNo("Вы уверены что хотите отменить запись?", "Предупреждение"))
                        StopImport();
                    else
                        e.Cancel = true;
            };
        }

        private void ExecuteImportCommand()
        {
            Log = "";
            _existError = false;
            ProgressPercentage = 0;
            _isImportStarted = true;
            _stopImportCancelationToken = new CancellationTokenSource();
            _comStatusErrorHandler.Clean(_stopImportCancelationToken);
            ProcessStatus = ProcessStatus.Launched;
            try
            {
                _tbkSerialConfigurationViewModel.ThrowIfDataTransferInvalid();
                _tbkDevice.ThrowIfCommunicationTestFailed();
                _tbkDevice.ThrowIfDeviceMismatch(_project.ModuleName);
                _tbkDevice.RefreshDeviceState(_deviceContext.GetDeviceState());
                DeviceUtilsService.UpdateSerial(_deviceContext);

                List<IValueParam> valueParams = ImportedProject.ParamGroups
                    .Where(g => g.GroupType == GroupType.PARAMETERS)
                    .SelectMany(g => g.Parameters)
                    .Where(IsNeedWrite)
                    .GroupBy(p => p.Address).Select(g => g.First())
                    .OrderBy(p => p.SortIndex)
                    .ToList();

                var writeMethod = new OneParamWriteMethod(_tbkDevice);
                writeMethod.Checked += (sender, e) =>
                {
                    if (!e.Success)
                    {
                        ReportError($"Ошибка: прочитанное значение параметра '{e.SourceValueParam.Name}'(адрес {e.SourceValueParam.Address}) не совпадает с записанным");
                    }
                };
                for (int i = 0; i < valueParams.Count; i++)
                {
                    _stopImportCancelationToken.Token.ThrowIfCancellationRequested();
                    IValueParam valueParam = valueParams[i];
                    ChangeImportProgressStatus($"Записываю '{valueParam.Name}'(адрес {valueParam.Address})", 100.0 * i / valueParams.Count);
                    if (ImportSettings.ImportPcTime && IsTime(valueParam))
                    {
                        valueParam.WelnolinAuxiliaryFlag = 1;
                    }
                    try
                    {
                        writeMethod.WriteAndCheck(valueParam, valueParam, _stopImportCancelationToken);
                    }
                    catch (ProtocolDeviceAccessException)
                    {
                        ReportError($"Ошибка: нет доступа для записи параметра '{valueParam.Name}'(адрес {valueParam.Address})");
                    }
                }

                ProcessStatus = _existError ? ProcessStatus.Error : ProcessStatus.Success;
                ChangeImportProgressStatus("Запись завершена", 100);
            }
            catch (OperationCanceledException)
            {
                ProcessStatus = ProcessStatus.Error;
                string message = _comStatusErrorHandler.FailCancel
                    ? "Запись прервана из-за отсутствия связи"
                    : "Запись отменена пользователем.";
                ChangeImportProgressStatus(message, ProgressPercentage);
                throw new ExportException(message);
            }
            catch (Exception ex)
            {
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
                ChangeImportProgressStatus("Запись прервана", ProgressPercentage);
                ProcessStatus = ProcessStatus.Error;
                throw;
            }
            finally
            {
                _isImportStarted = false;
            }
        }

        /// <summary>
        /// A parameter with a value is written when its write level is chosen in the settings and
        /// the settings do not exclude it.
        /// </summary>
        private bool IsNeedWrite(IValueParam valueParam)
        {
            if (valueParam.IsIndexArray ? valueParam.IndexArrayValue.Length == 0 : valueParam.Value.Length == 0)
                return false;
            if (ImportSettings.ExcludeSerialNumber && valueParam.Address == Tbk100Consts.SerialNumberAddress)
                return false;
            if (ImportSettings.ExcludeNetworkAddressAndSpeed &&
                (valueParam.Address == Tbk100Consts.NetworkAddress || valueParam.Address == Tbk100Consts.SpeedAddress))
                return false;
            if (ImportSettings.ExcludeWorkMode && valueParam.Address == Tbk100Consts.PauseWorkModeAddress)
                return false;
            if (IsTime(valueParam) && (!ImportSettings.TimeImport || ImportSettings.DontImportTime))
                return false;

            switch (valueParam.WriteAccessType)
            {
                case ParamAccessType.FACTORY_DEBUG_USER:
                    return ImportSettings.InUser || ImportSettings.OutUser;
                case ParamAccessType.FACTORY_DEBUG:
                    return ImportSettings.InDebug || ImportSettings.OutDebug;
                case ParamAccessType.FACTORY:
                    return ImportSettings.InFactory || ImportSettings.OutFactory;
                default:
                    return false;
            }
        }

        private static bool IsTime(IValueParam valueParam)
        {
            return valueParam.Address == Tbk100Consts.DateAddress || valueParam.Address == Tbk100Consts.TimeAddress;
        }

        private void ReportError(string error)
        {
            ChangeImportProgressStatus(error, ProgressPercentage);
            _existError = true;
            if (ImportSettings.StopIfError && !AskYesNo($"При записи возникла ошибка:\n {error}.\n Продолжить запись?", "Ошибка записи"))
                throw new ExportException(error);
        }

        /// <summary>
        /// Factory choices need Factory level; Debug choices need Debug level when the program is
        /// below it.
        /// </summary>
        private bool CheckUserLevel()
        {
            var result = true;
            if (ImportSettings.InFactory || ImportSettings.OutFactory)
                result = _tbkDeviceAccessManager.ChangeLevel(_tbkDevice, ParamAccessType.Factory);
            else if ((ImportSettings.InDebug || ImportSettings.OutDebug) && _tbkDeviceAccessManager.CurrentAccessType < ParamAccessType.Debug)
                result = _tbkDeviceAccessManager.ChangeLevel(_tbkDevice, ParamAccessType.Debug);

            if (!result)
                ShowMessage("Параметры записи - требуют более высокий доступ к прибору чем текущий", "Запись прервана");
            return result;
        }

        private void CloseIfSuccess()
        {
            if (ProcessStatus == ProcessStatus.Success)
            {
                if (_closeView != null && AskYesNo("Запись завершена! Закрыть окно?", "Запись завершена"))
                    _closeView();
            }
            else if (_existError)
            {
                ShowMessage("Запись завершена с ошибками!", "Запись завершена");
            }
        }

        private void ExecuteCancelImportCommand()
        {
            if (AskYesNo("Вы уверены что хотите отменить запись?", "Предупреждение"))
                StopImport();
        }

        private void StopImport()
        {
            _isImportStarted = false;
            _stopImportCancelationToken.Cancel();
        }

        private void ChangeImportProgressStatus(string statusMessage, double progressPercentage)
        {
            ImportStatus = statusMessage;
            Log = Log + DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss]") + " " + statusMessage + Environment.NewLine;
            ProgressPercentage = progressPercentage;
        }

        /// <summary>
        /// The dialogs are kept apart from the writing, so that it runs where WPF is not loaded.
        /// </summary>
        private static bool AskYesNo(string message, string caption)
        {
            return MessageBox.Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes;
        }

        private static void ShowMessage(string message, string caption)
        {
            MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
