/*
 * Edits one array-valued parameter of a project in a WPF window. The model turns the parameter's
 * IndexArrayValue into ParamList rows and ConvertParamsBack turns the rows back into the array,
 * while commands read the array from the device or write it to the device. Reads and writes each
 * create a new CancellationTokenSource per run, and the stop commands, CancelExchange and closing
 * cancel it. Status flags such as IsFreeDevice and the Executing/Stopped pairs raise
 * PropertyChanged so bindings can follow progress. SetupView must be given the window before
 * anything closes it.
 */
using Welnolin.Base.Tool.DeviceContext;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
using Welnolin.Base.Tool.ProjectTree.ViewModels.ReadWriteMethods;
using Welnolin.Common;
using Welnolin.M2M.Base.DataTransfers.ErrorHandlers;
using Welnolin.M2M.Base.DataTransfers.ViewModels;
using Welnolin.M2M.Base.Protocols.Base;
using Welnolin.WpfCommon.MVVM;
using Welnolin.WpfCommon.Tools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;

namespace Welnolin.Base.Tool.ProjectTree.ViewModels
{
    public class IndexParamViewModel : System.ComponentModel.INotifyPropertyChanged
    {

        #region Values

        private readonly IDataExchangeConfigurationViewModel _dataExchangeConfigurationViewModel;
        private readonly DeviceContext.DeviceContext _deviceContext;
        /// <summary>
        /// Each Executing flag below is exposed together with an inverted Stopped property, so XAML
        /// can bind to either polarity without a converter.
        /// </summary>
        private bool _isReadAllExecuting = false;
        private bool _isReadIndexArchiveExecuting;
        private bool _isWriteAllExecuting = false;
        private readonly IIndexParamListModel _model;
        protected IServiceProgramConfiguration _programConfiguration;
        private readonly IProject _project;
        private readonly ProtocolDevice _protocolDevice;
        /// <summary>
        /// Set only by SetupView; Close and ExecuteCloseCommand dereference it, so they need
        /// SetupView to have run first.
        /// </summary>
        private Window _view;
        /// <summary>
        /// Created once by the device context and handed to the read and write AsyncCommands as
        /// their error handler.
        /// </summary>
        private readonly IErrorHandler _writeErrorHandler;
        public bool IsFormValid { get; set; } = true;
        #endregion

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #region Constructor and init 
        /// <summary>
        /// The order matters here: the model is converted before the commands exist, and AutoRead
        /// runs last because it executes ReadAllCommand or ReadOnlyEmptyIndexArchivesCommand, which
        /// are null until InitCommands has built them.
        /// </summary>
        public IndexParamViewModel(IIndexParamListModel indexParamListModel, DeviceContext.DeviceContext deviceContext, IProject project)
        {
            _model = indexParamListModel;
            EditedParam = indexParamListModel.EditedParam;
            _deviceContext = deviceContext;
            _writeErrorHandler = _deviceContext.createParamWriteErrorHandler();
            _dataExchangeConfigurationViewModel = deviceContext.GetDataExchangeConfigurationViewModel();
            _programConfiguration = _deviceContext.getProgramServiceConfiguration();
            _protocolDevice = deviceContext.createProtocolDevice();
            _project = project;
            // A conversion failure is logged and shown in a message box instead of propagating, so
            // the view model is still built and its commands still work.
            try
            {
                InitModel();
            }
            catch (Exception ex)
            {
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
                ShowErrorMessage(ex.Message);
            }
            InitCommands();
            AutoRead();

        }

        private void Close()
        {
            _view.Close();
        }

        /// <summary>
        /// Rebuilds the rows from EditedParam's current array, then refreshes CanWriteAll because
        /// the parameter may have changed. It is re-run after every read or write to resync the
        /// rows.
        /// </summary>
        private void InitModel() {
            _model.ConvertParam();
            OnPropertyChanged(nameof(CanWriteAll));
        }

