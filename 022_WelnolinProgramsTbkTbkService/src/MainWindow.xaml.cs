/*
 * Main WPF window that ties the connection settings, the device data transfer, the device context
 * and the open project together. The constructor runs in a set order: it builds the edited Device
 * and Meter from the stored configuration, configures a data transfer and selects the matching
 * connection as Uart, then creates the device state and context, the application view model, the
 * startup project and the two commands. Later edits in the serial configuration view model arrive
 * as PropertyChanged names and are copied into the configuration, the edited Device and Meter, and
 * then into a reconfigured data transfer. Menu handlers create, open, import and export projects,
 * and most of them finish in SetupProjectToUI. Device access levels are changed through TbkDevice
 * instances built on CurrentDataTransfer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Tool.DeviceContext;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
using Welnolin.Base.Tool.ProjectTree.ViewModels;
using Welnolin.Common;
using Welnolin.M2M.Base.ComStatus;
using Welnolin.M2M.Base.ComStatus.ViewModels;
using Welnolin.M2M.Base.DataExchangeCore;
using Welnolin.M2M.Base.DataTransfers;
using Welnolin.M2M.Base.DataTransfers.ViewModels;
using Welnolin.M2M.Base.Protocols.Base;
using Welnolin.M2M.Tbk.AutoDetect;
using Welnolin.M2M.Tbk.TbkProtocol;
using Welnolin.Programs.Tbk.BDTbkDTO;
using Welnolin.Programs.Tbk.BdTbkIO.Reader;
using Welnolin.Programs.Tbk.TbkService.Configuration;
using Welnolin.Programs.Tbk.TbkService.CalibrationUI.Forms;
using Welnolin.Programs.Tbk.TbkService.Controls;
using Welnolin.Programs.Tbk.TbkService.ImportExport.DTO;
using Welnolin.Programs.Tbk.TbkService.ImportExport.Forms;
using Welnolin.Programs.Tbk.TbkService.ImportExport.ViewModels;
using Welnolin.Programs.Tbk.TbkService.WelnolinDebug;
using Welnolin.Programs.Tbk.TbkService.ProjectTreeUI.Views;
using Welnolin.Programs.Tbk.TbkService.TbkProject.DTO;
using Welnolin.Programs.Tbk.TbkService.TbkProject.Exceptions;
using Welnolin.Programs.Tbk.TbkService.TbkProject.Model;
using Welnolin.Programs.Tbk.TbkService.TbkProjectIO;
using Welnolin.Programs.Tbk.TbkService.TbkProjectIO.Converter;
using Welnolin.Programs.Tbk.TbkService.ViewModels;
using Welnolin.WpfCommon.MVVM;
using Enums = Welnolin.Base.Dispatcher.Entities.Enums;

namespace Welnolin.Programs.Tbk.TbkService
{
	public partial class MainWindow : Window
	{
		#region Поля

		/// <summary>
		/// Created in SetApplicationViewModel. It holds the project tree view model that nearly
		/// every handler reads the current project from.
		/// </summary>
		private ApplicationViewModel _applicationViewModel;
		/// <summary>
		/// Replaced on each auto-detect run. The dialog's selection is read back from it after
		/// ShowDialog returns.
		/// </summary>
		private DetectMeterDeviceViewModel _detectMeterDeviceViewModel;
		/// <summary>
		/// Assigned in the constructor only after the first ConfigurateDataTransfer and SetupUart
		/// calls, so it is still null while they run.
		/// </summary>
		private readonly DeviceContext _deviceContext;
		private readonly DeviceStateViewModel _deviceStateViewModel;
		/// <summary>
		/// Set only by the exit menu item. Window_Closing logs out only when it is set, so closing
		/// from the title bar keeps the access session.
		/// </summary>
		private bool _logoutRequired;

		/// <summary>
		/// Loads, creates and saves projects, and records the "initial" copy of each project it is
		/// given.
		/// </summary>
		private readonly ProjectManager _projectManager = new ProjectManager();

		/// <summary>
		/// Shared instance whose CurrentAccessType is copied into every project created, exported
		/// or imported here.
		/// </summary>
		private readonly TbkDeviceAccessManager _tbkDeviceAccessManager = TbkDeviceAccessManager.GetInstance();
		/// <summary>
		/// Persistent settings store. Connection changes are written back to it as they are
		/// applied.
		/// </summary>
		private readonly TbkServiceConfiguration _tbkServiceConfiguration = TbkServiceConfiguration.GetInstance();

		#region Свойства

		/// <summary>
		/// Connection description (port, speed, TCP endpoint, model type) that
		/// ConfigurateDataTransfer hands to the data transfer factory.
		/// </summary>
		private Device _editedDevice;
		/// <summary>
		/// Protocol-side settings (speed, timeout, network address) passed to the factory together
		/// with _editedDevice.
		/// </summary>
		private Meter _editedMeter;

		/// <summary>
		/// Get-only property, so it can only be assigned in the constructor, where the same
		/// instance is handed to the device context.
		/// </summary>
		private TbkDeviceState _deviceState { get; }

		/// <summary>
		/// Resolves the data transfer for _editedDevice and configures it. SetupUart also asks it
		/// for an existing transfer by connection name.
		/// </summary>
		protected IDataTransferFactory _dataTransferFactory = new DataTransferFactory();

		/// <summary>
		/// Created near the end of the constructor. The connection status handler and the project
		/// handlers execute it to re-read the device state.
		/// </summary>
		public AsyncCommand RefreshDeviceStateCommand { get; set; }
		/// <summary>
		/// Runs ExecuteCreateNewProjectFromDeviceCommand. It is started by createFromDevice_Click
		/// and, through it, by auto-detect.
		/// </summary>
		public AsyncCommand CreateNewProjectFromDeviceCommand { get; set; }

		/// <summary>
		/// Backing field for CurrentDataTransfer. Assign through the property so the device context
		/// is updated as well.
		/// </summary>
		private IDataTransfer _currentDataTransfer;

		#endregion

		#region Методы

		/// <summary>
		/// true, если команда перезапроса состояния прибора может быть выполнена
		/// </summary>
		/// <returns>true, если команда перезапроса состояния прибора может быть выполнена</returns>
		private bool CanExecuteRefreshDeviceStateCommand() => true;

		/// <summary>
		///     Выполнение команды перезапроса состояния прибора
		/// </summary>
		private void ExecuteRefreshDeviceStateCommand()
		{
			// The flags are raised before the protocol call and lowered in finally, so a
			// communication exception cannot leave them set.
			try
			{
				_applicationViewModel.IsStateRefresh = true;
				TbkSerialConfigurationViewModel.LongBlock = true;
				_deviceContext.createProtocolDevice().RefreshDeviceState(_deviceContext.GetDeviceState());
			}
			finally
			{
				_applicationViewModel.IsStateRefresh = false;
				TbkSerialConfigurationViewModel.LongBlock = false;
			}
		}

		/// <summary>
		/// The transfer that every TbkDevice built in this window talks through.
		/// </summary>
		private IDataTransfer CurrentDataTransfer
		{
			get => _currentDataTransfer;
			// The setter also pushes the new transfer into the device context. Context users then
			// follow reconfigurations without being rebuilt.
			set
			{
				_currentDataTransfer = value;
				// During construction the context does not exist yet, so only the field is stored.
				// The constructor then passes the same transfer to the context it creates.
				if (_deviceContext == null) return;
				((TbkDeviceContext.TbkDeviceContext)_deviceContext)
					.ChangeDataTransfer(_currentDataTransfer);
			}
		}

		/// <summary>
		/// Команда создания проекта из подключенного прибора.
		/// </summary>
		private bool CanCreateNewProjectFromDeviceCommand() => true;

		/// <summary>
		/// Requires both the edited device and meter; CSD and Ethernet-converter links are
		/// excluded.
		/// </summary>
		private bool IsNeedOpenDataTransfer => _editedDevice != null && _editedMeter != null &&
		                                       _editedDevice.DataTransferDeviceModelType !=
		                                       Enums.DataTransferDeviceModelType.CSD.Value &&
		                                       _editedDevice.DataTransferDeviceModelType != Enums
			                                       .DataTransferDeviceModelType.ETHERNET_CONVERTER.Value;

		/// <summary>
		/// Команда создания проекта из подключенного прибора.
		/// </summary>
		private void ExecuteCreateNewProjectFromDeviceCommand()
		{
			// There is no finally block, so each branch and each catch lowers IsStateRefresh
			// itself.
			try
			{
				_applicationViewModel.IsStateRefresh = true;
				// Reads a new project through a TbkDevice on the current transfer. A null result
				// means no project was created and nothing else is touched.
				var project = _projectManager.CreateNewProjectFromDevice(new TbkDevice(CurrentDataTransfer));
				if (project != null)
				{
					((Project)project).ParamAccessFilter = _tbkDeviceAccessManager.CurrentAccessType;
					_projectManager.SaveInitialProject(project);
					// Dispatcher.Invoke runs SetupProjectToUI on the UI thread, whichever thread
					// executes this command body.
					Application.Current.Dispatcher.Invoke(() =>
					{
						SetupProjectToUI(project);
					});
					                                        
					// Old state is cleared and IsStateRefresh lowered before the refresh command
					// runs, because that command raises and lowers the flag itself.
					_deviceContext.GetDeviceState().Clean();
					_applicationViewModel.IsStateRefresh = false;
					RefreshDeviceStateCommand.Execute((null));
					DeviceUtilsService.UpdateSerial(_deviceContext);
					_applicationViewModel.SetCalibration(_deviceContext, CurrentDataTransfer, ((Project)project).ModuleName);
				}
				else
				{
					_applicationViewModel.IsStateRefresh = false;
				}
			}
			catch (DeviceCommunicationException)
			{
				_applicationViewModel.IsStateRefresh = false;
				MessageBox.Show(
					"Не получилось создать проект из подключенного прибора. Проверьте подключение устройства.",
					"Не получилось создать проект",
					MessageBoxButton.OK);
			}
			catch (BdTbkPathException ex)
			{
				_applicationViewModel.IsStateRefresh = false;
				MessageBox.Show("Ошибка. " + ex.Message, "Ошибка при работе с БД ТБК", MessageBoxButton.OK,
					MessageBoxImage.Exclamation);
			}
			catch (Exception exception)
			{
				_applicationViewModel.IsStateRefresh = false;
				MessageBox.Show("Ошибка. " + exception.Message, "Ошибка", MessageBoxButton.OK,
					MessageBoxImage.Exclamation);
			}
		}

		/// <summary>
		/// Chooses the shared connection for the current model type and makes it the active Uart.
		/// SERIAL and CSD use the COM port name as the key. ETHERNET_CONVERTER uses "address:port"
		/// built from TcpIpAddress and TcpPort. Any other type gives an empty key.
		/// </summary>
		private void SetupUart(bool needClose = true)
		{
			var portKey = string.Empty;
			if ((Enums.DataTransferDeviceModelType)TbkSerialConfigurationViewModel.DeviceModelType ==
			    Enums.DataTransferDeviceModelType.SERIAL ||
			    (Enums.DataTransferDeviceModelType)TbkSerialConfigurationViewModel.DeviceModelType ==
			    Enums.DataTransferDeviceModelType.CSD)
			{
				portKey = TbkSerialConfigurationViewModel.ComPort;
			}
			else if ((Enums.DataTransferDeviceModelType)TbkSerialConfigurationViewModel.DeviceModelType ==
			         Enums.DataTransferDeviceModelType.ETHERNET_CONVERTER)
			{
				portKey = TbkSerialConfigurationViewModel.TcpIpAddress + ":" + TbkSerialConfigurationViewModel.TcpPort;
			}

			// With an empty key, or a key with no entry in the factory's connection map, the
			// method leaves Uart, the view model and the transfer as they were.
			if (string.IsNullOrEmpty(portKey) || !DataTransferFactory.AllConnectionMap.ContainsKey(portKey))
				return;
			// The previous connection is closed before it is replaced, even when the map returns
			// the same object again.
			if (Uart != null)
			{
				NLogDebug.WriteLine("SetupUart. Uart closed");
				Uart.Close();
			}

			Uart = DataTransferFactory.AllConnectionMap[portKey];
			NLogDebug.WriteLine("SetupUart. New Uart: " + Uart.GetHashCode());
			TbkSerialConfigurationViewModel.SerialUart = DataTransferFactory.AllConnectionMap[portKey];
			// When the caller has just opened the transfer, it passes false so SetupCloseIfOpen is
			// not run on it.
			if (needClose) TbkSerialConfigurationViewModel.SetupCloseIfOpen();

			CurrentDataTransfer = _dataTransferFactory.GetExistByConnectionName(portKey);
			// Removing the handler before adding it keeps it attached once, even when SetupUart
			// selects a connection that already carries it.
			Uart.CurrentStatusEventHandler -= OnUartOnCurrentStatusEventHandler;
			Uart.CurrentStatusEventHandler += OnUartOnCurrentStatusEventHandler;
		}

		/// <summary>
		/// Active connection chosen by SetupUart. It stays null when no key has matched yet.
		/// </summary>
		private IBaseConnection Uart { get; set; }

		/// <summary>
		/// Reacts to status changes of the active connection. The args are cast to
		/// ComCurrentStatusChangedEventArgs without a type check, so any other args type throws
		/// here.
		/// </summary>
		private void OnUartOnCurrentStatusEventHandler(object sender, EventArgs e)
		{
			var comStatusChangedEventArgs = (ComCurrentStatusChangedEventArgs)e;
			if (comStatusChangedEventArgs.IsStopped)
			{
				// A stopped connection makes the device state stale, so it is cleared.
				_deviceContext?.GetDeviceState().Clean();
			}
			else if (comStatusChangedEventArgs.IsRunned)
			{
				// When the connection starts running, the state is refreshed only if the view
				// model reports the connection as usable.
				if (TbkSerialConfigurationViewModel.isOk())
				{
					RefreshDeviceStateCommand.Execute(null);
				}
			}
		}

		/// <summary>
		/// Builds the edited Device and Meter from the stored configuration. It then creates the
		/// serial configuration view model around them and subscribes to its changes. Serial values
		/// are the defaults. CSD replaces the speed and the meter timeout with the CSD values.
		/// ETHERNET_CONVERTER replaces only the timeout with the TCP timeout.
		/// </summary>
		private void CreateTbkSerialConfigurationViewModel()
		{
			_editedDevice = new Device
			{
				SerialPortName = _tbkServiceConfiguration.ComPort,
				BaudRate = _tbkServiceConfiguration.ComSpeed,
				TcpIpaddress = _tbkServiceConfiguration.TcpIpAddress,
				TcpPort = _tbkServiceConfiguration.TcpPort,
				StopBits = _tbkServiceConfiguration.StopBits,
				DataBits = _tbkServiceConfiguration.DataBits,
				Parity = _tbkServiceConfiguration.Parity,
				SimNumber1 = _tbkServiceConfiguration.SimNumber1,
				DataTransferDeviceModelType = _tbkServiceConfiguration.DeviceModelType.Value
			};
			_editedMeter = new Meter
			{
				BaudRate = _tbkServiceConfiguration.ComSpeed,
				Timeout = _tbkServiceConfiguration.ComTimeout,
				NetworkAddress = _tbkServiceConfiguration.DeviceAddress
			};
			if (_tbkServiceConfiguration.DeviceModelType == Enums.DataTransferDeviceModelType.CSD)
			{
				_editedMeter.BaudRate = _tbkServiceConfiguration.CsdComSpeed;
				_editedMeter.Timeout = _tbkServiceConfiguration.CsdComTimeout;
				_editedDevice.BaudRate = _tbkServiceConfiguration.CsdComSpeed;
			}

			if (_tbkServiceConfiguration.DeviceModelType == Enums.DataTransferDeviceModelType.ETHERNET_CONVERTER)
			{
				_editedMeter.Timeout = _tbkServiceConfiguration.TcpTimeout;
			}

			// The view model gets every stored speed and timeout, not only those of the current
			// model type, so switching types later has values to fall back on.
			TbkSerialConfigurationViewModel = new
				TbkSerialConfigurationViewModel(_editedDevice, _editedMeter);
			TbkSerialConfigurationViewModel.CsdComTimeout = _tbkServiceConfiguration.CsdComTimeout;
			TbkSerialConfigurationViewModel.CsdComSpeed = _tbkServiceConfiguration.CsdComSpeed;

			TbkSerialConfigurationViewModel.TcpTimeout = _tbkServiceConfiguration.TcpTimeout;
			TbkSerialConfigurationViewModel.ComTimeout = _tbkServiceConfiguration.ComTimeout;
			TbkSerialConfigurationViewModel.ComSpeed = _tbkServiceConfiguration.ComSpeed;

			// TbkDevice.DeviceAddress is set on the type, not on an instance, so it applies to
			// every TbkDevice built afterwards.
			TbkDevice.DeviceAddress = (byte)_tbkServiceConfiguration.DeviceAddress;
			TbkSerialConfigurationViewModel.PropertyChanged -= OnTbkSerialConfigurationViewModelOnPropertyChanged;
			TbkSerialConfigurationViewModel.PropertyChanged += OnTbkSerialConfigurationViewModelOnPropertyChanged;
		}
		public TbkSerialConfigurationViewModel TbkSerialConfigurationViewModel { get; set; }

		/// <summary>
		/// Applies an auto-detected device. Its speed, port and address are written to the
		/// configuration, the view model, the edited Meter and Device, and TbkDevice. The transfer
		/// is then reconfigured, the matching connection selected and opened.
		/// </summary>
		private void ChangeSelectedMeterDevice(DetectedMeterDeviceModel selectedDetectedMeterDevice)
		{
			_tbkServiceConfiguration.ComSpeed = selectedDetectedMeterDevice.ComSpeed;
			TbkSerialConfigurationViewModel.ComSpeed = selectedDetectedMeterDevice.ComSpeed;
			_editedMeter.BaudRate = selectedDetectedMeterDevice.ComSpeed;
			_editedDevice.BaudRate = selectedDetectedMeterDevice.ComSpeed;

			_tbkServiceConfiguration.ComPort = selectedDetectedMeterDevice.ComPortName;
			TbkSerialConfigurationViewModel.ComPort = selectedDetectedMeterDevice.ComPortName;
			_editedDevice.SerialPortName = selectedDetectedMeterDevice.ComPortName;

			_tbkServiceConfiguration.DeviceAddress = selectedDetectedMeterDevice.DeviceAddress;
			TbkSerialConfigurationViewModel.DeviceAddress = selectedDetectedMeterDevice.DeviceAddress;
			TbkDevice.DeviceAddress = (byte)selectedDetectedMeterDevice.DeviceAddress;
			_editedMeter.NetworkAddress = selectedDetectedMeterDevice.DeviceAddress;

			TbkSerialConfigurationViewModel.AnimateOn = true;
			TbkSerialConfigurationViewModel.SaveData();

			// IsNeedOpenDataTransfer decides whether the transfer is opened while it is
			// configured. SetupUart then picks the connection for the new port before TryOpen.
			ConfigurateDataTransfer(IsNeedOpenDataTransfer);
			SetupUart();
			Uart.TryOpen();
		}

		/// <summary>
		/// Dispatches on the property names raised by the serial configuration view model.
		/// "SaveData" applies every edited field. "DeviceModelType" switches the connection type.
		/// The two "NeedConfigurateDataTransfer" names reconfigure the transfer with or without
		/// opening it.
		/// </summary>
		private void OnTbkSerialConfigurationViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// All three timeouts are stored in the configuration, but the meter gets only the one
			// that matches the current model type.
			if (e.PropertyName == "SaveData")
			{
				_tbkServiceConfiguration.ComSpeed = TbkSerialConfigurationViewModel.ComSpeed;
				_editedMeter.BaudRate = TbkSerialConfigurationViewModel.ComSpeed;
				_editedDevice.BaudRate = TbkSerialConfigurationViewModel.ComSpeed;

				_tbkServiceConfiguration.ComPort = TbkSerialConfigurationViewModel.ComPort;
				_editedDevice.SerialPortName = TbkSerialConfigurationViewModel.ComPort;

				_tbkServiceConfiguration.TcpIpAddress = TbkSerialConfigurationViewModel.TcpIpAddress;
				_editedDevice.TcpIpaddress = TbkSerialConfigurationViewModel.TcpIpAddress;
				_tbkServiceConfiguration.SimNumber1 = TbkSerialConfigurationViewModel.SimNumber1;
				_editedDevice.SimNumber1 = TbkSerialConfigurationViewModel.SimNumber1;
				_tbkServiceConfiguration.TcpPort = TbkSerialConfigurationViewModel.TcpPort;
				_editedDevice.TcpPort = TbkSerialConfigurationViewModel.TcpPort;

				_tbkServiceConfiguration.ComTimeout = TbkSerialConfigurationViewModel.ComTimeout;

				if (_editedDevice.DataTransferDeviceModelType == Enums.DataTransferDeviceModelType.SERIAL.Value)
				{
					_editedMeter.Timeout = TbkSerialConfigurationViewModel.ComTimeout;
				}

				_tbkServiceConfiguration.CsdComTimeout = TbkSerialConfigurationViewModel.CsdComTimeout;
				if (_editedDevice.DataTransferDeviceModelType == Enums.DataTransferDeviceModelType.CSD.Value)
				{
					_editedMeter.Timeout =
						TbkSerialConfigurationViewModel
							.CsdComTimeout;
				}

				_tbkServiceConfiguration.TcpTimeout = TbkSerialConfigurationViewModel.TcpTimeout;
				if (_editedDevice.DataTransferDeviceModelType ==
				    Enums.DataTransferDeviceModelType.ETHERNET_CONVERTER.Value)
				{
					_editedMeter.Timeout =
						TbkSerialConfigurationViewModel.TcpTimeout;
				}

				_tbkServiceConfiguration.DeviceAddress = TbkSerialConfigurationViewModel.DeviceAddress;
				TbkDevice.DeviceAddress = (byte)_tbkServiceConfiguration.DeviceAddress;
				_editedMeter.NetworkAddress = _tbkServiceConfiguration.DeviceAddress;
               
				// Reconfigures without opening, then lets the view model close the port if it is
				// open, so the new settings take effect on the next open.
				ConfigurateDataTransfer(false);
				TbkSerialConfigurationViewModel.SetupCloseIfOpen();
			}

			// Restores the stored speed and timeout of the newly chosen type. An Ethernet
			// converter keeps the current baud rate and changes only the timeout.
			if (e.PropertyName == "DeviceModelType")
			{
				_tbkServiceConfiguration.DeviceModelType = TbkSerialConfigurationViewModel.DeviceModelType;
				_editedDevice.DataTransferDeviceModelType = TbkSerialConfigurationViewModel.DeviceModelType.Value;
				if ((Enums.DataTransferDeviceModelType)TbkSerialConfigurationViewModel.DeviceModelType ==
				    Enums.DataTransferDeviceModelType.CSD)
				{
					_editedMeter.BaudRate = _tbkServiceConfiguration.CsdComSpeed;
					_editedDevice.BaudRate = _tbkServiceConfiguration.CsdComSpeed;
					_editedMeter.Timeout = _tbkServiceConfiguration.CsdComTimeout;
				}
				else if ((Enums.DataTransferDeviceModelType)TbkSerialConfigurationViewModel.DeviceModelType ==
				         Enums.DataTransferDeviceModelType.ETHERNET_CONVERTER)
				{
					_editedMeter.Timeout = _tbkServiceConfiguration.TcpTimeout;
				}
				else if ((Enums.DataTransferDeviceModelType)TbkSerialConfigurationViewModel.DeviceModelType ==
				         Enums.DataTransferDeviceModelType.SERIAL)
				{
					_editedMeter.BaudRate = _tbkServiceConfiguration.ComSpeed;
					_editedDevice.BaudRate = _tbkServiceConfiguration.ComSpeed;
					_editedMeter.Timeout = _tbkServiceConfiguration.ComTimeout;
				}

				ConfigurateDataTransfer(IsNeedOpenDataTransfer);
				// The model type changes the connection key, so SetupUart moves Uart to the
				// connection for the new type.
				SetupUart();
			}

			if (e.PropertyName == "NeedConfigurateDataTransfer")
			{
				if (_tbkServiceConfiguration.LogsRequired)
					NLogDebug.WriteLine("OnPropertyChanged: NeedConfigurateDataTransfer");
				// Here the transfer is opened while it is configured, so SetupUart(false) skips
				// SetupCloseIfOpen and the port stays open.
				ConfigurateDataTransfer(true);
				SetupUart(false);
			}
			else if (e.PropertyName == "NeedConfigurateDataTransferWithoutOpen")
			{
				if (_tbkServiceConfiguration.LogsRequired)
					NLogDebug.WriteLine("OnPropertyChanged: NeedConfigurateDataTransferWithoutOpen");
				ConfigurateDataTransfer(false);
				SetupUart();
			}
		}

		/// <summary>
		/// Reuses or creates the factory's transfer for _editedDevice and applies the Device and
		/// Meter settings to it, opening it when open is true. A configuration exception is only
		/// logged, and only when LogsRequired is set. The transfer is still made current.
		/// </summary>
		private void ConfigurateDataTransfer(bool open)
		{
			var dataTransfer = _dataTransferFactory.GetExistOrCreateNew(_editedDevice);
			try
			{
				_dataTransferFactory.Configurate(dataTransfer, _editedDevice, _editedMeter, open);
			}
			catch (Exception exception)
			{
				if (_tbkServiceConfiguration.LogsRequired)
				{
					NLogDebug.WriteLine(exception.Message + " " + exception.StackTrace);
				}
			}

			CurrentDataTransfer = dataTransfer;
		}

		/// <summary>
		/// Startup load of the project at the configured path. Errors are shown in a message box
		/// and leave the window without a project.
		/// </summary>
		private void OpenProject()
		{
			try
			{
				var project = _projectManager.OpenProject(_tbkServiceConfiguration.ProjectPath);
				// Each successfully loaded project is also recorded as the initial project. Every
				// load path in this window does this before showing the project.
				_projectManager.SaveInitialProject(project);
				SetupProjectToUI(project);
			}
			catch (BdTbkException ex)
			{
				MessageBox.Show("Ошибка. " + ex.Message, "Ошибка при работе с БД ТБК", MessageBoxButton.OK,
					MessageBoxImage.Exclamation);
			}
			catch (Exception exception)
			{
				MessageBox.Show("Ошибка. " + exception.Message, "Ошибка", MessageBoxButton.OK,
					MessageBoxImage.Exclamation);
			}
		}

		/// <summary>
		/// Must run after the serial view model, the device context and the current transfer exist,
		/// because all three are handed to ApplicationViewModel.
		/// </summary>
		private void SetApplicationViewModel()
		{
			_applicationViewModel =
				new ApplicationViewModel(TbkSerialConfigurationViewModel, _deviceContext, CurrentDataTransfer);
			_applicationViewModel.ProjectTreeViewModel.SetupFilter(projectTreeControl.TaskTreeView);
			projectTreeControl.SetupDataContext(_applicationViewModel.ProjectTreeViewModel);

			_applicationViewModel.ProjectTreeViewModel.ParamsDetailsViewModel.AdditionalPartsNeeded =
				_tbkServiceConfiguration.AdditionalWindowsNeeded;
			_applicationViewModel.ProjectTreeViewModel.SetupOwnerWindow(this);
		}

		#endregion

		#endregion

		/// <summary>
		/// The call order matters. The data transfer has to be configured before the device context
		/// that receives it is built. The application view model needs that context. The startup
		/// project is shown through the application view model.
		/// </summary>
		public MainWindow()
		{
			InitializeComponent();
			Title = "ТБК-Сервис (версия " + Assembly.GetExecutingAssembly().GetName().Version + ")";
			CreateTbkSerialConfigurationViewModel();

			// _deviceContext is still null here, so the CurrentDataTransfer setter only stores the
			// transfer.
			ConfigurateDataTransfer(IsNeedOpenDataTransfer);
			SetupUart();

			_deviceState = new TbkDeviceState();
			_deviceContext = new TbkDeviceContext.TbkDeviceContext(
				CurrentDataTransfer,
				TbkSerialConfigurationViewModel,
				_deviceState);
			_deviceStateViewModel = new DeviceStateViewModel(_deviceContext);
			DeviceStateControl.DataContext = _deviceStateViewModel;

			SetApplicationViewModel();

			OpenProject();

			DataContext = _applicationViewModel;
			RefreshDeviceStateCommand =
				new AsyncCommand(
					ExecuteRefreshDeviceStateCommand, CanExecuteRefreshDeviceStateCommand);
			CreateNewProjectFromDeviceCommand =
				new AsyncCommand(
					ExecuteCreateNewProjectFromDeviceCommand, CanCreateNewProjectFromDeviceCommand);
			// The first device state read happens only when the connection already reports itself
			// usable.
			if (TbkSerialConfigurationViewModel.isOk())
				RefreshDeviceStateCommand.Execute(null);
		}

		/// <summary>
		/// Reads the module named in tbModuleName from the BD TBK database and shows it in a
		/// separate modal window. The main project tree is not changed.
		/// </summary>
		private void btnReadBDTBK_Click(object sender, RoutedEventArgs e)
		{
			var projectTreeViewModel = new ProjectTreeViewModel(GetProject(tbModuleName.Text), _deviceContext, _projectManager);
			projectTreeViewModel.SetupFilter(projectTreeControl.TaskTreeView);
			projectTreeViewModel.SetupOwnerWindow(this);
			var window = new Window()
			{
				Title = "Проект",
				Content = new ProjectTreeControl(projectTreeViewModel),
				Owner = this
			};
			window.ShowDialog();
		}

		/// <summary>
		/// Reads the task queue first, because ReadModule takes it as input. TbkConverter then
		/// builds the project from both.
		/// </summary>
		private Project GetProject(string moduleName)
		{
			var taskQueue = BdTbkReader.ReadTaskQueue(_tbkServiceConfiguration.BDTbkPath, moduleName);
			var module = BdTbkReader.ReadModule(_tbkServiceConfiguration.BDTbkPath, moduleName, taskQueue);

			return TbkConverter.GetProject(taskQueue, module);
		}

		private void mniSettings_Click(object sender, RoutedEventArgs e)
		{
			new ConfigurationWindow { Owner = this }.ShowDialog();
		}

		private void mniCalibrationSettings_Click(object sender, RoutedEventArgs e)
		{
			Window window = new CalibrationSettingsForm();
			window.Owner = this;
			window.ShowDialog();
		}

		private void mniConfigurationSerial_Click(object sender, RoutedEventArgs e)
		{
			Window window = new ConfigurationSerialWindow(TbkSerialConfigurationViewModel);
			window.Owner = this;
			window.ShowDialog();
		}

		/// <summary>
		/// Auto-detection works only with a COM connection: any other Uart type, or null, ends with
		/// a message. The current status is saved so a cancelled dialog can restore it.
		/// </summary>
		private void mniAutoDetect_Click(object sender, RoutedEventArgs e)
		{
			var currentPortConnection = Uart;
			if (!(currentPortConnection is Uart))
			{
				MessageBox.Show("Поиск устройств только для COM");
				return;
			}
			else
			{
				var currentStatus = TbkSerialConfigurationViewModel.CurrentStatus;
				TbkSerialConfigurationViewModel.AnimateOn = false;
				_detectMeterDeviceViewModel = new DetectMeterDeviceViewModel((Uart)currentPortConnection);
				_detectMeterDeviceViewModel.ModuleNameAction = GetModuleName;

				Window window = new DetectMeterDeviceWindow(_detectMeterDeviceViewModel)
				{
					Owner = this
				};

				// ShowDialog returns a nullable bool. Only true counts as a selection; false and
				// null both take the restore branch.
				var isMeterDeviceSelected = window.ShowDialog();

				if (isMeterDeviceSelected != null && (bool)isMeterDeviceSelected)
				{
					var selectedMeterDevice = _detectMeterDeviceViewModel.SelectedDetectedMeterDevice;
					ChangeSelectedMeterDevice(selectedMeterDevice);
					NLogDebug.WriteLine("CreateProject: {0}({1}), adr:{2}",
						selectedMeterDevice.ComPortName, selectedMeterDevice.ComSpeed, selectedMeterDevice.DeviceAddress);
					// If the open project has the same serial number as the detected device, the
					// user may decline a new project. The new connection settings have already
					// been applied by then.
					if (_applicationViewModel.ProjectTreeViewModel.GetProject() != null &&
					    selectedMeterDevice.SerialNumber == ((Project)_applicationViewModel.ProjectTreeViewModel
							    .GetProject())
						    .SerialNumber && MessageBox.Show(
						    "Проект для этого устройства уже открыт. Создать новый проект для устройства?",
						    "Проект существует",
						    MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.No)
						return;
					createFromDevice_Click(sender, e);
				}
				else
				{
					TbkSerialConfigurationViewModel.AnimateOn = true;
					TbkSerialConfigurationViewModel.BringBackToStatus(currentStatus);
				}
			}
		}

		/// <summary>
		/// Callback given to the detect view model. It returns the BD TBK module name for a hex
		/// module number, or null when the module or its header is missing. Any exception is logged
		/// and turns into an empty string.
		/// </summary>
		private string GetModuleName(string hexModuleNumber)
		{
			try
			{
				var taskQueue = BdTbkReader.ReadTaskQueue(_tbkServiceConfiguration.BDTbkPath, hexModuleNumber);
				var module = BdTbkReader.ReadModule(_tbkServiceConfiguration.BDTbkPath, hexModuleNumber, taskQueue);

				TbkConverter.GetProject(taskQueue, module);
				return module?.Header?.Name;
			}
			catch (Exception e)
			{
				NLogDebug.WriteLine(e.Message);
				NLogDebug.WriteLine(e.StackTrace);
			}

			return "";
		}

		private void mniUserSettings_Click(object sender, RoutedEventArgs e)
		{
			new UserWindow { Owner = this }.ShowDialog();
		}

		/// <summary>
		/// Nothing happens unless the current project tree agrees to close. After that, the device
		/// state is cleared and re-read even when creating the project failed. Calibration is set
		/// up only for a created project.
		/// </summary>
		private void createFromModule_Click(object sender, RoutedEventArgs e)
		{
			IProject project = null;
			if (_applicationViewModel.ProjectTreeViewModel.Close())
			{
				try
				{
					project = _projectManager.CreateNewProjectFromTemplate();
					_projectManager.SaveInitialProject(project);
					SetupProjectToUI(project);
				}
				catch (BdTbkException ex)
				{
					MessageBox.Show("Ошибка. " + ex.Message, "Ошибка при работе с БД ТБК", MessageBoxButton.OK,
						MessageBoxImage.Exclamation);
				}
				catch (Exception exception)
				{
					MessageBox.Show("Ошибка. " + exception.Message, "Ошибка", MessageBoxButton.OK,
						MessageBoxImage.Exclamation);
				}

				_deviceContext.GetDeviceState().Clean();
				RefreshDeviceStateCommand.Execute(null);
				DeviceUtilsService.UpdateSerial(_deviceContext);
				if (project != null)
				{
					_applicationViewModel.SetCalibration(_deviceContext, CurrentDataTransfer, ((Project)project).ModuleName);
				}
			}
		}

		/// <summary>
		/// Like createFromModule_Click, but the device state is filled from the opened project's
		/// stored parameters instead of being re-read from the device.
		/// </summary>
		private void openProject_Click(object sender, RoutedEventArgs e)
		{
			IProject project = null;
			if (_applicationViewModel.ProjectTreeViewModel.Close())
			{
				try
				{
					project = _projectManager.OpenProject();
					_projectManager.SaveInitialProject(project);
					SetupProjectToUI(project);
				}
				catch (BdTbkException ex)
				{
					MessageBox.Show("Ошибка. " + ex.Message, "Ошибка при работе с БД ТБК", MessageBoxButton.OK,
						MessageBoxImage.Exclamation);
				}
				catch (Exception exception)
				{
					MessageBox.Show("Ошибка. " + exception.Message, "Ошибка", MessageBoxButton.OK,
						MessageBoxImage.Exclamation);
				}

				LoadDataToDeviceContextFromProject(project);
				DeviceUtilsService.UpdateSerial(_deviceContext);
				if (project != null)
				{
					_applicationViewModel.SetCalibration(_deviceContext, CurrentDataTransfer, ((Project)project).ModuleName);
				}
			}
		}

		/// <summary>
		/// Fills the device state from the parameters saved in a project. The state is cleared
		/// first, so a null project leaves it empty. The "Общ наст" group gives the device date,
		/// time and interval. The "ДанАрх" group gives the current date-time and the archive start
		/// dates.
		/// </summary>
		private void LoadDataToDeviceContextFromProject(IProject project)
		{
			_deviceContext.GetDeviceState().Clean();
			if (project == null)
				return;
			// Fallback used when no date parameter is found. The year stays 0 then, and the time
			// parameter alone is ignored.
			var deviceDateTime = DateTime.Now;
			try
			{
				foreach (var group in project.ParamGroups)
				{
					if (group.ShortName == "Общ наст")
					{
						int year = 0, month = 0, day = 0, hour = 0, minute = 0, second = 0;
						foreach (var param in group.Parameters)
						{
							if (param.ShortName == "Дата" && param.Value != null)
							{
								// Bytes 3, 2 and 1 of the date parameter, each passed through
								// BcdToInt, give year, month and day. Byte 0 is not read. For
								// example, if byte 3 converts to 23, the year is 2023.
								year = 2000 + param.Value[3].BcdToInt();
								month = param.Value[2].BcdToInt();
								day = param.Value[1].BcdToInt();
							}

							if (param.ShortName == "Время" && param.Value != null)
							{
								hour = param.Value[3].BcdToInt();
								minute = param.Value[2].BcdToInt();
								second = param.Value[1].BcdToInt();
							}

							// Unlike Date and Time, this branch does not check Value for null. Any
							// exception here reaches the outer catch, which ends the whole load.
							if (param.ShortName == "Интервал")
							{
								_deviceContext.GetDeviceState().IsHaveInterval = true;
								var intervalCode = param.Value.BytesToHex();
								_deviceContext.GetDeviceState().Interval =
									IntervalTypeMethods.GetIntervalByCode(intervalCode);
							}
						}

						// A date without a time parameter yields midnight of that day, because
						// hour, minute and second start at 0.
						if (year != 0)
						{
							deviceDateTime = new DateTime(year, month, day, hour, minute, second);
						}
					}

					if (group.ShortName == "ДанАрх")
					{
						foreach (var param in group.Parameters)
						{
							// Uses whatever deviceDateTime holds when this group is reached. If
							// "Общ наст" comes later in ParamGroups, the current time is stored
							// instead. The value is set only if this group has at least one
							// parameter.
							_deviceContext.GetDeviceState().CurrentDateTime = deviceDateTime;
							if (param.ShortName == "СтДатЧас")
							{
								// Each archive start date is parsed in its own try, so one
								// unreadable value is logged and the other dates are still loaded.
								try
								{
									_deviceContext.GetDeviceState().HourArchiveStartDate =
										TbkDevice.ParseToDateTimeFormat2(param.Value);
								}
								catch (Exception exception)
								{
									NLogDebug.WriteLine(exception.Message);
									NLogDebug.WriteLine(exception.StackTrace);
								}
							}

							if (param.ShortName == "СтДатСут")
							{
								try
								{
									_deviceContext.GetDeviceState().DayArchiveStartDate =
										TbkDevice.ParseToDateTimeFormat2(param.Value);
								}
								catch (Exception exception)
								{
									NLogDebug.WriteLine(exception.Message);
									NLogDebug.WriteLine(exception.StackTrace);
								}
							}

							if (param.ShortName == "СтДатМес")
							{
								try
								{
									_deviceContext.GetDeviceState().MonthArchiveStartDate =
										TbkDevice.ParseToDateTimeFormat2(param.Value);
								}
								catch (Exception exception)
								{
									NLogDebug.WriteLine(exception.Message);
									NLogDebug.WriteLine(exception.StackTrace);
								}
							}

							if (param.ShortName == "СтДатИнт")
							{
								try
								{
									// The interval archive date comes from the combined
									// IndexArrayValue and uses format 3. The other archive dates
									// use Value with format 2.
									_deviceContext.GetDeviceState().IntervalArchiveStartDate =
										TbkDevice.ParseToDateTimeFormat3(param.IndexArrayValue.Combine());
								}
								catch (Exception exception)
								{
									NLogDebug.WriteLine(exception.Message);
									NLogDebug.WriteLine(exception.StackTrace);
								}
							}
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Marks the close as an explicit exit, so Window_Closing also logs out of the device
		/// access session.
		/// </summary>
		private void exit_Click(object sender, RoutedEventArgs e)
		{
			_logoutRequired = true;
			Close();
		}

		/// <summary>
		/// Runs only if the current project tree agrees to close. For COM and Ethernet-converter
		/// connections, identified by their description text, a port that is neither Open nor
		/// AnswerOk is reopened first. In NoAnswer, Error or Error2 it is closed before opening.
		/// </summary>
		private void createFromDevice_Click(object sender, RoutedEventArgs e)
		{
			if (_applicationViewModel.ProjectTreeViewModel.Close())
			{
				try
				{
					if (TbkSerialConfigurationViewModel != null)
					{
						if (TbkSerialConfigurationViewModel.DeviceModelType.Description == "COM порт" ||
						    TbkSerialConfigurationViewModel.DeviceModelType.Description ==
						    "Ethernet converter/GSM-модем со статическим адресом")
						{
							if (TbkSerialConfigurationViewModel.SerialUart != null &&
							    (TbkSerialConfigurationViewModel.SerialUart.CurrentStatus !=
							     ComCurrentStatus.Open && TbkSerialConfigurationViewModel.SerialUart.CurrentStatus !=
							     ComCurrentStatus.AnswerOk))
							{
								if (TbkSerialConfigurationViewModel.SerialUart
									    .CurrentStatus == ComCurrentStatus.NoAnswer ||
								    TbkSerialConfigurationViewModel.SerialUart.CurrentStatus == ComCurrentStatus.Error ||
								    TbkSerialConfigurationViewModel.SerialUart.CurrentStatus ==
								    ComCurrentStatus.Error2)
								{
									TbkSerialConfigurationViewModel.ComPortCloseCommandAsync();
								}

								TbkSerialConfigurationViewModel.ComPortOpenCommandAsync();
							}
						}
					}

					// Project creation is started only when the connection reports itself usable.
					// Otherwise the connection status text is shown, or a fallback message when
					// there is no status.
					if (TbkSerialConfigurationViewModel != null && TbkSerialConfigurationViewModel.isOk())
					{
						CreateNewProjectFromDeviceCommand.Execute(null);
					}
					else
					{
						MessageBox.Show(TbkSerialConfigurationViewModel?.CurrentStatus?.Text ??
						                "Не удалось получить статус соединения.", "Не получилось создать проект",
							MessageBoxButton.OK);
					}
				}
				catch (DeviceCommunicationException)
				{
					MessageBox.Show(
						"Не получилось создать проект из подключенного прибора. Проверьте подключение устройства.",
						"Не получилось создать проект", MessageBoxButton.OK);
				}
				catch (BdTbkPathException ex)
				{
					MessageBox.Show("Ошибка. " + ex.Message, "Ошибка при работе с БД ТБК", MessageBoxButton.OK,
						MessageBoxImage.Exclamation);
				}
				catch (Exception exception)
				{
					MessageBox.Show("Ошибка. " + exception.Message, "Ошибка", MessageBoxButton.OK,
						MessageBoxImage.Exclamation);
				}
			}
		}

		/// <summary>
		/// Shows a project in the tree. A null project is ignored. A new tree view model is built
		/// only when the shown project is a different object. The same project only gets its filter
		/// reapplied. In both cases the tabs are rebuilt and the Project tab is selected.
		/// </summary>
		private void SetupProjectToUI(IProject project)
		{
			if (project != null)
			{
				if ((_applicationViewModel.ProjectTreeViewModel == null ||
				     _applicationViewModel.ProjectTreeViewModel.GetProject() != project))
				{
					_applicationViewModel.ProjectTreeViewModel = new ProjectTreeViewModel(project, _deviceContext, _projectManager);

					_applicationViewModel.ProjectTreeViewModel.ParamsDetailsViewModel.AdditionalPartsNeeded =
						_tbkServiceConfiguration.AdditionalWindowsNeeded;

					// The anonymous handler is attached to each new tree view model, so the index
					// editor opens from whichever one is current.
					_applicationViewModel.ProjectTreeViewModel.ParamsDetailsViewModel.OnEditIndexParam +=
						delegate(object s, IValueParam arg) { OnEditIndexParam(arg); };
					projectTreeControl.SetupFilter(_applicationViewModel.ProjectTreeViewModel);
					projectTreeControl.SetupDataContext(_applicationViewModel.ProjectTreeViewModel);
					_applicationViewModel.ProjectTreeViewModel.SetupFilter(projectTreeControl.TaskTreeView);
					_applicationViewModel.ProjectTreeViewModel.SetupOwnerWindow(this);
				}
				else
				{
					projectTreeControl.SetupFilter(_applicationViewModel.ProjectTreeViewModel);
				}

				projectTreeControl.SetupTabs(_applicationViewModel.ProjectTreeViewModel);
				tabControl.SelectedIndex = ProjectTab.TabIndex;
				tabControl.SelectedItem = ProjectTab;
				ProjectTab.IsSelected = true;
			}
		}

		/// <summary>
		/// Only ValueParam instances open the index parameter editor. Any other IValueParam is
		/// ignored.
		/// </summary>
		private void OnEditIndexParam(IValueParam param)
		{
			if (param is ValueParam)
			{
				Window window = new IndexParamsView(new IndexParamViewModel(new IndexParamListModel(param),
					_deviceContext, _applicationViewModel.ProjectTreeViewModel.GetProject()));
				window.Owner = this;
				window.ShowDialog();
			}
		}

		/// <summary>
		/// Saves whatever project the tree currently holds, which may be null when nothing is open.
		/// </summary>
		private void saveProject_Click(object sender, RoutedEventArgs e)
		{
			_projectManager.SaveProject(_applicationViewModel.ProjectTreeViewModel.GetProject());
		}

		private void saveWorkspace_Click(object sender, RoutedEventArgs e)
		{
			_projectManager.SaveWorkspace(_applicationViewModel.ProjectTreeViewModel.GetProject());
		}

		/// <summary>
		/// When connected and the device answers, the device is switched to User level. The tree
		/// filter becomes User in every case, including when the port is closed.
		/// </summary>
		private void mniUserLevel1_Click(object sender, RoutedEventArgs e)
		{
			if (TbkSerialConfigurationViewModel.isOk())
			{
				var tbkDevice = new TbkDevice(CurrentDataTransfer);
                
				if (tbkDevice.CommunicationTest())
					ServiceResolver.GetInstance().TbkDeviceAccessManager.ChangeLevel(tbkDevice, ParamAccessType.User);
				else
					MessageBox.Show("Прибор не отвечает", "Смена доступа на приборе не подтверждена",
						MessageBoxButton.OK);
			}

			_applicationViewModel.SetFilterLevel(ParamAccessType.User, projectTreeControl.TaskTreeView);
		}

		/// <summary>
		/// The Installer filter is applied only when the device confirmed the level change. In
		/// every other case, including a closed port, the filter falls back to User.
		/// </summary>
		private void mniUserLevel2_Click(object sender, RoutedEventArgs e)
		{
			var isChanged = false;
			if (TbkSerialConfigurationViewModel.isOk())
			{
				var tbkDevice = new TbkDevice(CurrentDataTransfer);
				if (tbkDevice.CommunicationTest())
				{
					isChanged = ServiceResolver.GetInstance().TbkDeviceAccessManager
						.ChangeLevel(tbkDevice, ParamAccessType.Installer);
					if (isChanged)
					{
						MessageBox.Show("Доступ наладчика получен", "Доступ наладчика получен",
							MessageBoxButton.OK);
					}
					else
					{
						MessageBox.Show("Доступ наладчика НЕ получен", "Доступ наладчика не получен",
							MessageBoxButton.OK);
					}
				}
				else
					MessageBox.Show("Прибор не отвечает", "Смена доступа на приборе не подтверждена",
						MessageBoxButton.OK);
			}

			if (isChanged)
				_applicationViewModel.SetFilterLevel(ParamAccessType.Installer, projectTreeControl.TaskTreeView);
			else
				_applicationViewModel.SetFilterLevel(ParamAccessType.User, projectTreeControl.TaskTreeView);
		}

		/// <summary>
		/// Factory level is requested on the device only when the connection is usable. If it is
		/// not, a warning is shown only when the open project is already filtered at Factory. The
		/// final filter depends solely on CheckUser, not on the device's answer.
		/// </summary>
		private void mniUserLevel3_Click(object sender, RoutedEventArgs e)
		{
			if (TbkSerialConfigurationViewModel.isOk())
			{
				var tbkDevice = new TbkDevice(CurrentDataTransfer);
				if (tbkDevice.CommunicationTest())
				{
					if (ServiceResolver.GetInstance().TbkDeviceAccessManager.ChangeLevel(
						tbkDevice, ParamAccessType.Factory))
						MessageBox.Show("Заводской доступ получен", "Заводской доступ получен",
							MessageBoxButton.OK, MessageBoxImage.Information);
					else
					{
						MessageBox.Show("Заводской доступ НЕ получен", "Заводской доступ не получен",
							MessageBoxButton.OK, MessageBoxImage.Warning);
					}
				}
				else
					MessageBox.Show("Прибор не отвечает", "Смена доступа на приборе не подтверждена",
						MessageBoxButton.OK, MessageBoxImage.Warning);
			}
			else if (((Project)_applicationViewModel.ProjectTreeViewModel.GetProject())?.ParamAccessFilter ==
			         ParamAccessType.Factory)
			{
				MessageBox.Show(
					"Для получения заводского доступа на приборе, подключите прибор и откройте порт.",
					"Смена доступа на приборе не подтверждена",
					MessageBoxButton.OK, MessageBoxImage.Warning);
			}

			if (ServiceResolver.GetInstance().TbkDeviceAccessManager.CheckUser())
				_applicationViewModel.SetFilterLevel(ParamAccessType.Factory, projectTreeControl.TaskTreeView);
		}

		/// <summary>
		/// Debug read: reads the value at the address typed in tbAddressForRead and shows it as
		/// hex.
		/// </summary>
		private void BtnReadParamFromTbk_OnClick(object sender, RoutedEventArgs e)
		{
			var tbkDevice = new TbkDevice(CurrentDataTransfer);
			tbReadingValue.Text = tbkDevice.ReadValue(tbAddressForRead.Text).BytesToHex();
		}

		/// <summary>
		/// Debug write. Each successful write appends "OK" to the button caption, so repeated
		/// successes accumulate as "OKOK" and so on.
		/// </summary>
		private void btnWriteParamToTbk_Click(object sender, RoutedEventArgs e)
		{
			var tbkDevice = new TbkDevice(CurrentDataTransfer);
			if (tbkDevice.WriteValue(tbAddressForWrite.Text, tbValueForWrite.Text))
			{
				btnWriteParamToTbk.Content += "OK";
			}
		}

		/// <summary>
		/// byte.Parse throws FormatException or OverflowException for text that is not a number
		/// from 0 to 255, and nothing here catches it.
		/// </summary>
		private void BtnChangeLevelTbk_OnClick(object sender, RoutedEventArgs e)
		{
			var tbkDevice = new TbkDevice(CurrentDataTransfer);
			if (tbkDevice.ChangeLevel(byte.Parse(tbLevelName.Text)))
			{
				btnChangeLevelTbk.Content += "OK";
			}
		}

		private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// SelectionChanged also bubbles up from the lists and tabs inside the pages; only a
			// change of this tab control's page clears the calibration.
			if (e.Source == tabControl && _applicationViewModel.CalibrationControlViewModel != null)
			{
				_applicationViewModel.ClearCallibration();
			}
		}

		/// <summary>
		/// The application view model decides whether closing may go ahead, and a refusal cancels
		/// it. The transfer is closed and logout runs only when closing goes ahead. The filter is
		/// reset to User even when closing is cancelled.
		/// </summary>
		private void Window_Closing(object sender, CancelEventArgs e)
		{
			var closed = _applicationViewModel.Close();
			if (closed)
			{
				CurrentDataTransfer.Close();
			}

			if (closed && _logoutRequired)
			{
				TbkDeviceAccessManager.GetInstance().Logout();
			}

			_applicationViewModel.SetFilterLevel(ParamAccessType.User, projectTreeControl.TaskTreeView);
			e.Cancel = !closed;
		}

		/// <summary>
		/// The connection is reopened the same way as in createFromDevice_Click. Connection errors
		/// are only reported, and the export dialog opens regardless.
		/// </summary>
		private void Export_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (TbkSerialConfigurationViewModel != null)
				{
					if (TbkSerialConfigurationViewModel.DeviceModelType.Description == "COM порт" ||
					    TbkSerialConfigurationViewModel.DeviceModelType.Description ==
					    "Ethernet converter/GSM-модем со статическим адресом")
					{
						if (TbkSerialConfigurationViewModel.SerialUart != null &&
						    (TbkSerialConfigurationViewModel.SerialUart.CurrentStatus !=
						     ComCurrentStatus.Open && TbkSerialConfigurationViewModel.SerialUart.CurrentStatus !=
						     ComCurrentStatus.AnswerOk))
						{
							if (TbkSerialConfigurationViewModel.SerialUart
								    .CurrentStatus == ComCurrentStatus.NoAnswer ||
							    TbkSerialConfigurationViewModel.SerialUart.CurrentStatus ==
							    ComCurrentStatus.Error ||
							    TbkSerialConfigurationViewModel.SerialUart.CurrentStatus == ComCurrentStatus.Error2)
							{
								TbkSerialConfigurationViewModel.ComPortCloseCommandAsync();
							}

							TbkSerialConfigurationViewModel.ComPortOpenCommandAsync();
						}
					}
				}
			}
			catch (DeviceCommunicationException)
			{
				MessageBox.Show(
					"Не получилось связаться с подключенным прибором. Проверьте подключение устройства.",
					"Не получилось установить связь",
					MessageBoxButton.OK);
			}
			catch (BdTbkPathException ex)
			{
				MessageBox.Show("Ошибка. " + ex.Message, "Ошибка при работе с БД ТБК", MessageBoxButton.OK,
					MessageBoxImage.Exclamation);
			}
			catch (Exception exception)
			{
				MessageBox.Show("Ошибка. " + exception.Message, "Ошибка", MessageBoxButton.OK,
					MessageBoxImage.Exclamation);
			}

			// The form is passed to its own view model and also used as its DataContext.
			var confirmationWindow = new ExportForm();
			confirmationWindow.ExportViewModel = new ExportViewModel(_deviceContext,
				(Project)_applicationViewModel.ProjectTreeViewModel.GetProject(), confirmationWindow);
			confirmationWindow.DataContext = confirmationWindow.ExportViewModel;
			confirmationWindow.Owner = this;
			try
			{
				// Exceptions thrown while the dialog is shown are logged and not rethrown, so the
				// status check below still runs.
				confirmationWindow.ShowDialog();
			}
			catch (Exception ex)
			{
				NLogDebug.WriteLine(ex.Message);
				NLogDebug.WriteLine(ex.StackTrace);
			}

			// NeverStarted means nothing was exported. Otherwise an empty initial project is recorded
			// first, then the exported project is opened and shown with the current access level.
			if (confirmationWindow.ExportViewModel.ProcessStatus != ProcessStatus.NeverStarted)
			{
				var exportedProject = confirmationWindow.ExportViewModel.ExportedProject;
				_projectManager.SaveInitialProject(
					new Project(new List<IParamGroup>(),
						""));
				_projectManager.OpenProject(exportedProject);
				exportedProject.ParamAccessFilter =
					_tbkDeviceAccessManager.CurrentAccessType;
				SetupProjectToUI(exportedProject);
			}
		}

		/// <summary>
		/// Without an open project, or with one that has no module name, an empty project is
		/// recorded as initial and the user opens a project to import into. Otherwise the current
		/// project is used. The same project is passed twice to the import view model.
		/// </summary>
		private void Import_Click(object sender, RoutedEventArgs e)
		{
			var project = (Project)_applicationViewModel.ProjectTreeViewModel.GetProject();
			Project projectCopy;
			if (project == null || project.ModuleName == null)
			{
				_projectManager.SaveInitialProject(
					new Project(new List<IParamGroup>(), ""));
				projectCopy = (Project)_projectManager.OpenProject();
				SetupProjectToUI(projectCopy);
			}
			else
			{
				projectCopy = project;
			}

			// Stays null when the user opened nothing, and then no import form is shown.
			if (projectCopy != null)
			{
				var importForm = new ImportForm();
				var projCopy = projectCopy;
				importForm.ImportViewModel =
					new ImportViewModel(projectCopy, _deviceContext, projCopy);
				importForm.ImportViewModel.SetupView(importForm);
				importForm.DataContext = importForm.ImportViewModel;
				importForm.Owner = this;
				importForm.ShowDialog();
				// As with export, NeverStarted means no import happened. Otherwise the imported
				// project is recorded, opened, given the current access level and shown.
				if (importForm.ImportViewModel.ProcessStatus != ProcessStatus.NeverStarted)
				{
					_projectManager.SaveInitialProject(importForm.ImportViewModel.ImportedProject);
					_projectManager.OpenProject(importForm.ImportViewModel.ImportedProject);
					importForm.ImportViewModel.ImportedProject.ParamAccessFilter =
						_tbkDeviceAccessManager.CurrentAccessType;
					SetupProjectToUI(importForm.ImportViewModel.ImportedProject);
				}
			}
		}

		/// <summary>
		/// Only a project with a module name can be used. The window is shown modeless and without
		/// an owner.
		/// </summary>
		private void mniDebugWelnolinTemplateDownload_Click(object sender, RoutedEventArgs e)
		{
			var project = (Project)_applicationViewModel.ProjectTreeViewModel.GetProject();
			if (project?.ModuleName != null)
			{
				var window = new ModuleTemplateDownloadWindow(project);
				window.Show();
			}
		}

		private void mniAbouut_Click(object sender, RoutedEventArgs e)
		{
			var additionalInfo = new AboutWindow();
			additionalInfo.ShowDialog();
		}

		/// <summary>
		/// Toggles the extra detail panels of the current tree and stores the new value, so later
		/// tree view models start with it.
		/// </summary>
		private void mniShowAdditionalWindows_Click(object sender, RoutedEventArgs e)
		{
			_applicationViewModel.ProjectTreeViewModel.ParamsDetailsViewModel.AdditionalPartsNeeded =
				!_applicationViewModel.ProjectTreeViewModel.ParamsDetailsViewModel.AdditionalPartsNeeded;
			_tbkServiceConfiguration.AdditionalWindowsNeeded =
				_applicationViewModel.ProjectTreeViewModel.ParamsDetailsViewModel.AdditionalPartsNeeded;
		}
	}
}
