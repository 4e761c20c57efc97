/*
 * Runs the main window of a meter-polling dispatcher. It wires a meter tree, a meter detail panel,
 * a server view model and a scheduled auto-read view model, each backed by repositories that get
 * their own context factory. Toolbar handlers open modal or modeless forms for editing points,
 * settings, import and polling. Three entry points can start a polling window: tree selection,
 * meters detected on serial ports, and tasks requested from the detail panel. They share the
 * DataExchangeForm property as a single-window guard, which stays non-null until
 * OnDataExchangeFormClose clears it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Welnolin.Base.Dispatcher.DB.Repositories;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.Entities.Utils;
using Welnolin.Base.Dispatcher.ViewModels;
using Welnolin.Base.Dispatcher.ViewModels.DTO;
using Welnolin.Base.Dispatcher.ViewModels.ViewModels;
using Welnolin.Base.Dispatcher.Views;
using Welnolin.Base.Dispatcher.Views.Import;
using Welnolin.Common;
using Welnolin.M2M.Base.DataExchangeCore;
using Welnolin.M2M.Base.DataTransfers;
using Welnolin.M2M.Tbk.ArchiveProtocols.Tbk;
using Welnolin.Programs.Tbk.TbkDispatcher.DB;
using Welnolin.WpfCommon.MVVM;
using Welnolin.WpfCommon.Tools;
using Welnolin.WpfCommon.Utils;
using IAddressRepository = Welnolin.Base.Dispatcher.IRepositories.IAddressRepository;
using IDeviceRepository = Welnolin.Base.Dispatcher.IRepositories.IDeviceRepository;
using IMeterEventRepository = Welnolin.Base.Dispatcher.IRepositories.IMeterEventRepository;
using IMeterPeriodRepository = Welnolin.Base.Dispatcher.IRepositories.IMeterPeriodRepository;
using IMeterRepository = Welnolin.Base.Dispatcher.IRepositories.IMeterRepository;
using IMeterSettingsValueRepository = Welnolin.Base.Dispatcher.IRepositories.IMeterSettingsValueRepository;
using IMeterValueRepository = Welnolin.Base.Dispatcher.IRepositories.IMeterValueRepository;
using TbkMeterSettingsValueRepositore = Welnolin.Base.Dispatcher.DB.Repositories.MeterSettingsValueRepositore;

namespace Welnolin.Programs.Tbk.TbkDispatcher
{
	/// <summary>
	///     Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Declared but not read or assigned anywhere in this class.
		/// </summary>
		private CancellationTokenSource _dataExchangeCancellationTokenSource;
		/// <summary>
		/// Detail panel for the meter chosen in the tree; it also raises CreatingDataExchangeTasks
		/// to start polling from the panel.
		/// </summary>
		public readonly MeterInfoViewModel _meterInfoViewModel;

		private readonly MetersTreeViewModel _metersTreeViewModel;
		private readonly ServerViewModel _serverViewModel;
		private readonly AutoReadViewModel _autoReadViewModel;

		/// <summary>
		/// Bound as the window's DataContext; it mirrors auto-read status and the selected meter
		/// for the toolbar bindings.
		/// </summary>
		private readonly MainWindowViewModel _viewModel;

		/// <summary>
		/// Replaced each time the serial-port detection window opens, so it refers only to the most
		/// recent one.
		/// </summary>
		public DetectDispatcherMeterDeviceViewModel DetectDispatcherMeterDeviceViewModel { get; private set; }

		/// <summary>
		/// Non-null while a polling window is open. Every entry point refuses to open a second one
		/// until OnDataExchangeFormClose sets it back to null.
		/// </summary>
		public DataExchangeView DataExchangeForm { get; private set; }

		public MainWindow()
		{
			InitializeComponent();

			// The database is checked before any view model is built. On failure the constructor
			// returns early, so the readonly view-model fields stay null; this is why
			// MainWindow_OnClosing null-checks them.
			if (!TbkDispatcherDBChecker.CheckDatabase())
			{
				Application.Current.Shutdown();
				return;
			}

			_viewModel = new MainWindowViewModel();
			DataContext = _viewModel;

			_metersTreeViewModel = new MetersTreeViewModel(
				new AddressRepository(new TbkDispatcherContextFactory()),
				new MeterRepository(new TbkDispatcherContextFactory()),
				MetersTreeControlEl.MetersTreeView
			);
			_serverViewModel = new ServerViewModel(new DeviceRepository(new TbkDispatcherContextFactory()),
				new MeterRepository(new TbkDispatcherContextFactory()),
				new MeterEventRepository(new TbkDispatcherContextFactory()),
				new MeterValueRepository(new TbkDispatcherContextFactory()),
				new TbkMeterSettingsValueRepositore(new TbkDispatcherContextFactory()),
				_metersTreeViewModel
			);
			_autoReadViewModel = new AutoReadViewModel(_metersTreeViewModel);
			// Both handlers are subscribed before InitStatus, so any status InitStatus raises
			// already reaches the main view model.
			_autoReadViewModel.StatusChanged += AutoReadChangingStatus;
			_autoReadViewModel.ExchangeExecuting += AutoReadChangingExchangeStatus;
			_autoReadViewModel.InitStatus();

			MetersTreeControlEl.DataContext = _metersTreeViewModel;
			// Expansion is forwarded to the tree view model, which handles what an expanded node
			// shows.
			MetersTreeControlEl.OnExpanded += (s, args) => { _metersTreeViewModel.OnExpanded(s, args); };

			var meterInfoViewConfiguration = GetMeterInfoViewConfiguration();
			_meterInfoViewModel = new MeterInfoViewModel(
				meterInfoViewConfiguration,
				new MeterValueRepository(new TbkDispatcherContextFactory()),
				new MeterEventRepository(new TbkDispatcherContextFactory()),
				new MeterPeriodRepository(new TbkDispatcherContextFactory()),
				new TbkMeterSettingsValueRepositore(new TbkDispatcherContextFactory())
			);

			// Subscribing to NotifyMeterSelected connects tree selection to the detail panel
			// through OnMeterSelected.
			_meterInfoViewModel.CreatingDataExchangeTasks += _meterInfoViewModel_CreatingDataExchangeTasks;
			_metersTreeViewModel.NotifyMeterSelected += OnMeterSelected;

			MetersTreeControlEl.DataContext = _metersTreeViewModel;
			MeterInfoControl.DataContext = _meterInfoViewModel;
			MeterInfoControl.SetupViewModel(_meterInfoViewModel);

			Title = $"ТБК-Диспетчер (версия {Assembly.GetExecutingAssembly().GetName().Version})";
		}

		/// <summary>
		/// Sets up the detail panel: DAY values are shown by default, and only the five listed
		/// value types can be chosen.
		/// </summary>
		private static MeterInfoViewConfiguration GetMeterInfoViewConfiguration()
		{
			var m = new MeterInfoViewConfiguration
			{
				DefaultMeterValueType = MeterValueType.DAY,
				AllowedMeterValueTypes =
				{
					MeterValueType.CURRENT,
					MeterValueType.HOUR,
					MeterValueType.DAY,
					MeterValueType.MONTH,
					MeterValueType.INTERVAL,
				}
			};
			return m;
		}

		/// <summary>
		/// Keeps the main view model and the detail panel on the same meter, so toolbar state and
		/// displayed data agree.
		/// </summary>
		private void OnMeterSelected(TreeMeterDto selectedMeter)
		{
			_viewModel.SelectedMeter = selectedMeter;
			_meterInfoViewModel.ChangeMeter(selectedMeter);
		}

		/// <summary>
		/// Defaults for creating or editing a point: four transport types, a default model, network
		/// address 1, a 1000 timeout, and every value and event kind required. The property list
		/// pairs a display label and an empty starting value with the code key used to store each
		/// extra meter property.
		/// </summary>
		private static PointRegistryViewConfiguration CreatePointRegistryViewConfiguration()
		{
			var pointRegistryViewConfiguration = new PointRegistryViewConfiguration
			{
				AllowedDeviceModelTypes = new ObservableCollection<DataTransferDeviceModelType>
				{
					DataTransferDeviceModelType.ETHERNET_CONVERTER,
					DataTransferDeviceModelType.CSD,
					DataTransferDeviceModelType.SERIAL,
					DataTransferDeviceModelType.GSM_MODEM,
				},
				DefaultMeterModel = "ТБК 100",
				DefaultNetworkAddress = 1,
				DefaultTimeout = 1000,
				HourValueRequired = true,
				DayValueRequired = true,
				MonthValueRequired = true,
				CurrentValueRequired = true,
				EventsRequired = true,
				IntervalValueRequired = true
			};
			var allowedMeterProperties = new List<KeyValueCode>
			{
				new KeyValueCode("Наименование потребителя", "", "ConsumerName"),
				new KeyValueCode("№ договора теплоснабжения", "", "HeatSupplyContractNum"),
				new KeyValueCode("Объект теплоснабжения", "", "HeatSupplyObject"),
				new KeyValueCode("Адрес объекта теплоснабжения", "", "HeatSupplyAddress"),
				new KeyValueCode("Договорные нагрузки", "", "ContractLoads"),
				new KeyValueCode("Характеристика системы", "", "SystemCharacteristics"),
				new KeyValueCode("Расчетная формула", "", "CalculationFormula"),
				new KeyValueCode("Тип тепловычислителя", "", "HeatMeterType"),
				new KeyValueCode("Ответственный представитель потребителя", "", "ResponsibleConsumerRepresentative"),
			};

			pointRegistryViewConfiguration.AllowedMeterProperties = allowedMeterProperties;

			return pointRegistryViewConfiguration;
		}

		private void btnCreate_Click(object sender, RoutedEventArgs e) { OpenPointRegistryForm(); }

		private void btnRefresh_Click(object sender, RoutedEventArgs e)
		{
			using (new OverrideCursor(Cursors.Wait))
			{
				_metersTreeViewModel.UpdateTree();
			}
		}

		private void btnGoToSite_Click(object sender, RoutedEventArgs e) { System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("https://vendor.example/") { UseShellExecute = true }); }

		private void btnDelete_Click(object sender, RoutedEventArgs e)
		{
			using (new OverrideCursor(Cursors.Wait))
			{
				DeleteSelectedObject();
			}
		}

		/// <summary>
		/// Only address and meter nodes can be deleted here; other selected node types fall through
		/// both branches and nothing happens. Each branch asks for confirmation, deletes through
		/// its repository, rebuilds the tree so the removed node disappears, then reports success.
		/// </summary>
		private void DeleteSelectedObject()
		{
			if (_metersTreeViewModel.SelectedObject == null) { return; }

			var factory = new TbkDispatcherContextFactory();

			// Проверка выбранного элемента и его удаление
			if (_metersTreeViewModel.SelectedObject is TreeAddressDto treeAddress)
			{
				if (ShowOnDeleteFile(treeAddress.Address.FullName) == MessageBoxResult.No) { return; }
				new AddressRepository(factory).Delete(treeAddress.Address);
				_metersTreeViewModel.UpdateTree();
				ShowOnDeleteSuccess();
			}
			else if (_metersTreeViewModel.SelectedObject is TreeMeterDto treeMeter)
			{
				if (ShowOnDeleteFile(treeMeter.Meter.Description) == MessageBoxResult.No) { return; }
				new MeterRepository(factory).Delete(treeMeter.Meter);
				_metersTreeViewModel.UpdateTree();
				ShowOnDeleteSuccess();
			}
		}

		/// <summary>
		/// The user may cancel closing only while a scheduled exchange is still running. Past that
		/// point the server is stopped and a running auto-read schedule is switched off.
		/// </summary>
		private void MainWindow_OnClosing(object sender, CancelEventArgs e)
		{
			if (_metersTreeViewModel != null)
			{
				using (new OverrideCursor(Cursors.Wait))
				{
				}
			}

			if (MultiReadHelper.IsExcangeInProgress())
			{
				// Answering No cancels the close and returns before the server or the schedule is
				// touched.
				if (MessageBox.Show(
						"Автоматический обмен данными с устройством и их сохранение ещё не завершены.\nВы уверены, что хотите закрыть окно?\nПри этом несохранённые данные будут потеряны.",
						"Сохранение данных",
						MessageBoxButton.YesNo,
						MessageBoxImage.Warning) == MessageBoxResult.No)
				{
					e.Cancel = true;
					return;
				}
			}

			if (_serverViewModel != null)
			{
				if (_serverViewModel.IsServerRunning)
				{
					_serverViewModel.StopServerCommand.Execute(null);
				}
			}

			if (_autoReadViewModel != null)
			{
				if (_autoReadViewModel.IsCurrentScheduleExectuted)
				{
					// ChangeStateCommand is the same toggle the auto-read button uses, so it is
					// run only when a schedule is executing, which turns it off.
					_autoReadViewModel.ChangeStateCommand.Execute(null);
				}
			}
		}

		private void ShowErrorMessage(string message) { DialogShower.ShowError(message); }

		private void ShowOnDeleteSuccess() { DialogShower.ShowInfoOk("Объект успешно удален!"); }

		/// <summary>
		/// Passing no arguments opens the form to create a point; passing one of address, meter or
		/// device opens it to edit that object. All three repositories share one context factory.
		/// </summary>
		private void OpenPointRegistryForm(Address address = null, Meter meter = null, Device device = null)
		{
			var factory = new TbkDispatcherContextFactory();
			var addressRepository = new AddressRepository(factory);
			var meterRepository = new MeterRepository(factory);
			var deviceRepository = new DeviceRepository(factory);

			// Создание объектов из форм представления
			var configuration = CreatePointRegistryViewConfiguration();
			var pointRegistryViewModel = new PointRegistryViewModel(addressRepository, meterRepository, deviceRepository,
				configuration,
				address,
				meter,
				device);
			var pointRegistryViewForm = new PointRegistryView(pointRegistryViewModel);
			// The tree is rebuilt on save so a new or edited point appears without a manual
			// refresh.
			pointRegistryViewForm.OnSave += (s, args) => OnPointRegistrySave(pointRegistryViewModel, s);
			pointRegistryViewForm.ShowDialog();
		}

		private void OnPointRegistrySave(PointRegistryViewModel pointRegistryViewModel, object sender)
		{
			using (new OverrideCursor(Cursors.Wait))
			{
				_metersTreeViewModel.UpdateTree();
			}
		}

		private void btnAutoRead_Click(object sender, RoutedEventArgs e)
		{
			using (new OverrideCursor(Cursors.Wait))
			{
				_autoReadViewModel.ChangeStateCommand.Execute(null);
			}
		}

		private void btnAutoReadSettings_Click(object sender, RoutedEventArgs e)
		{
			var form = new AutoReadView()
				   {
					   DataContext = _autoReadViewModel
				   }
				   ; // окно настроек
			form.ShowDialog();
		}

		/// <summary>
		/// Copies auto-read state into the main view model each time the schedule's status changes,
		/// which keeps the toolbar state and tooltip current.
		/// </summary>
		private void AutoReadChangingStatus(object sender, EventArgs e)
		{
			_viewModel.IsCurrentScheduleExectuted = _autoReadViewModel.IsCurrentScheduleExectuted;
			_viewModel.AutoReadToolTipText = _autoReadViewModel.AutoReadStatus;
		}

		/// <summary>
		/// Tracks separately whether the schedule is exchanging data at this moment, as opposed to
		/// merely being enabled.
		/// </summary>
		private void AutoReadChangingExchangeStatus(object sender, EventArgs e)
		{
			_viewModel.IsCurrentScheduleExchanging = _autoReadViewModel.IsCurrentScheduleExchanging;
		}

		private void btnServerInfo_Click(object sender, RoutedEventArgs e) { OpenServerInfoWindow(); }

		private void OpenServerInfoWindow()
		{
			var serverView = new ServerView(_serverViewModel);
			serverView.ShowDialog();
		}

		private void btnComPortDataExchange_Click(object sender, RoutedEventArgs e) { OpenSerialPortWindow(); }

		/// <summary>
		/// Opens the serial-port detection window without blocking the main window. Its events
		/// either create points for detected meters or start polling them.
		/// </summary>
		private void OpenSerialPortWindow()
		{
			var meterRepository = new MeterRepository(new TbkDispatcherContextFactory());
			var addressRepository = new AddressRepository(new TbkDispatcherContextFactory());
			var viewModel = new DetectDispatcherMeterDeviceViewModel(new Uart(), meterRepository, addressRepository);
			var window = new DetectDispatcherMeterDeviceWindow(viewModel) {Owner = this};
			DetectDispatcherMeterDeviceViewModel = viewModel;
			DetectDispatcherMeterDeviceViewModel.OnCreatePoint += (o, arg) => OnCreatePoint(viewModel, arg);
			DetectDispatcherMeterDeviceViewModel.OnPollingStart += (o, arg) => OnPollingStart(viewModel, window);
			window.Show();
		}

		/// <summary>
		/// The detection window is closed before the single-window check, so it closes even if a
		/// polling window is already open and this call goes no further.
		/// </summary>
		private void OnPollingStart(DetectDispatcherMeterDeviceViewModel viewModel, DetectDispatcherMeterDeviceWindow window)
		{
			window.Close();

			if (DataExchangeForm != null)
			{
				DialogShower.ShowInfoOk("Окно опроса уже открыто");
				return;
			}

			DataExchangeForm = new DataExchangeView();
			var meterValueRepository = new MeterValueRepository(new TbkDispatcherContextFactory());
			var meterRepository = new MeterRepository(new TbkDispatcherContextFactory());
			var deviceRepository = new DeviceRepository(new TbkDispatcherContextFactory());
			var meterEventRepository = new MeterEventRepository(new TbkDispatcherContextFactory());
			var meterSettingsValueRepository = new TbkMeterSettingsValueRepositore(new TbkDispatcherContextFactory());
			var taskExecutor = new DataExchangeTaskExecutor(new TbkProtocolDeviceFactory(),
				meterValueRepository,
				meterEventRepository,
				meterRepository, deviceRepository,
				meterSettingsValueRepository
			);
			// Each detected meter's device is rewritten for a serial link using the port, speed
			// and address found by detection, with 8 data bits, 1 stop bit, no parity and a 1000
			// timeout. The device Id is overwritten with -1.
			var dispatchers = viewModel.GetSelectedMeterDevices;
			var selectedMeters = new List<Meter>(dispatchers.Count);
			foreach (var comPort in dispatchers)
			{
				var meter = comPort.Meter;
				meter.Device.DataTransferDeviceModelType = DataTransferDeviceModelType.SERIAL.Value;
				meter.Device.SerialPortName = comPort.ComPortName;
				meter.Device.BaudRate = comPort.ComSpeed;
				meter.Device.DataBits = 8;
				meter.Device.StopBits = 1;
				meter.Device.Parity = "N";
				meter.Timeout = 1000;
				meter.Device.Id = -1;
				meter.NetworkAddress = comPort.DeviceAddress;
				selectedMeters.Add(meter);
			}

			// The same list is passed as both the selected and the full task set, and the serial
			// model type is passed as well, so only the detected meters are offered.
			var dataExchangeViewModel = new DataExchangeViewModel(selectedMeters,
																  selectedMeters,
																  taskExecutor,
																  DataTransferDeviceModelType.SERIAL.Value);
			dataExchangeViewModel.OnDataExchangeEnd += (sender, args) => OnDataExchangeEnd(sender);
			dataExchangeViewModel.OnTaskExecuted += (s, args) => OnDataExchangeTaskExecuted(s);
			taskExecutor.TaskExecuted += _taskExecutor_TaskExecuted;
			DataExchangeForm.Owner = this;
			DataExchangeForm.DataContext = dataExchangeViewModel;
			// The first detected meter is handed to the close handler, which refreshes that meter
			// in the tree and the detail panel once the window closes.
			DataExchangeForm.OnClose += (s, args) => OnDataExchangeFormClose(s, dataExchangeViewModel, selectedMeters[0], args);
			DataExchangeForm.Show();
		}

		/// <summary>
		/// Clean-up that runs when any polling window closes. It saves the exchange settings,
		/// clears the single-window guard, and asks the data transfer factory to check its GSM
		/// connections. It then refreshes CurrentMeter's tree node and the detail panel; the
		/// tree-initiated path passes null and skips that refresh.
		/// </summary>
		private void OnDataExchangeFormClose(object s,
											 DataExchangeViewModel dataExchangeViewModel,
											 Meter CurrentMeter,
											 EventArgs e)
		{
			// The cast assumes the view raises OnClose with CancelEventArgs. Answering No sets
			// Cancel and returns before any clean-up, so DataExchangeForm stays set.
			if (dataExchangeViewModel.IsRunning)
			{
				if (MessageBox.Show(
						"Обмен данными с устройством и их сохранение ещё не завершены.\nВы уверены, что хотите закрыть окно?\nПри этом несохранённые данные будут потеряны.",
						"Сохранение данных",
						MessageBoxButton.YesNo,
						MessageBoxImage.Warning) == MessageBoxResult.No)
				{
					((CancelEventArgs) e).Cancel = true;
					return;
				}
			}

			dataExchangeViewModel.SaveDataExchangeSettings();

			DataExchangeForm = null;
			((IDataTransferFactory) new DataTransferFactory()).CheckClosingOfGsmConnections();

			if (CurrentMeter == null)
			{
				return;
			}

			var treeMeter = new TreeMeterDto(CurrentMeter);
			_metersTreeViewModel.UpdateElement(treeMeter);
			_meterInfoViewModel.ChangeMeter(treeMeter);
		}

		/// <summary>
		/// Runs through the application dispatcher so the tree and panel view models are updated on
		/// the UI thread. It refreshes data only for tasks still marked Selected, then reloads
		/// events in the detail panel.
		/// </summary>
		private void OnDataExchangeEnd(object sender)
		{
			Application.Current.Dispatcher.Invoke(() =>
												  {
													  using (new OverrideCursor(Cursors.Wait))
													  {
														  var dataExchangeViewModel = sender as DataExchangeViewModel;
														  if (dataExchangeViewModel != null)
														  {
															  var meters = dataExchangeViewModel.Tasks.Where(t => t.Selected)
																								.Select(t => t.DataExchangeTask.Meter)
																								.ToList();
															  _metersTreeViewModel.UpdateMetersData(meters);
															  _meterInfoViewModel.UpdateEventsData();
														  }
													  }
												  });
		}

		/// <summary>
		/// Ignores arguments of any other type. Without an address step the points are created at
		/// once; otherwise a dialog collects the address, and the refresh happens once
		/// OnAfterObjectCreate fires.
		/// </summary>
		private void OnCreatePoint(DetectDispatcherMeterDeviceViewModel detectDeviceViewModel, EventArgs eventArgs)
		{
			if (!(eventArgs is CreateDispatcherDeviceEventArgs args))
			{
				return;
			}

			var deviceRepository = new DeviceRepository(new TbkDispatcherContextFactory());
			var addressRepository = new AddressRepository(new TbkDispatcherContextFactory());
			var meterRepository = new MeterRepository(new TbkDispatcherContextFactory());
			var createDeviceViewModel =
				new CreateDispatcherDeviceViewModel(args.SelectedDevices, addressRepository, meterRepository, deviceRepository);
			if (!args.IsNeedToCreateAddressNow)
			{
				using (new OverrideCursor(Cursors.Wait))
				{
					createDeviceViewModel.CreatePoint();
					UpdateTreeRefreshDetectedDeviceList(detectDeviceViewModel);
				}
			}
			else
			{
				var createForm = new CreateDispatcherDeviceView(createDeviceViewModel);
				createDeviceViewModel.OnAfterObjectCreate += (sender, e) => OnAfterObjectCreate(createForm, detectDeviceViewModel);
				createForm.ShowDialog();
			}
		}

		private void OnAfterObjectCreate(CreateDispatcherDeviceView createDispatcherDeviceView,
										 DetectDispatcherMeterDeviceViewModel detectDeviceViewModel)
		{
			using (new OverrideCursor(Cursors.Wait))
			{
				createDispatcherDeviceView.Close();
				UpdateTreeRefreshDetectedDeviceList(detectDeviceViewModel);
			}
		}

		/// <summary>
		/// Rebuilds the tree first so newly created points exist there, then refreshes the detected
		/// list and restarts polling in the detection window.
		/// </summary>
		private void UpdateTreeRefreshDetectedDeviceList(DetectDispatcherMeterDeviceViewModel detectDeviceViewModel)
		{
			_metersTreeViewModel.UpdateTree();
			detectDeviceViewModel.RefreshDetectedDevicesList();
			detectDeviceViewModel.InitiatePolling();
		}

		/// <summary>
		/// Polls over CSD or Ethernet. Meters checked in the tree are used first; if none are
		/// checked, the selected meter node is used; if some other node is selected, all CSD or
		/// Ethernet meters are used. For example, no checks plus a selected address gives every CSD
		/// or Ethernet meter. Only the all-meters list is filtered by transport, not the checked or
		/// selected meters.
		/// </summary>
		private void btnDataExchange_Click(object sender, RoutedEventArgs e)
		{
			if (DataExchangeForm != null)
			{
				DialogShower.ShowInfoOk("Окно опроса уже открыто");
				return;
			}

			DataExchangeForm = new DataExchangeView();
			var meterValueRepository = new MeterValueRepository(new TbkDispatcherContextFactory());
			var meterRepository = new MeterRepository(new TbkDispatcherContextFactory());
			var deviceRepository = new DeviceRepository(new TbkDispatcherContextFactory());
			var meterEventRepository = new MeterEventRepository(new TbkDispatcherContextFactory());
			var meterSettingsValueRepository = new TbkMeterSettingsValueRepositore(new TbkDispatcherContextFactory());
			var taskExecutor = new DataExchangeTaskExecutor(new TbkProtocolDeviceFactory(),
				meterValueRepository,
				meterEventRepository,
				meterRepository,
				deviceRepository,
				meterSettingsValueRepository
			);

			var allMeters = meterRepository.FindAllWithDevices();
			var selectedMeters = _metersTreeViewModel.GetSelectedMeters();
			allMeters = allMeters.Where(m => DataTransferDeviceModelType.IsCsdOrEthernet(m.Device.DataTransferDeviceModelType)).ToList();
			if (selectedMeters.Count == 0)
			{
				if (_metersTreeViewModel.SelectedObject is TreeMeterDto treeMeter)
				{
					selectedMeters.Add(treeMeter.Meter);
				}
				else
				{
					selectedMeters = allMeters;
				}
			}

			var dataExchangeViewModel = new DataExchangeViewModel(selectedMeters, allMeters, taskExecutor);
			dataExchangeViewModel.OnDataExchangeEnd += (s, args) => OnDataExchangeEnd(s);
			dataExchangeViewModel.OnTaskExecuted += (s, args) => OnDataExchangeTaskExecuted(s);
			taskExecutor.TaskExecuted += _taskExecutor_TaskExecuted;
			DataExchangeForm.DataContext = dataExchangeViewModel;
			DataExchangeForm.Owner = this;
			// A null meter is passed, so closing this window skips the per-meter refresh.
			DataExchangeForm.OnClose += (s, args) => OnDataExchangeFormClose(s, dataExchangeViewModel, null, args);
			DataExchangeForm.Show();
		}

		/// <summary>
		/// Like OnDataExchangeEnd but called after each task: it refreshes the tree data of the
		/// selected meters and does not reload panel events.
		/// </summary>
		private void OnDataExchangeTaskExecuted(object sender)
		{
			Application.Current.Dispatcher.Invoke(() =>
												  {
													  using (new OverrideCursor(Cursors.Wait))
													  {
														  var dataExchangeViewModel = sender as DataExchangeViewModel;
														  if (dataExchangeViewModel != null)
														  {
															  var meters = dataExchangeViewModel.Tasks.Where(t => t.Selected)
																								.Select(t => t.DataExchangeTask.Meter)
																								.ToList();
															  _metersTreeViewModel.UpdateMetersData(meters);
														  }
													  }
												  });
		}

		private void _taskExecutor_TaskExecuted(object sender, EventArgs e) { }

		/// <summary>
		/// Starts polling for tasks built in the detail panel. The transport is taken from the
		/// first selected task's device. For a GSM modem, a TCP connection must be obtained before
		/// the polling window opens.
		/// </summary>
		private async void _meterInfoViewModel_CreatingDataExchangeTasks(object sender, EventArgs e)
		{
			if (DataExchangeForm != null)
			{
				DialogShower.ShowInfoOk("Окно опроса уже открыто");
				return;
			}

			var tasksEventArgs = (CreatingDataExchangeTasksEventArgs) e;
			var meterValueRepository = new MeterValueRepository(new TbkDispatcherContextFactory());
			var meterRepository = new MeterRepository(new TbkDispatcherContextFactory());
			var deviceRepository = new DeviceRepository(new TbkDispatcherContextFactory());
			var meterEventRepository = new MeterEventRepository(new TbkDispatcherContextFactory());
			var meterSettingsValueRepository = new TbkMeterSettingsValueRepositore(new TbkDispatcherContextFactory());
			var taskExecutor = new DataExchangeTaskExecutor(new TbkProtocolDeviceFactory(),
				meterValueRepository,
				meterEventRepository,
				meterRepository,
				deviceRepository,
				meterSettingsValueRepository
			);
			var device = tasksEventArgs.SelectedDataExchangeTasks[0].Device;

			if (device.DataTransferDeviceModelType == DataTransferDeviceModelType.GSM_MODEM.Value)
			{
				// A device the server is already polling is refused, so two sessions are never
				// opened to it at once.
				if (_serverViewModel.IsDeviceBusyNow(device))
				{
					DialogShower.ShowInfoOk("Данное устройство сейчас опрашивается сервером.");
					return;
				}

				IDataTransferFactory dataTransferFactory = new DataTransferFactory();
				TcpClient tcpConnection = null;
				// Показать окно состояния подключения
				var statusWindow = new ConnectionStatusWindow();
				statusWindow.Show();
				// Getting the connection runs off the UI thread while the status window is shown.
				// With the server running, a GSM call is made over a serial link (1000 timeout)
				// after telling the server which device to expect, and the connection comes from
				// the server. Otherwise the server view model provides the client for this device
				// and meter directly.
				await Task.Run(() =>
							   {
								   if (_serverViewModel.IsServerRunning)
								   {
									   var comDataTransfer = new DirectCom2DataTransfer(new Uart(device, 1000));
									   _serverViewModel.SetupRequestedDevice(device);
									   dataTransferFactory.MakeGSMCallToGetTcpConnection(comDataTransfer,
																						 device,
																						 tasksEventArgs.SelectedDataExchangeTasks[0].Meter,
																						 true);
									   tcpConnection = _serverViewModel.GetTcpClienWithRunningServer();
								   }
								   else
								   {
									   tcpConnection = _serverViewModel.GetTcpClien(device, tasksEventArgs.SelectedDataExchangeTasks[0].Meter);
								   }
							   });

				statusWindow.Close();

				// With no connection the method returns before creating the polling window, so
				// DataExchangeForm stays null and polling can be tried again.
				if (tcpConnection == null)
				{
					return;
				}

				// The connection is registered with the factory for this device so the polling
				// tasks can use it; closing the polling window checks GSM connections through a
				// DataTransferFactory again.
				dataTransferFactory.AddGsmConnectionToConnectionMap(new TcpConnection(tcpConnection), device);
			}

			DataExchangeForm = new DataExchangeView();

			var dataExchangeViewModel = new DataExchangeViewModel(tasksEventArgs.SelectedDataExchangeTasks,
																  tasksEventArgs.AllDataExchangeTasks,
																  taskExecutor);
			dataExchangeViewModel.OnDataExchangeEnd += (s, args) => OnDataExchangeEnd(s);
			dataExchangeViewModel.OnTaskExecuted += (s, args) => OnDataExchangeTaskExecuted(s);
			taskExecutor.TaskExecuted += _taskExecutor_TaskExecuted;
			DataExchangeForm.Owner = this;
			DataExchangeForm.DataContext = dataExchangeViewModel;
			DataExchangeForm.OnClose += (s, args) => OnDataExchangeFormClose(s,
																			 dataExchangeViewModel,
																			 tasksEventArgs.CurrentMeter,
																			 args);
			DataExchangeForm.Show();
		}

		/// <summary>
		/// Opens the same form used for creation, filled with the selected address, meter or
		/// device; nothing happens when nothing is selected.
		/// </summary>
		private void btnEdit_Click(object sender, RoutedEventArgs e)
		{
			if (_metersTreeViewModel.SelectedObject == null)
			{
				return;
			}

			if (_metersTreeViewModel.SelectedObject is TreeAddressDto treeAddress)
			{
				OpenPointRegistryForm(treeAddress.Address);
			}
			else if (_metersTreeViewModel.SelectedObject is TreeMeterDto treeMeter)
			{
				OpenPointRegistryForm(meter: treeMeter.Meter);
			}
			else if (_metersTreeViewModel.SelectedObject is Device)
			{
				OpenPointRegistryForm(device: _metersTreeViewModel.SelectedObject as Device);
			}
		}

		/// <summary>
		/// Moving a node is persisted at once by saving the address order after each move.
		/// </summary>
		private void btnMoveUp_Click(object sender, RoutedEventArgs e)
		{
			_metersTreeViewModel.OnMoveUp(sender, e);
			_metersTreeViewModel.SaveAddressesOrder();
		}

		private void btnMoveDown_Click(object sender, RoutedEventArgs e)
		{
			_metersTreeViewModel.OnMoveDown(sender, e);
			_metersTreeViewModel.SaveAddressesOrder();
		}

		/// <summary>
		/// Yes/No confirmation with the object's name inserted into the message; callers stop on
		/// No.
		/// </summary>
		private MessageBoxResult ShowOnDeleteFile(string name)
		{
			const string message = "Вы уверены что хотите удалить \"{0}\"?";
			const string caption = "Предупреджение";
			const MessageBoxButton button = MessageBoxButton.YesNo;
			const MessageBoxImage icon = MessageBoxImage.Warning;
			return MessageBox.Show(string.Format(message, name), caption, button, icon);
		}

		private void btnSettings_Click(object sender, RoutedEventArgs e)
		{
			var settingsViewModel = new SettingsViewModel();
			var settingsForm = new SettingsForm(settingsViewModel);
			settingsForm.OnSettingsSave += (s, args) => OnSettingsSave(s);
			settingsViewModel.OnRequestClose += (s, args) => OnRequestCloseSettingsForm(s, settingsForm);
			settingsForm.Owner = this;
			settingsForm.ShowDialog();
		}

		/// <summary>
		/// After a settings save, period data in the detail panel is reloaded and the tree is
		/// rebuilt so both reflect the new settings.
		/// </summary>
		private void OnSettingsSave(object sender)
		{
			using (new OverrideCursor(Cursors.Wait))
			{
				_meterInfoViewModel?.InitPeriodData();
				_metersTreeViewModel.UpdateTree();
			}
		}

		/// <summary>
		/// A close request from the settings view model closes the form and shuts down the whole
		/// application.
		/// </summary>
		private void OnRequestCloseSettingsForm(object sender, SettingsForm settingsForm)
		{
			settingsForm.Close();
			Application.Current.Shutdown();
		}

		private void btnAbout_Click(object sender, RoutedEventArgs e)
		{
			var window = new AboutWindow();
			window.ShowDialog();
		}

		/// <summary>
		/// All six repositories share one context factory. The view model gets a reference to its
		/// window through View, and the tree is rebuilt after the modal import window closes,
		/// however the import ended.
		/// </summary>
		private void btnImport_Click(object sender, RoutedEventArgs e)
		{
			var factory = new TbkDispatcherContextFactory();
			var addressRepository = new AddressRepository(factory);
			var meterRepository = new MeterRepository(factory);
			var deviceRepository = new DeviceRepository(factory);
			var meterEventRepository = new MeterEventRepository(factory);
			var meterValueRepository = new MeterValueRepository(factory);
			var meterSettingsValueRepository = new TbkMeterSettingsValueRepositore(factory);
			var viewModel = new ImportViewModel(addressRepository,
												meterEventRepository,
												meterRepository,
												meterValueRepository,
												deviceRepository,
												meterSettingsValueRepository
			);
			var window = new ImportView(viewModel) {Owner = Window.GetWindow(this)};
			viewModel.View = window;
			window.ShowDialog();
			using (new OverrideCursor(Cursors.Wait))
			{
				_metersTreeViewModel.UpdateTree();
			}
		}
	}
}