        private void InitCommands()
        {
            // Saving is done by closing: ExecuteCloseCommand cancels any exchange and closes the
            // window, and the window's Closing handler saves the rows.
            SaveParamCommand = new RelayCommand(ExecuteCloseCommand, CanExecuteSaveParamCommand);
            ReadAllCommand =  new AsyncCommand(ExecuteReadAllCommand, CanReadAllCommand, _writeErrorHandler);
            StopReadAllCommand = new AsyncCommand(ExecuteStopReadAll, CanExecuteStopReadAll);
            WriteAllCommand = new AsyncCommand(ExecuteWriteAllCommand, CanWriteAllCommand, _writeErrorHandler);
            StopWriteAllCommand = new AsyncCommand(ExecuteStopWriteAll, CanExecuteStopWriteAll);
            ReadOnlyEmptyIndexArchivesCommand = new AsyncCommand(ExecuteReadOnlyEmptyIndexArchivesCommand, CanReadAllCommand, _writeErrorHandler);
            ChangeEditModeParamCommand = new RelayCommand(ChangeEditModeParam, CanChangeEditModeParam);
        }

        /// <summary>
        /// Runs only when the program configuration enables automatic reading and the data exchange
        /// configuration reports isOk(). The AutoReadOnlyEmptyParameters setting then chooses
        /// between fetching only missing entries and a full re-read.
        /// </summary>
        private void AutoRead()
        {
            if (_programConfiguration.AutoReadValues && _dataExchangeConfigurationViewModel.isOk())
            {
                if (_programConfiguration.AutoReadOnlyEmptyParameters)
                {
                    ReadOnlyEmptyIndexArchivesCommand.Execute(null);
                }
                else
                {
                    ReadAllCommand.Execute(null);
                }
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Replaced at the start of every read, so stop requests only cancel the read that is
        /// running at the time.
        /// </summary>
        protected CancellationTokenSource _stopReadIndexArchiveTokenSource = new CancellationTokenSource();

        public RelayCommand SaveParamCommand { get; private set; }
        public AsyncCommand ReadAllCommand { get; set; }
        public AsyncCommand StopReadAllCommand { get; set; }
        public AsyncCommand ReadOnlyEmptyIndexArchivesCommand { get; set; }

        public AsyncCommand WriteAllCommand { get; set; }
        public AsyncCommand StopWriteAllCommand { get; set; }

        public RelayCommand ChangeEditModeParamCommand { get; private set; }
        private IValueParam EditedParam { get; }

        public bool IsReadAllExecuting
        {
            get => _isReadAllExecuting;
            set
            {
                _isReadAllExecuting = value;
                OnPropertyChanged(nameof(IsReadAllExecuting));
                OnPropertyChanged(nameof(IsReadAllStopped));
            }
        }

        /// <summary>
        /// Inverse view of IsReadAllExecuting; setting it to false marks a read as running.
        /// </summary>
        public bool IsReadAllStopped
        {
            get => !IsReadAllExecuting;
            set
            {
                IsReadAllExecuting = !value;
            }
        }

        /// <summary>
        /// Replaced at the start of every write, just like the read source above.
        /// </summary>
        protected CancellationTokenSource _stopWriteIndexArchiveTokenSource = new CancellationTokenSource();
        public bool IsWriteAllExecuting
        {
            get => _isWriteAllExecuting;
            set
            {
                _isWriteAllExecuting = value;
                OnPropertyChanged(nameof(IsWriteAllExecuting));
                OnPropertyChanged(nameof(IsWriteAllStopped));
            }
        }

        public bool IsWriteAllStopped
        {
            get => !IsWriteAllExecuting;
            set
            {
                IsWriteAllExecuting = !value;
            }
        }

        public ObservableCollection<IValueParam> ParamList
        {
            get
            {
                return _model.IndexParams;
            }
            set
            {
                _model.IndexParams = value;
                OnPropertyChanged(nameof(ParamList));
            }
        }

        /// <summary>
        /// False only when the edited parameter's write access type is FORBIDDEN; InitModel raises
        /// the change notification for it.
        /// </summary>
        public bool CanWriteAll
        {
            get => EditedParam.WriteAccessType != Welnolin.Base.Tool.ProjectInterfaces.Enums.ParamAccessType.FORBIDDEN; 
        }

        /// <summary>
        /// Cleared while a read runs or while the write method reports Starting, and set again when
        /// they finish, so the UI can block other device actions in between.
        /// </summary>
        private bool _isFreeDevice = true;

        public bool IsFreeDevice
        {
            get => _isFreeDevice;
            set
            {
                _isFreeDevice = value;
                OnPropertyChanged(nameof(IsFreeDevice));
            }
        }


        public bool IsReadIndexArchiveExecuting
        {
            get => _isReadIndexArchiveExecuting;
            set
            {
                _isReadIndexArchiveExecuting = value;
                OnPropertyChanged(nameof(IsReadIndexArchiveExecuting));
                OnPropertyChanged(nameof(IsReadIndexArchiveStopped));
            }
        }

        public bool IsReadIndexArchiveStopped
        {
            get => !IsReadIndexArchiveExecuting;
            set
            {
                IsReadIndexArchiveExecuting = !value;
            }
        }

        /// <summary>
        /// Copies the edited rows into EditedParam, may reorder the array for two specific
        /// addresses, then sends the parameter through ParamsWriteMethod and rebuilds the rows from
        /// the result. IsWriteAllExecuting is reset in finally even if the write throws.
        /// </summary>
        private void ExecuteWriteAllCommand()
        {
            try
            {
                _stopWriteIndexArchiveTokenSource = new CancellationTokenSource();
                IsWriteAllExecuting = true;
                // This must run first so that the reordering and the write both work on the values
                // the user has just edited, not on the stale array.
                ExecuteSaveParamCommand();
                if((EditedParam.Address == "03A3" || EditedParam.Address == "03A4")) 
                {
                    int chipType;
                    try
                    {
                        // ModuleName is parsed as hexadecimal, e.g. "9001" gives 0x9001, which
                        // passes the check below. A name that isn't hex falls back to 0x8001,
                        // which skips the reordering.
                        chipType = Int32.Parse(_project.ModuleName, System.Globalization.NumberStyles.HexNumber);
                    }
                    catch (FormatException)
                    {
                        chipType = 0x8001;
                    }
                    if (chipType >= 0x9000)
                    {
                        // Entries are assumed to have at least two bytes. The loop packs usable
                        // entries towards the front: an entry counts as clear when either byte is
                        // 0x00 or 0xFF, firstClear holds the earliest clear slot (0xff means none
                        // seen yet), and each usable entry after it moves there, leaving the
                        // shared swap array behind. Example: [A, {00,00}, B, C] becomes [A, B, C,
                        // {0,0}].
                        byte[] swap = new byte[] { 0, 0 };
                        int firstClear = 0xff;
                        for (int i = 0; i < EditedParam.ArrayDimensions; i++)
                        {
                            byte[] item_i = EditedParam.IndexArrayValue[i];
                            if (item_i[0] == 0x00 || item_i[1] == 0x00 || item_i[0] == 0xFF || item_i[1] == 0xFF)
                            {
                                if (firstClear == 0xff)
                                    firstClear = i;
                            }
                            else
                            {
                                if (firstClear != 0xff)
                                {
                                    EditedParam.IndexArrayValue[firstClear] = item_i;
                                    EditedParam.IndexArrayValue[i] = swap;
                                    firstClear++;
                                }
                            }
                        }
                        // After packing, the first entry with a zero byte is overwritten in place
                        // with FF FF and the scan stops. In the example above, slot 3 becomes
                        // {FF,FF}.
                        for (int i = 0; i < EditedParam.ArrayDimensions; i++)
                        {
                            byte[] item_i = EditedParam.IndexArrayValue[i];
                            if (item_i[0] == 0x00 || item_i[1] == 0x00)
                            {
                                item_i[0] = 0xFF;
                                item_i[1] = 0xFF;
                                EditedParam.IndexArrayValue[i] = item_i;
                                break;
                            }
                        }
                    }
                }
                var writeMethod = new ParamsWriteMethod(_project, _deviceContext, new List<IValueParam>() { EditedParam });
                // The write method's Starting and Finished events drive IsFreeDevice, so the flag
                // follows the actual transfer rather than the whole command.
                writeMethod.Starting += (e, f) =>
                {

                    IsFreeDevice = false;
                };
                writeMethod.Finished += (e, f) =>
                { 
                    IsFreeDevice = true;
                };
                try
                { 
                    writeMethod.Execute(_stopWriteIndexArchiveTokenSource);
                }
                catch (OperationCanceledException)
                {
                    
                }
                try
                {
                    InitModel();
                }
                catch (Exception ex)
                {
                    NLogDebug.WriteLine(ex.Message);
                    NLogDebug.WriteLine(ex.StackTrace);
                    ShowErrorMessage(ex.Message);
                }
                OnPropertyChanged(nameof(ParamList));
            }
            finally
            {
                IsWriteAllExecuting = false;
            }
        }

        private bool CanWriteAllCommand() {
            return true;
        }
        private bool CanExecuteStopWriteAll() {
            return true;
        }

        /// <summary>
        /// Same flow as ExecuteReadAllCommand, except that it calls ReadIndexArchive(true), so only
        /// missing entries are requested and values already present are kept.
        /// </summary>
        private void ExecuteReadOnlyEmptyIndexArchivesCommand()
        {
            try
            {
                IsFreeDevice = false;
                IsReadIndexArchiveStopped = false;
                _stopReadIndexArchiveTokenSource = new CancellationTokenSource();
                // The returned object is not stored; it is constructed with the new token source,
                // which is the only link between it and this read.
                new DataExchangeStatusErrorHandler(_dataExchangeConfigurationViewModel, 5, _stopReadIndexArchiveTokenSource);

                try
                {
                    // The pre-checks run in this order: transfer settings, communication test,
                    // device identity against the project's check key, device state refresh, then
                    // serial number change. Any of them can throw and stop the read before the
                    // array is requested.
                    _dataExchangeConfigurationViewModel.ThrowIfDataTransferInvalid();
                    _protocolDevice.ThrowIfCommunicationTestFailed();
                    _protocolDevice.ThrowIfDeviceMismatch(_project.GetCheckDeviceKey());
                    _protocolDevice.RefreshDeviceState(_deviceContext.GetDeviceState());
                    DeviceUtilsService.CheckSerialNumberChange(_deviceContext, _protocolDevice);
                    // Covers a stop request that arrives during the pre-checks, so no device read
                    // starts after cancellation.
                    _stopReadIndexArchiveTokenSource.Token.ThrowIfCancellationRequested();
                    ReadIndexArchive(true);
                }
                catch (OperationCanceledException)
                {
                }
            }
            catch (M2M.Base.DataTransfers.Exceptions.PreCommunicationException e)
            {
                NLogDebug.WriteLine(e.Message);
                NLogDebug.WriteLine(e.StackTrace);
                throw e;
            }
            catch (Exception e)
            {
                // Errors other than cancellation are logged and rethrown, so the AsyncCommand's
                // error handler still receives them.
                NLogDebug.WriteLine("Error ExecuteReadAllCommandAsync " + e.GetType().ToString() + e.Message);
                NLogDebug.WriteLine(e.StackTrace);
                throw;
            }
            finally
            {
                // Runs on success, cancellation and failure alike, so the UI always returns to its
                // idle state.
                IsReadIndexArchiveStopped = true;
                IsFreeDevice = true;
            }
        }

        /// <summary>
        /// Full read: runs the same pre-checks as the only-empty read, then clears and re-reads
        /// every entry. A cancellation is swallowed, while other exceptions are logged and
        /// rethrown.
        /// </summary>
        private void ExecuteReadAllCommand()
        {
            try
            {
                IsFreeDevice = false;
                IsReadIndexArchiveStopped = false;
                _stopReadIndexArchiveTokenSource = new CancellationTokenSource();
                new DataExchangeStatusErrorHandler(_dataExchangeConfigurationViewModel, 5, _stopReadIndexArchiveTokenSource);

                try
                {
                    _dataExchangeConfigurationViewModel.ThrowIfDataTransferInvalid();
                    _protocolDevice.ThrowIfCommunicationTestFailed();
                    _protocolDevice.ThrowIfDeviceMismatch(_project.GetCheckDeviceKey());
                    _protocolDevice.RefreshDeviceState(_deviceContext.GetDeviceState());
                    DeviceUtilsService.CheckSerialNumberChange(_deviceContext, _protocolDevice);
                    _stopReadIndexArchiveTokenSource.Token.ThrowIfCancellationRequested();
                    ReadIndexArchive(false);
                }
                catch (OperationCanceledException) { }
                return;
            }
            catch (M2M.Base.DataTransfers.Exceptions.PreCommunicationException e)
            {
                NLogDebug.WriteLine(e.Message);
                NLogDebug.WriteLine(e.StackTrace);
                throw e;
            }
            catch (Exception e)
            {
                NLogDebug.WriteLine("Error ExecuteReadAllCommandAsync " + e.GetType().ToString() + e.Message);
                NLogDebug.WriteLine(e.StackTrace);
                throw;
            }
            finally
            {
                IsReadIndexArchiveStopped = true;
                IsFreeDevice = true;
            }
        }

        private void ShowIndexArchiveAsync(object p)
        {
            
        }

        /// <summary>
        /// The model receives the same byte array as both arguments; the final false marks this as
        /// a full read, as opposed to the only-empty callback below, which passes true.
        /// </summary>
        private void callbackOnIndexReaded(int index, byte[] value)
        {
            _model.RefreshIndexParam(index, value, value, false);
        }

        private void callbackOnIndexReadedOnlyEmpty(int index, byte[] value)
        {
            _model.RefreshIndexParam(index, value, value, true);
        }

        /// <summary>
        /// Only cancels the current source; the running read notices it through the token it was
        /// given.
        /// </summary>
        private void ExecuteStopReadAll()
        {
            _stopReadIndexArchiveTokenSource.Cancel();
        }

        private void ExecuteStopWriteAll() {
            _stopWriteIndexArchiveTokenSource.Cancel();
        }

        /// <summary>
        /// A full read first empties the array and rebuilds the rows so the list starts blank. An
        /// only-empty read returns early when no entry is null or zero-length and the array already
        /// holds ArrayDimensions entries; e.g. with ArrayDimensions 8, eight filled entries skip
        /// the device, but five entries still trigger a read.
        /// </summary>
        private void ReadIndexArchive(bool readOnlyEmpty = false)
        {

            if (!readOnlyEmpty) {
                _model.EditedParam.IndexArrayValue = new byte[0][];
                InitModel();
                OnPropertyChanged(nameof(ParamList));
            } else {
                //Check if read all
                bool hasEmptyIndexes = false;
                for (int i = 0; i < _model.EditedParam.IndexArrayValue.Length; i++)
                {
                    byte[] item = _model.EditedParam.IndexArrayValue[i];
                    if (item == null || item.Length == 0) {
                        hasEmptyIndexes = true;
                    }
                }
                if (!hasEmptyIndexes && _model.EditedParam.IndexArrayValue.Length>= _model.ArrayDimensions) {
                    return;
                }
            }
            // Each entry that is read is passed to one of the two callbacks above, which update
            // the model row by row.
            var method = new DeviceContext.TemplateMethods.OneParameterReadMethod(_protocolDevice, false, readOnlyEmpty);

            if (!readOnlyEmpty)
            {
                method.Read(_model.EditedParam, callbackOnIndexReaded, _stopReadIndexArchiveTokenSource);
            }
            else
            {
                method.Read(_model.EditedParam, callbackOnIndexReadedOnlyEmpty, _stopReadIndexArchiveTokenSource);
            }
            OnPropertyChanged(nameof(ParamList));
        }

        /// <summary>
        /// Reads the whole array in one ReadArray call and, for an only-empty read, merges it with
        /// the array captured before the read.
        /// </summary>
        private void ReadIndexArchive1(bool readOnlyEmpty = false)
        {
            var indexSource = _model.EditedParam.IndexArrayValue;
            if (!readOnlyEmpty)
            {
                _model.EditedParam.IndexArrayValue = new byte[0][];
                InitModel();
                OnPropertyChanged(nameof(ParamList));
            }
            // The byte width of an element comes from DataFormat: 0 gives 1, and 4, 5 or 6 give 4.
            // When the high bit is set, the low three bits give the width, e.g. 0x82 gives 2. Any
            // other format keeps 1.
            int intervalInBytes = 1;
            if (_model.EditedParam.DataFormat == 0)
            {
                intervalInBytes = 1;
            }
            else if (_model.EditedParam.DataFormat == 4 || _model.EditedParam.DataFormat == 5 || _model.EditedParam.DataFormat == 6)
            {
                intervalInBytes = 4;
            }
            else if ((_model.EditedParam.DataFormat & 0x80) == 0x80)
            {
                intervalInBytes = _model.EditedParam.DataFormat & 0x07; //Flags to length
            }
            var newValue = _protocolDevice.ReadArray(_model.EditedParam.Address, 0, _model.ArrayDimensions,
                intervalInBytes);
            // This guard also protects the finalValue[0] access below. On a null or empty reply,
            // the method only shows an error message and changes nothing.
            if (newValue != null && newValue.Length != 0 )
            {
                _model.EditedParam.ReadedIndexArrayValue = newValue;
                byte[][] finalValue;
                if (readOnlyEmpty)
                {
                    finalValue = ReplaceEmptyArchives(indexSource, newValue);
                } else
                {
                    finalValue = newValue;
                }
                // The first element doubles as the parameter's scalar Value and ReadedValue.
                _model.EditedParam.Value = finalValue[0];
                _model.EditedParam.ReadedValue = finalValue[0];
                _model.EditedParam.IndexArrayValue = finalValue;
                //Для обновления index param
                try
                {
                    InitModel();
                }
                catch (Exception ex)
                {
                    NLogDebug.WriteLine(ex.Message);
                    NLogDebug.WriteLine(ex.StackTrace);
                    ShowErrorMessage(ex.Message);
                }
                OnPropertyChanged(nameof(ParamList));
            }
            else {
                ShowErrorMessage("Утройство вернуло один из индексов как Null");
            }
        }

        /// <summary>
        /// Merges stored entries with freshly read ones; source entries must be non-null because
        /// their Length is read. If source is shorter, newValue is modified in place and non-empty
        /// source entries win: source [X, empty] and newValue [a, b, c] give [X, b, c]. Otherwise
        /// source is modified in place and only its empty entries are filled: source [X, empty, Y]
        /// and newValue [a, b] give [X, b, Y].
        /// </summary>
        private byte[][] ReplaceEmptyArchives(byte[][] source, byte[][] newValue) 
        {
            if (source.Length < newValue.Length) //ReadAll
            {
                byte[][] existedToNewValue = newValue;
                for (int i = 0; i < existedToNewValue.Length; i++)
                {
                    if (i < source.Length)
                    {
                        if (source[i].Length != 0)
                        {
                            existedToNewValue[i] = source[i];
                        }
                    }
                }
                return existedToNewValue;
            }
            else
            {
                byte[][] existedToNewValue = source;
                for (int i = 0; i < existedToNewValue.Length; i++)
                {
                    if (i < newValue.Length)
                    {
                        if (source[i].Length == 0)
                        {
                            existedToNewValue[i] = newValue[i];
                        }
                    }
                }
                return existedToNewValue;
            }
        }
    
        /// <summary>
        /// Cancels both exchanges before closing; closing then fires the Closing handler from
        /// SetupView, which saves the rows.
        /// </summary>
        public void ExecuteCloseCommand(object param)
        {
            _stopReadIndexArchiveTokenSource.Cancel();
            _stopWriteIndexArchiveTokenSource.Cancel();
            _view.Close();
        }

        /// <summary>
        /// Stops any running read or write without closing the window.
        /// </summary>
        public void CancelExchange()
        {
            _stopReadIndexArchiveTokenSource.Cancel();
            _stopWriteIndexArchiveTokenSource.Cancel();
        }

        /// <summary>
        /// Replaces the parameter's array with the rows converted back by the model. When the array
        /// is non-empty, its first element is also copied into the scalar Value; an empty array
        /// leaves Value unchanged.
        /// </summary>
        public void ExecuteSaveParamCommand()
        {
            EditedParam.IndexArrayValue = _model.ConvertParamsBack();
            if(EditedParam.IndexArrayValue.Length > 0)
            {
                EditedParam.Value = EditedParam.IndexArrayValue[0];
            }
        }

        public bool CanExecuteSaveParamCommand(object param)
        {
            return true;
        }

        #endregion

        /// <summary>
        /// Stores the window for later Close calls and hooks Closing, so every way of closing it,
        /// including the title bar, writes the edited rows back into EditedParam.
        /// </summary>
        public void SetupView(Window window)
        {
            _view = window;
            _view.Closing += (e, f) => { this.ExecuteSaveParamCommand(); };
        }

        //Params methods
        public bool CanReadAllCommand() {
            return true;
        }

        public bool CanExecuteStopReadAll()
        {
            return true;
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Shows a modal message box with an OK button and the Hand icon, so the calling thread
        /// waits until the user dismisses it.
        /// </summary>
        private void ShowErrorMessage(string eMessage)
        {
            string messageBoxText = eMessage;
            string caption = "Ошибка";
            MessageBoxButton button = MessageBoxButton.OK;
            MessageBoxImage icon = MessageBoxImage.Hand;
            MessageBox.Show(messageBoxText, caption, button, icon);
        }

        private void ShowOnSave()
        {
            DialogShower.ShowInfoOk("Данные успешно сохранены!");
        }

        public bool IsFormChanged()
        {
            return false;
        }

        private bool CanChangeEditModeParam(object arg)
        {
            return true;
        }

        /// <summary>
        /// The command parameter must be an IValueParam, otherwise the cast throws. It flips that
        /// row's EditorMode.
        /// </summary>
        private void ChangeEditModeParam(object obj)
        {
            IValueParam currentprm = (IValueParam)obj;
            currentprm.EditorMode = !currentprm.EditorMode;
        }
    }
}
