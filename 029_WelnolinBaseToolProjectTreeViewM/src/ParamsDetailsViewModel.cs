/*
 * Loads the parameters of a project's selected group from a device, writes them back, and plots
 * the numeric values of chosen parameters over time on four graphs. Every read run follows the
 * same path: it clears IsFreeDevice, creates a fresh cancellation source, builds a new protocol
 * device and passes it through the transfer, communication, device-key and serial-number checks,
 * then calls ReadParameter for each parameter. The cyclic and graph reads repeat their pass until
 * their token is cancelled. The graph read fills per-address point lists that back the LineSeries
 * of the four PlotModels. Four observable lists keep which parameters belong to which graph,
 * driven by each parameter's PositionInGraph.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using Welnolin.Base.Tool.DeviceContext;
using Welnolin.Base.Tool.ProjectInterfaces;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
using Welnolin.Base.Tool.ProjectTree.Models;
using Welnolin.Common;
using Welnolin.M2M.Base.DataTransfers.ErrorHandlers;
using Welnolin.M2M.Base.DataTransfers.Exceptions;
using Welnolin.M2M.Base.DataTransfers.ViewModels;
using Welnolin.M2M.Base.Protocols.Base;
using Welnolin.WpfCommon.MVVM;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Legends;
using OxyPlot.Series;
using Axis = OxyPlot.Axes.Axis;
using DataPoint = OxyPlot.DataPoint;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using Welnolin.Base.Tool.ProjectTree.ViewModels.ReadWriteMethods;
using Welnolin.Base.Tool.DeviceContext.TemplateMethods;
using Welnolin.M2M.Base.Protocols.Base.Exceptions;

namespace Welnolin.Base.Tool.ProjectTree.ViewModels
{
    /// <summary>
    /// INotifyPropertyChanged is implemented by hand: each bound setter raises its own name through
    /// OnPropertyChanged, and each Executing property also raises its paired Stopped name.
    /// </summary>
    public class ParamsDetailsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Built by CreatePlotModel with four entries; index 0 to 3 equals the PositionInGraph of
        /// the parameters drawn there and the list key used by the graph read.
        /// </summary>
        public ObservableCollection<PlotModel> GraphsModel { get; set; }
        /// <summary>
        /// Largest number of points kept per series in the graph read; with the default 60, adding
        /// a 61st point drops the oldest, so each curve shows the latest 60 readings.
        /// </summary>
        public int AmountOfDots { get => _amountOfDots; set => _amountOfDots = value; }

        private readonly ParamGroupProjectTreeModel _model;

        private readonly IDataExchangeConfigurationViewModel _dataExchangeConfigurationViewModel;

        private readonly DeviceContext.DeviceContext _deviceContext;

        private bool _isCycleReadExecuting = false;

        private bool _isReadAllExecuting = false;

        private bool _isReadSelectedExecuting = false;

        private bool _additionalPartsNeeded = false;

        private int _amountOfDots = 60;

        protected IServiceProgramConfiguration _programConfiguration;

        /// <summary>
        /// Replaced by a new device from the context at the start of every read run, and
        /// ReadParameter always reads through whichever device is current.
        /// </summary>
        private ProtocolDevice _protocolDevice;

        private Window _window;

        private readonly IErrorHandler _writeErrorHandler;
        private ListView _paramsListView;
        /// <summary>
        /// Made on first use, so that the reads and writes below run where WPF is not loaded.
        /// </summary>
        public ListView ParamsListView { get => _paramsListView ?? (_paramsListView = new ListView()); set => _paramsListView = value; }
        private bool _isFreeDevice = true;

        /// <summary>
        /// Each read kind has its own source. Runs swap in a fresh one on start and the Stop
        /// commands cancel whichever is current, so a Stop pressed before a run does not cancel
        /// that run.
        /// </summary>
        protected CancellationTokenSource _stopReadAll = new CancellationTokenSource();

        protected CancellationTokenSource _stopReadCycleSelected = new CancellationTokenSource();

        protected CancellationTokenSource _stopReadSelected = new CancellationTokenSource();

        /// <summary>
        /// Parameters assigned to graph 0; the next three fields hold graphs 1 to 3. FillLists
        /// fills them from PositionInGraph.
        /// </summary>
        private ObservableCollection<IValueParam> _firstListSelectedParameters = new ObservableCollection<IValueParam>();

        private ObservableCollection<IValueParam> _secondListSelectedParameters = new ObservableCollection<IValueParam>();

        public ObservableCollection<IValueParam> _thirdListSelectedParameters = new ObservableCollection<IValueParam>();

        public ObservableCollection<IValueParam> _forthListSelectedParameters = new ObservableCollection<IValueParam>();

        /// <summary>
        /// Point list per parameter address; the same list object is the ItemsSource of that
        /// address's LineSeries, so points added here appear once the plot is invalidated.
        /// </summary>
        private Dictionary<string, List<DataPoint>> addressToDataPoints = new Dictionary<string, List<DataPoint>>();

        /// <summary>
        /// Graph index (0 to 3) whose plot holds the series of each address; DeleteParamFromGraph
        /// uses it to find the plot to remove from.
        /// </summary>
        private Dictionary<string, int> addressToPlotModel = new Dictionary<string, int>();

        /// <summary>
        /// Order matters: the write error handler is set before InitCommands passes it to the
        /// commands, and the context fields are filled before FillLists and the commands use them.
        /// </summary>
        public ParamsDetailsViewModel(ParamGroupProjectTreeModel model, DeviceContext.DeviceContext deviceContext)
        {
            _deviceContext = deviceContext;
            _writeErrorHandler = _deviceContext.createParamWriteErrorHandler();
            _programConfiguration = _deviceContext.getProgramServiceConfiguration();
            _dataExchangeConfigurationViewModel = _deviceContext.GetDataExchangeConfigurationViewModel();
            _model = model;
            _protocolDevice = deviceContext.createProtocolDevice();
            CreatePlotModel();
            InitCommands();
            FillLists();
        }

        private void InitCommands()
        {
            // ReadOnlyEmptyParametersCommand reuses the read-all can-execute check, and the two
            // stop commands below are built without the error handler.
            ReadAllCommand = new AsyncCommand(ExecuteReadAllCommandAsync, CanExecuteReadAllCommand, _writeErrorHandler);
            StopReadAllCommand = new AsyncCommand(ExecuteStopReadAllCommandAsync, CanExecuteStopReadAllCommand, _writeErrorHandler);
            ReadOnlyEmptyParametersCommand = new AsyncCommand(ExecuteReadOnlyEmptyParameters, CanExecuteReadAllCommand, _writeErrorHandler);
            WriteSelectedCommand = new AsyncCommand<IList>(ExecuteWriteSelectedCommandAsync, CanExecuteWriteSelected, _writeErrorHandler);
            ReadSelectedCommand = new AsyncCommand<IList>(ExecuteReadSelectedCommandAsync, CanExecuteReadSelected, _writeErrorHandler);
            StopReadSelectedCommand = new AsyncCommand(ExecuteStopReadSelectedCommandAsync, CanExecuteStopReadSelected);
            ReadCycleSelectedCommand = new AsyncCommand<IList>(ExecuteReadCycleSelectedCommandAsync, CanExecuteReadSelected, _writeErrorHandler);
            StopReadCycleSelectedCommand = new AsyncCommand(ExecuteStopReadCycleSelected, CanExecuteStopReadCycleSelected);
            // Bound to the dictionary overload of ExecuteReadCycleSelectedCommandAsync, so this
            // command runs the graph loop while ReadCycleSelectedCommand runs the plain list loop
            // of the same name.
            ReadCycleSelectedGraphValuesCommand = new AsyncCommand<Dictionary<int, object>>(ExecuteReadCycleSelectedCommandAsync, CanExecuteStopReadCycleSelectedGraphValues, _writeErrorHandler);
            SelectAllCommand = new RelayCommand<IList>(ExecuteSelectAllCommandAsync, CanExecuteSelectAll);
            UnSelectAllCommand = new RelayCommand<IList>(ExecuteUnSelectAllCommandAsync, CanExecuteUnSelectAll);
            OpenEditIndexParamCommand = new RelayCommand(ExecuteOpenEditIndexParam, CanExecuteOpenEditIndexParam);
            ChangeEditModeParamCommand = new RelayCommand(ChangeEditModeParam, CanChangeEditModeParam);
        }

        /// <summary>
        /// Builds four identical plots, each with a time axis formatted HH:mm:ss, a linear value
        /// axis and a horizontal legend inside the top right corner; series are added later by the
        /// graph read.
        /// </summary>
        private void CreatePlotModel()
        {
            GraphsModel = new ObservableCollection<PlotModel>();
            for (int i = 0; i < 4; i++)
            {
                GraphsModel.Add(new PlotModel());
                GraphsModel[i].Axes.Add(new DateTimeAxis()
                {
                    StringFormat = "HH:mm:ss",
                    MajorGridlineStyle = LineStyle.Automatic,
                });
                GraphsModel[i].Axes.Add(new LinearAxis()
                {
                    MajorGridlineStyle = LineStyle.Automatic,
                });
                var legend = new OxyPlot.Legends.Legend()
                {
                    LegendTitle = "Легенда",
                    LegendOrientation = LegendOrientation.Horizontal,
                    LegendPlacement = LegendPlacement.Inside,
                    LegendPosition = LegendPosition.TopRight,
                    LegendBackground = OxyColor.FromAColor(200, OxyColors.White),
                    LegendBorder = OxyColors.Black,
                };
                GraphsModel[i].Legends.Add(legend);
            }
        }

        /// <summary>
        /// Only the first project is scanned. Every parameter of every group whose PositionInGraph
        /// is not 127 is passed on. A value such as 7 reaches the default branch of AddParamToList
        /// and is reset to 127, so after this pass 127 means a parameter in no list.
        /// </summary>
        private void FillLists()
        {
            foreach (var paramGroup in _model.Projects[0].ParamGroups)
            {
                foreach (var param in paramGroup.Parameters)
                {
                    if (param.PositionInGraph != 127)
                    {
                        AddParamToList(param);
                    }
                }
            }
        }

        /// <summary>
        /// Puts a parameter into the list that matches its PositionInGraph; any other value is set
        /// to 127 and the parameter goes into no list.
        /// </summary>
        private void AddParamToList(IValueParam param)
        {
            switch (param.PositionInGraph)
            {
                case 0:
                    FirstListSelectedParameters.Add(param);
                    break;
                case 1:
                    SecondListSelectedParameters.Add(param);
                    break;
                case 2:
                    ThirdListSelectedParameters.Add(param);
                    break;
                case 3:
                    ForthListSelectedParameters.Add(param);
                    break;

                default:
                    param.PositionInGraph = 127;
                    break;
            }
        }

        /// <summary>
        /// Removal counterpart of AddParamToList. It dispatches on PositionInGraph, so callers must
        /// change that value only after this call, as DeleteParamFromGraph does.
        /// </summary>
        private void DeleteParamFromList(IValueParam param)
        {
            switch (param.PositionInGraph)
            {
                case 0:
                    FirstListSelectedParameters.Remove(param);
                    break;
                case 1:
                    SecondListSelectedParameters.Remove(param);
                    break;
                case 2:
                    ThirdListSelectedParameters.Remove(param);
                    break;
                case 3:
                    ForthListSelectedParameters.Remove(param);
                    break;

                default:
                    param.PositionInGraph = 127;
                    break;
            }
        }


        public RelayCommand<IList> SelectAllCommand { get; set; }
        public RelayCommand<IList> UnSelectAllCommand { get; set; }
        public AsyncCommand ReadAllCommand { get; set; }

        public AsyncCommand StopReadAllCommand { get; set; }

        public AsyncCommand<IList> ReadSelectedCommand { get; set; }

        public AsyncCommand StopReadSelectedCommand { get; set; }
        public AsyncCommand<IList> ReadCycleSelectedCommand { get; set; }

        public AsyncCommand StopReadCycleSelectedCommand { get; set; }

        private AsyncCommand ReadOnlyEmptyParametersCommand { get; set; }
        public AsyncCommand<IList> WriteSelectedCommand { get; set; }
        public AsyncCommand<Dictionary<int, object>> ReadCycleSelectedGraphValuesCommand { get; set; }
        public RelayCommand OpenEditIndexParamCommand { get; set; }

        public RelayCommand ChangeEditModeParamCommand { get; set; }

        /// <summary>
        /// Raises both this name and IsCycleReadStopped, since the Stopped property is only its
        /// negation and has no field.
        /// </summary>
        public bool IsCycleReadExecuting
        {
            get => _isCycleReadExecuting;

            set
            {
                _isCycleReadExecuting = value;
                OnPropertyChanged("IsCycleReadExecuting");
                OnPropertyChanged("IsCycleReadStopped");
            }
        }

        /// <summary>
        /// Writing goes through IsCycleReadExecuting, so both notifications fire whichever property
        /// is set; the same holds for the ReadAll and ReadSelected pairs below.
        /// </summary>
        public bool IsCycleReadStopped
        {
            get => !IsCycleReadExecuting;

            set => IsCycleReadExecuting = !value;
        }

        public bool IsReadAllExecuting
        {
            get => _isReadAllExecuting;

            set
            {
                _isReadAllExecuting = value;
                OnPropertyChanged("IsReadAllExecuting");
                OnPropertyChanged("IsReadAllStopped");
            }
        }

        public bool IsReadAllStopped
        {
            get => !IsReadAllExecuting;

            set => IsReadAllExecuting = !value;
        }

        public bool IsReadSelectedExecuting
        {
            get => _isReadSelectedExecuting;

            set
            {
                _isReadSelectedExecuting = value;
                OnPropertyChanged("IsReadSelectedExecuting");
                OnPropertyChanged("IsReadSelectedStopped");
            }
        }

        public bool IsReadSelectedStopped
        {
            get => !IsReadSelectedExecuting;

            set => IsReadSelectedExecuting = !value;
        }

        /// <summary>
        /// Empty string when the model has no selected group, otherwise that group's name.
        /// </summary>
        public string ParametersDescription
        {
            get
            {
                var group = _model.SelectedParamGroup;
                if (group == null)
                    return "";
                return string.Format("{0}", group.Name);
            }
        }

        public bool AdditionalPartsNeeded
        {
            get => _additionalPartsNeeded;

            set
            {
                _additionalPartsNeeded = value;
                OnPropertyChanged("AdditionalPartsNeeded");
            }
        }

        /// <summary>
        /// Passes straight through to the model's selected group parameters; ReadParameter raises
        /// this name after each read so bound views refresh their values.
        /// </summary>
        public ObservableCollection<IValueParam> GroupParameters
        {
            get => _model.SelectedGroupParams;

            set
            {
                _model.SelectedGroupParams = value;
                OnPropertyChanged("GroupParameters");
            }
        }

        public ObservableCollection<IValueParam> FirstListSelectedParameters
        {
            get => _firstListSelectedParameters;

            set
            {
                _firstListSelectedParameters = value;
                OnPropertyChanged("FirstListSelectedParameters");
            }
        }

        public ObservableCollection<IValueParam> SecondListSelectedParameters
        {
            get => _secondListSelectedParameters;

            set
            {
                _secondListSelectedParameters = value;
                OnPropertyChanged("SecondListSelectedParameters");
            }
        }

        public ObservableCollection<IValueParam> ThirdListSelectedParameters
        {
            get => _thirdListSelectedParameters;

            set
            {
                _thirdListSelectedParameters = value;
                OnPropertyChanged("ThirdListSelectedParameters");
            }
        }

        public ObservableCollection<IValueParam> ForthListSelectedParameters
        {
            get => _forthListSelectedParameters;

            set
            {
                _forthListSelectedParameters = value;
                OnPropertyChanged("ForthListSelectedParameters");
            }
        }

        /// <summary>
        /// Cleared while a read or write run holds the device; read runs set it back in their
        /// finally block and writes through the writer's Finished event.
        /// </summary>
        public bool IsFreeDevice
        {
            get => _isFreeDevice;

            set
            {
                _isFreeDevice = value;
                OnPropertyChanged("IsFreeDevice");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<IValueParam> OnEditIndexParam;

        internal void SetupOwnerWindow(Window window)
        {
            _window = window;
        }

        private bool CanExecuteStopReadSelected() => true;
        /// <summary>
        /// Stop commands only signal the current source; the running loop notices at its next
        /// ThrowIfCancellationRequested, which sits between parameters, so a read already in
        /// progress finishes first.
        /// </summary>
        private void ExecuteStopReadSelectedCommandAsync() => _stopReadSelected.Cancel();

        private bool CanExecuteStopReadAllCommand() => true;
        private void ExecuteStopReadAllCommandAsync() => _stopReadAll.Cancel();

        private bool CanExecuteOpenEditIndexParam(object arg) => true;

        private bool CanChangeEditModeParam(object arg) => true;

        private void ExecuteOpenEditIndexParam(object obj)
        {
            // The command argument is cast directly, so an argument that is not an IValueParam
            // throws InvalidCastException.
            OnEditIndexParam?.Invoke(this, (IValueParam)obj);
        }

        /// <summary>
        /// Flips the parameter's EditorMode flag.
        /// </summary>
        private void ChangeEditModeParam(object obj)
        {
            ((IValueParam)obj).EditorMode = !((IValueParam)obj).EditorMode;
        }

        private bool CanExecuteReadAllCommand() => true;

        private bool CanExecuteWriteSelected(IList list) => true;

        private bool CanExecuteStopReadCycleSelected() => true;

        private bool CanExecuteStopReadCycleSelectedGraphValues(Dictionary<int, object> arg) => true;

        private bool CanExecuteUnSelectAll(IList arg) => true;

        /// <summary>
        /// A running cyclic read is cancelled first, so polling stops together with the selection;
        /// the list passed in is then cleared.
        /// </summary>
        private void ExecuteUnSelectAllCommandAsync(IList list)
        {
            if (_isCycleReadExecuting)
            {
                _stopReadCycleSelected.Cancel();
            }
            list.Clear();
        }

        private bool CanExecuteSelectAll(IList arg) => true;

        private void ExecuteStopReadCycleSelected() => _stopReadCycleSelected.Cancel();

        private bool CanExecuteReadSelected(IList selectedParameters) => true;

        /// <summary>
        /// Polls the selected parameters until cancelled. Each pass snapshots the list with ToArray
        /// and checks Contains again per item, so the selection may change mid-pass: removed items
        /// are skipped and added ones wait for the next pass. An empty selection returns before any
        /// flag is touched.
        /// </summary>
        private void ExecuteReadCycleSelectedCommandAsync(IList selectedParameters)
        {
            if (selectedParameters.Count == 0)
                return;
            try
            {
                IsFreeDevice = false;
                IsCycleReadExecuting = true;
                // The fresh source is created before the status handler receives it, so the
                // handler and the loop share this run's token.
                _stopReadCycleSelected = new CancellationTokenSource();
                new DataExchangeStatusErrorHandler(_dataExchangeConfigurationViewModel, 5, _stopReadCycleSelected);
                _dataExchangeConfigurationViewModel.ThrowIfDataTransferInvalid();
                _protocolDevice = _deviceContext.createProtocolDevice();
                _protocolDevice.ThrowIfCommunicationTestFailed();
                _protocolDevice.ThrowIfDeviceMismatch(_model.Projects[0].GetCheckDeviceKey());
                _protocolDevice.RefreshDeviceState(_deviceContext.GetDeviceState());
                DeviceUtilsService.CheckSerialNumberChange(_deviceContext, _protocolDevice);
                _deviceContext.accessRefresh();
                // Leaves only through an exception: cancellation throws
                // OperationCanceledException, the general catch logs it, and finally restores both
                // flags.
                while (true)
                {
                    foreach (IValueParam selectedParameter in selectedParameters.Cast<IValueParam>().ToArray())
                    {
                        _stopReadCycleSelected.Token.ThrowIfCancellationRequested();
                        if (selectedParameters.Contains(selectedParameter))
                        {
                            if (!selectedParameter.IsIndexArray)
                            {
                                // Non-index-array parameters have their previous value emptied
                                // before each read; index arrays keep theirs.
                                selectedParameter.Value = new byte[0];
                            }
                            // An 8 ms pause before every read; with three selected parameters a
                            // pass holds at least 24 ms of pauses plus the 500 ms wait after it.
                            Thread.Sleep(8);
                            ReadParameter(selectedParameter);
                        }
                    }
                    // InvalidatePlot(true) makes each plot reread its data after the pass.
                    foreach(var graphModel in GraphsModel)
                        graphModel.InvalidatePlot(true);
                    Thread.Sleep(500);
                }
            }
            catch (PreCommunicationException exc)
            {
                NLogDebug.WriteLine(exc.Message);
                NLogDebug.WriteLine(exc.StackTrace);
                // PreCommunicationException, raised by the setup checks, is rethrown to the
                // command; every other exception is logged and swallowed.
                throw exc;
            }
            catch (Exception ex)
            {
                NLogDebug.WriteLine("Error ExecuteWriteSelectedCommandAsync " + ex.GetType().ToString() + ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
            }
            finally
            {
                IsCycleReadExecuting = false;
                IsFreeDevice = true;
            }
        }
        /// <summary>
        /// Graph variant. The dictionary holds the four selected lists under keys 0 to 3, in the
        /// same order as GraphsModel. It returns at once when every list is null or empty.
        /// </summary>
        private void ExecuteReadCycleSelectedCommandAsync(Dictionary<int, object> selectedParameters)
        {
            short i;
            for (i = 0; i < 4; i++)
            {
                IList list = (IList)selectedParameters[i];
                if (list != null && list.Count > 0)
                {
                    break;
                }
            }
            // i reaches 4 only when no list had items.
            if (i == 4)
                return;
            try
            {
                IsFreeDevice = false;
                IsCycleReadExecuting = true;
                _stopReadCycleSelected = new CancellationTokenSource();
                new DataExchangeStatusErrorHandler(_dataExchangeConfigurationViewModel, 5, _stopReadCycleSelected);
                _dataExchangeConfigurationViewModel.ThrowIfDataTransferInvalid();
                _protocolDevice = _deviceContext.createProtocolDevice();
                _protocolDevice.ThrowIfCommunicationTestFailed();
                _protocolDevice.ThrowIfDeviceMismatch(_model.Projects[0].GetCheckDeviceKey());
                _protocolDevice.RefreshDeviceState(_deviceContext.GetDeviceState());
                DeviceUtilsService.CheckSerialNumberChange(_deviceContext, _protocolDevice);
                _deviceContext.accessRefresh();
                // Series and point history from an earlier graph run are dropped, so each run
                // starts with empty curves.
                addressToDataPoints.Clear();
                addressToPlotModel.Clear();
                foreach (var item in GraphsModel)
                    item.Series.Clear();
                while (true)
                {
                    for (int selectedListInd = 0; selectedListInd < 4; selectedListInd++)
                    {
                        // A null list is skipped; a missing key throws KeyNotFoundException, which
                        // the general catch logs, ending the run.
                        IList li = (IList)selectedParameters[selectedListInd];
                        if (li == null)
                            continue;
                        foreach (IValueParam param in li.Cast<IValueParam>().ToArray())
                        {
                                _stopReadCycleSelected.Token.ThrowIfCancellationRequested();
                                if (li.Contains(param))
                                {
                                    if (!param.IsIndexArray)
                                    {
                                        param.Value = new byte[0];
                                    }
                                    // The first reading of an address creates its point list and a
                                    // LineSeries bound to it in graph selectedListInd. Because the
                                    // key is the address, the same address met in a later list
                                    // adds its points to that first series.
                                    if (!addressToDataPoints.ContainsKey(param.Address))
                                    {
                                        addressToDataPoints[param.Address] = new List<DataPoint>();
                                        LineSeries series = new LineSeries
                                        {
                                            ItemsSource = addressToDataPoints[param.Address],
                                            MarkerType = MarkerType.Circle,
                                            MarkerSize = 4,
                                            Title = param.ShortTaskName + ":" + param.ShortName,
                                            StrokeThickness = 2,
                                            CanTrackerInterpolatePoints = false,
                                        };
                                        GraphsModel[selectedListInd].Series.Add(series);
                                        addressToPlotModel[param.Address] = selectedListInd;
                                    }
                                    Thread.Sleep(8);
                                    ReadParameter(param);
                                    double value;
                                    // Only values whose ViewValue parses as a double in the
                                    // current culture are plotted. For example "12.5" becomes a
                                    // point at the current time, while non-numeric text adds no
                                    // point and does not stop the loop.
                                    if (double.TryParse(param.ViewValue, out value))
                                    {
                                        addressToDataPoints[param.Address].Add(new DataPoint(DateTimeAxis.ToDouble(DateTime.Now), value));
                                        // Trims from the front: with AmountOfDots 60 and 61
                                        // points, RemoveAt(0) runs once and drops the oldest.
                                        while (addressToDataPoints[param.Address].Count > AmountOfDots)
                                            addressToDataPoints[param.Address].RemoveAt(0);
                                    }
                                }
                        }
                    }
                    foreach (var graphModel in GraphsModel)
                        graphModel.InvalidatePlot(true);
                    // One second between graph passes, against 500 ms in the list loop.
                    Thread.Sleep(1000);
                }

            }
            catch (PreCommunicationException exc)
            {
                NLogDebug.WriteLine(exc.Message);
                NLogDebug.WriteLine(exc.StackTrace);
                throw exc;
            }
            catch (Exception ex)
            {
                NLogDebug.WriteLine("Error ExecuteWriteSelectedCommandAsync " + ex.GetType().ToString() + ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
            }
            finally
            {
                IsCycleReadExecuting = false;
                IsFreeDevice = true;
            }
        }

        /// <summary>
        /// index is the position of the parameter's series in its plot's Series and comes from the
        /// caller. addressToPlotModel is read before the address is removed from it, and the list
        /// removal runs before PositionInGraph is set to 127, because DeleteParamFromList
        /// dispatches on the old value.
        /// </summary>
        public void DeleteParamFromGraph(IValueParam param, int index)
        {
            if (addressToDataPoints.ContainsKey(param.Address))
            {
                addressToDataPoints.Remove(param.Address);
                GraphsModel[addressToPlotModel[param.Address]].Series.RemoveAt(index);
                GraphsModel[addressToPlotModel[param.Address]].InvalidatePlot(true);
                addressToPlotModel.Remove(param.Address);
            }
            DeleteParamFromList(param);
            param.PositionInGraph = 127;
        }

        /// <summary>
        /// One pass over the selection with the same setup checks as the cyclic read; here the
        /// status handler is created after the checks. Cancellation ends up in the general catch
        /// and is logged.
        /// </summary>
        private void ExecuteReadSelectedCommandAsync(IList selectedParameters)
        {
            if (selectedParameters.Count == 0)
                return;
            try
            {
                IsFreeDevice = false;
                IsReadSelectedExecuting = true;
                _stopReadSelected = new CancellationTokenSource();
                _dataExchangeConfigurationViewModel.ThrowIfDataTransferInvalid();
                _protocolDevice = _deviceContext.createProtocolDevice();
                _protocolDevice.ThrowIfCommunicationTestFailed();
                _protocolDevice.ThrowIfDeviceMismatch(_model.Projects[0].GetCheckDeviceKey());
                _protocolDevice.RefreshDeviceState(_deviceContext.GetDeviceState());
                DeviceUtilsService.CheckSerialNumberChange(_deviceContext, _protocolDevice);
                _deviceContext.accessRefresh();

                new DataExchangeStatusErrorHandler(_dataExchangeConfigurationViewModel, 5, _stopReadSelected);
                foreach (IValueParam selectedParameter in selectedParameters.Cast<IValueParam>().ToArray())
                {
                    _stopReadSelected.Token.ThrowIfCancellationRequested();
                    if (selectedParameters.Contains(selectedParameter))
                    {
                        ReadParameter(selectedParameter);
                    }
                }
            }
            catch (PreCommunicationException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                NLogDebug.WriteLine("Error ExecuteWriteSelectedCommandAsync " + ex.GetType().ToString() + ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
            }
            finally
            {
                IsFreeDevice = true;
                IsReadSelectedExecuting = false;
            }
        }

        /// <summary>
        /// Adds every parameter of the selected group to the passed list without checking what is
        /// already there.
        /// </summary>
        private void ExecuteSelectAllCommandAsync(IList obj)
        {
            foreach (var param in GroupParameters)
                obj.Add(param);
        }



        /// <summary>
        /// Shared by read-all and read-only-empty. It iterates the collection directly, returns
        /// quietly on cancellation, and logs and rethrows PreCommunicationException. Any other
        /// exception is logged and shows the port-closed dialog, and finally restores the flags in
        /// every case.
        /// </summary>
        private void ReadParameters(Collection<IValueParam> parameters)
        {
            if (parameters.Count == 0)
                return;
            try
            {
                IsReadAllExecuting = true;
                _stopReadAll = new CancellationTokenSource();
                IsFreeDevice = false;
                _dataExchangeConfigurationViewModel.ThrowIfDataTransferInvalid();
                _protocolDevice = _deviceContext.createProtocolDevice();
                _protocolDevice.ThrowIfCommunicationTestFailed();
                _protocolDevice.ThrowIfDeviceMismatch(_model.Projects[0].GetCheckDeviceKey());
                _protocolDevice.RefreshDeviceState(_deviceContext.GetDeviceState());
                DeviceUtilsService.CheckSerialNumberChange(_deviceContext, _protocolDevice);
                _deviceContext.accessRefresh();
                _stopReadAll = new CancellationTokenSource();
                new DataExchangeStatusErrorHandler(_dataExchangeConfigurationViewModel, 5, _stopReadAll);
                foreach (IValueParam parameter in parameters)
                {
                    _stopReadAll.Token.ThrowIfCancellationRequested();
                    ReadParameter(parameter);
                }
            }
            catch (PreCommunicationException ex)
            {
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
                throw ex;
            }
            catch (OperationCanceledException)
            {
                return;
            }
            catch (Exception ex)
            {
                NLogDebug.WriteLine("Error ExecuteReadAllCommandAsync " + ex.GetType().ToString() + ex.Message);
                ShowPortClosed();
            }
            finally
            {
                IsFreeDevice = true;
                IsReadAllExecuting = false;
            }
        }

        /// <summary>
        /// Parameters rejected by ParamsFilter are skipped without a read. After a read,
        /// GroupParameters is raised and the time that notification took is logged in milliseconds.
        /// An access exception shows the read warning; any other error is logged and swallowed, so
        /// the loops calling this go on to the next parameter.
        /// </summary>
        private void ReadParameter(IValueParam param)
        {
            if (!ParamsFilter(param))
                return;
            try
            {
                new OneParameterReadMethod(_protocolDevice, true, false)
                    .Read(param, null, null);
                var sw = Stopwatch.StartNew();
                OnPropertyChanged("GroupParameters");
                sw.Stop();
                TimeSpan ts = sw.Elapsed;
                NLogDebug.WriteLine("ReadParameter: OnPropertyChanged(GroupParameters) = " + ts.TotalMilliseconds +"MS");
            }
            catch (ProtocolDeviceAccessException)
            {
                ShowReadAccessWarning(param);
            }
            catch (Exception ex)
            {
                NLogDebug.WriteLine("Error 0 ExecuteReadAllCommandAsync " + ex.GetType().ToString() + ex.Message);
            }
        }

        /// <summary>
        /// The dialogs are kept apart from the reads, so that these run where WPF is not loaded.
        /// </summary>
        private static void ShowPortClosed()
        {
            MessageBox.Show("Переподключите порт.", "Порт закрыт", MessageBoxButton.OK);
        }

        /// <summary>
        /// Shown through Application.Current.Dispatcher.Invoke, which is synchronous, so the
        /// calling read waits until the modal dialog is closed.
        /// </summary>
        private static void ShowReadAccessWarning(IValueParam param)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                MessageBox.Show($"Нет доступа для чтения параметра '{param.Name}'(адрес {param.Address})", "Ошибка чтения E5", MessageBoxButton.OK, MessageBoxImage.Warning);
            });
        }

        private void ExecuteReadAllCommandAsync()
        {
            ReadParameters(GroupParameters);
        }

        /// <summary>
        /// Collects the group parameters whose Value is null or zero-length, so only those with
        /// nothing read are requested. A value emptied to byte[0] by a cyclic read and not refilled
        /// counts as empty too.
        /// </summary>
        private void ExecuteReadOnlyEmptyParameters()
        {
            Collection<IValueParam> parameters = new Collection<IValueParam>();
            foreach (var param in GroupParameters)
            {
                if (param.Value == null || param.Value.Length == 0)
                    parameters.Add(param);
            }
            ReadParameters(parameters);
        }


        /// <summary>
        /// Writes in SortIndex order, not selection order. IsFreeDevice follows the writer's
        /// Starting and Finished events rather than a finally block.
        /// </summary>
        private void ExecuteWriteSelectedCommandAsync(IList selectedParameters)
        {
            if (selectedParameters.Count == 0)
                return;
            IList paramList = ((IEnumerable<IValueParam>)selectedParameters.Cast<IValueParam>().OrderBy(f => f.SortIndex)).ToList();

            var writer = new ParamsWriteMethod(_model.Projects[0], _deviceContext, paramList);

            writer.Starting += (e, f) => IsFreeDevice = false;
            writer.Finished += (e, f) => IsFreeDevice = true;

            writer.Execute(null);
        }

        /// <summary>
        /// Loads the saved workspace into the first project, then rebuilds the four graph lists;
        /// clearing them first keeps FillLists from adding duplicates.
        /// </summary>
        public void ExecuteLoadWorkspaceCommand()
        {
            _deviceContext.GetProjectManager().LoadWorkspace(_model.Projects[0]);
            FirstListSelectedParameters.Clear();
            SecondListSelectedParameters.Clear();
            ThirdListSelectedParameters.Clear();
            ForthListSelectedParameters.Clear();
            FillLists();
        }

        public void ExecuteSaveWorkspaceCommand()
        {
            _deviceContext.GetProjectManager().SaveWorkspace(_model.Projects[0]);
        }

        /// <summary>
        /// True when the parameter's access level does not exceed the first project's. It serves
        /// both as the list view filter and as the guard in ReadParameter.
        /// </summary>
        public bool ParamsFilter(object obj) => _deviceContext.isParamAccessLevelNotGreatProjectAccessLevel((IValueParam)obj, _model.Projects[0]);

        /// <summary>
        /// Reapplies the filter to the default view of the list's items when an ItemsSource is set.
        /// If automatic reading is on and the data exchange configuration reports ok, it then runs
        /// either the empty-only read or the full read, chosen by configuration.
        /// </summary>
        public void RefreshParams()
        {
            if (ParamsListView.ItemsSource != null)
            {
                var view = (CollectionView)CollectionViewSource.GetDefaultView(ParamsListView.ItemsSource);
                view.Filter = ParamsFilter;
                view.Refresh();
            }
            if (_programConfiguration.AutoReadValues && _dataExchangeConfigurationViewModel.isOk())
            {
                if (_programConfiguration.AutoReadOnlyEmptyParameters)
                    ReadOnlyEmptyParametersCommand.Execute(null);
                else
                    ReadAllCommand.Execute(null);
            }
        }
        /// <summary>
        /// Raises the group and description changes, then reapplies the filter and may start the
        /// automatic read.
        /// </summary>
        public void Notify()
        {
            OnPropertyChanged("GroupParameters");
            OnPropertyChanged("ParametersDescription");
            this.RefreshParams();
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
