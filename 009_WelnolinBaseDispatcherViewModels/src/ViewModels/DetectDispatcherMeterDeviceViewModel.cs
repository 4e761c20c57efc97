/*
 * Runs a COM-port search for meter modules, shows its progress and status text, lists the modules
 * it found matched against the meter repository, and hands the selected ones on by raising events.
 * The Lite and Full commands are given CheckExistPorts, which checks for ports and creates a new
 * AutoDetectTbkCom. The search methods use that instance: they start the progress timer, run the
 * detection, stop the timer and rebuild DetectedMeterDevices. InitiatePolling then raises
 * OnCreatePoint for selected devices missing from the database, or OnPollingStart when every
 * selected device is known.
 */
using Welnolin.Base.Dispatcher.IRepositories;
using Welnolin.M2M.Base.DataTransfers;
using Welnolin.M2M.Base.DataTransfers.Exceptions;
using Welnolin.M2M.Tbk.ArchiveProtocols.Tbk.Configuration;
using Welnolin.M2M.Tbk.AutoDetect;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;
using Welnolin.M2M.Base.DataTransfers.ViewModels;
using Welnolin.WpfCommon.MVVM;
using Welnolin.WpfCommon.Tools;
using Welnolin.Base.Dispatcher.ViewModels.DTO;

namespace Welnolin.Base.Dispatcher.ViewModels.ViewModels
{
    public class DetectDispatcherMeterDeviceViewModel : IDataExchangeConfigurationViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null until CheckExistPorts first succeeds, and is replaced by a new instance on
        /// each later successful check; Stop and the status handler test it for null before use.
        /// </summary>
        private AutoDetectTbkCom _autoDetectTbkCom = null;
        /// <summary>
        /// Обнгаржуенные модули
        /// </summary>
        private ObservableCollection<DetectedDispatcherMeterDeviceModel> _detectedMeterDevices = new ObservableCollection<DetectedDispatcherMeterDeviceModel>();
        /// <summary>
        /// Текущий статус
        /// </summary>
        private string _currentDetectStatus;
        /// <summary>
        /// Режим быстрого поиска
        /// </summary>
        private bool _isLite = true;
        /// <summary>
        /// Опрос СЕЙЧАС не идет
        /// </summary>
        private bool _isNotDetectNow = true;

        #region Репозитории
        /// <summary>
        /// Queried once per detected serial number in FillMeterIfDeviceExistsInDB.
        /// </summary>
        public readonly IMeterRepository
            MeterRepository;
        public readonly IAddressRepository
            AddressRepository;
        #endregion

        #region Прогрессбар
        /// <summary>
        /// Estimated total returned by GetRequiredTime for the current mode and used as the divisor
        /// in timer_Tick; zero keeps the bar at 0.
        /// </summary>
        private double _progresbarAllTime;
        private double _progressPercentage;
        #endregion

        /// <summary>
        /// Builds the commands and the progress timer but does not start the timer; no search runs
        /// until a command executes.
        /// </summary>
        public DetectDispatcherMeterDeviceViewModel(
            Uart serialUart,
            IMeterRepository meterRepository,
            IAddressRepository addressRepository)
        {
            _serialUart = serialUart;
            MeterRepository = meterRepository;
            AddressRepository = addressRepository;
            InitCommands();
            InitProgresbarTimer();
        }

        #region Команды
        public AsyncCommand FindMeterDeviceLiteCommand { get; set; }
        public AsyncCommand FindMeterDeviceFullCommand { get; set; }
        public AsyncCommand FindMeterDeviceStopCommand { get; set; }
        public RelayCommand StartPollingCommand { get; set; }
        #endregion

        #region Поля
        /// <summary>
        /// Устройство выбранное для опроса
        /// </summary>
        public DetectedDispatcherMeterDeviceModel SelectedDetectedMeterDevice { get; set; }
        /// <summary>
        /// Процент выполнения для прогрессбара
        /// </summary>
        public double ProgressPercentage
        {
            get { return _progressPercentage; }
            set
            {
                _progressPercentage = value;
                OnPropertyChanged(nameof(ProgressPercentage));
            }
        }
        /// <summary>
        /// Действие по определению назавния модуля из базы константного ПО
        /// </summary>
        public string ModuleNameAction(string moduleCode)
        {
            // Looks up the module code in the supported-module list and returns an empty string
            // when the code is not found; the search methods pass this method to the detector as
            // its ModuleNameAction.
            var ok = Tbk100SupportedModules.GetConfigurationList(moduleCode);
            if (ok != null)
            {
                return ok.ModuleDescription;
            }
            return "";
        }
        /// <summary>
        /// Обнаружанные модули
        /// </summary>
        public ObservableCollection<DetectedDispatcherMeterDeviceModel> DetectedMeterDevices
        {
            get { return _detectedMeterDevices; }
            set
            {
                _detectedMeterDevices = value;
                OnPropertyChanged(nameof(DetectedMeterDevices));
            }
        }

        public string CurrentStatusText
        {
            get { return _currentDetectStatus; }
            set
            {
                _currentDetectStatus = value;
                OnPropertyChanged(nameof(CurrentStatusText));
            }
        }
        #endregion

        #region Вычисляемые поля
        /// <summary>
        /// Опрос СЕЙЧАС не идет
        /// </summary>
        public bool IsNotDetectNow
        {
            // IsNotDetectNow and IsDetectNow share this one field, so each setter raises
            // PropertyChanged for both names to keep bindings to either property in step.
            get { return _isNotDetectNow; }
            set
            {
                _isNotDetectNow = value;
                OnPropertyChanged(nameof(IsNotDetectNow));
                OnPropertyChanged(nameof(IsDetectNow));
            }
        }
        /// <summary>
        /// Опрос сейчас идет
        /// </summary>
        public bool IsDetectNow
        {
            get { return !_isNotDetectNow; }
            set
            {
                _isNotDetectNow = !value;
                OnPropertyChanged(nameof(IsDetectNow));
                OnPropertyChanged(nameof(IsNotDetectNow));
            }
        }
        /// <summary>
        /// Предоставляет список выбранных устройств для подключения
        /// </summary>
        public List<DetectedDispatcherMeterDeviceModel> GetSelectedMeterDevices
        {
            get
            {
                // Builds a new list on every read, so later changes to the collection are not
                // reflected in a list already returned.
                return DetectedMeterDevices.Where(d => d.Selected).ToList();
            }
        }
        #endregion

        #region Вызываемые события
        public event EventHandler OnCreatePoint;
        public event EventHandler OnPollingStart;
        #endregion

        #region События производимые
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #region Определения по которым точка учета создана правильно
        /// <summary>
        /// True when any device was found, whether or not it is selected.
        /// </summary>
        public bool isOk()
        {
            return DetectedMeterDevices.Count > 0;
        }
        /// <summary>
        /// Есть ли обнаруженный модуль для создания точки учета
        /// </summary>
        public void ThrowIfDataTransferInvalid()
        {
            // Same condition as isOk, but reports failure by throwing instead of returning false.
            if (DetectedMeterDevices.Count == 0)
            {
                throw new DataTransferInvalidException("Устройства не найдены");
            }
        }
        #endregion

        #region Окно
        private Window _window;
        // parent Window
        public void SetWindow(Window detectMeterDeviceWindow)
        {
            _window = detectMeterDeviceWindow;
        }
        #endregion
        #region Прогрессбар
        private DispatcherTimer timer;
        private readonly Uart _serialUart;
        /// <summary>
        /// Инициализация Таймера
        /// </summary>
        private void InitProgresbarTimer()
        {
            // Ticks every 100 ms once started by StartProgressbar; FinishProgresbar and both stop
            // paths halt it.
            timer = new DispatcherTimer();
            timer.Tick += new EventHandler(timer_Tick);
            timer.Interval = new TimeSpan(0, 0, 0, 0, 100);
        }
        /// <summary>
        /// Событие тика 
        /// </summary>
        private void timer_Tick(
            object sender,
            EventArgs e)
        {
            // The bar only moves while a search is flagged as running, so a stopped search freezes
            // it even if the timer is still ticking.
            if (IsDetectNow)
            {
                if (_progresbarAllTime != 0)
                {
                    // Each tick adds 100 × 200 / _progresbarAllTime; with an estimate of 20000 the
                    // step is 1.0, so the bar takes about 80 ticks to reach 80.
                    var timePercent = ProgressPercentage + 100.0 * (200.0 / _progresbarAllTime);
                    // Linear growth is allowed only up to 80; past that point the bar creeps
                    // toward 100 without reaching it, leaving the jump to 100 to FinishProgresbar.
                    if (timePercent < 80)
                    {
                        ProgressPercentage = timePercent;
                    }
                    else
                    {
                        // Closes one twentieth of the remaining gap, e.g. 80 → 81 → 81.95, so the
                        // bar slows down when detection takes longer than estimated.
                        ProgressPercentage = ProgressPercentage + (100.0 - ProgressPercentage) / 20;
                    }
                }
                else
                {
                    ProgressPercentage = 0;
                }
            }
        }
        #endregion

        public void AutoDetect()
        {
            // Starts a search in lite mode through the command, so the command's port check still
            // applies.
            FindMeterDeviceLiteCommand.Execute(null);
        }

        /// <summary>
        /// Инициализация рабочих команд
        /// </summary>
        private void InitCommands()
        {
            FindMeterDeviceLiteCommand = new AsyncCommand(
                FindMeterDeviceCommandLiteAsync,
                CanExecute,
                null,
                CheckExistPorts
                );
            FindMeterDeviceFullCommand = new AsyncCommand(
                FindMeterDeviceCommandFullAsync, 
                CanExecute,
                null,
                CheckExistPorts
                );
            // Gets no port-check delegate, unlike the two search commands.
            FindMeterDeviceStopCommand = new AsyncCommand(
                FindMeterDeviceCommandStopAsync,
                CanExecute
                );
            StartPollingCommand = new RelayCommand(
                ExecuteStartPollingCommand,
                CanExecuteStartPolling
                );
        }

        #region Запустить опрос
        /// <summary>
        /// Начать опрос
        /// </summary>
        private void ExecuteStartPollingCommand(object obj)
        {
            InitiatePolling();
        }

        /// <summary>
        /// начать опрос
        /// </summary>
        public void InitiatePolling()
        {
            // Same filter as GetSelectedMeterDevices.
            var selectedMeterDevices = DetectedMeterDevices.Where(d => d.Selected).ToList();

            InitiatePolling(selectedMeterDevices);
        }
        /// <summary>
        /// начать опрос используя отдельные устройства
        /// </summary>
        public void InitiatePolling(List<DetectedDispatcherMeterDeviceModel> selectedMeterDevices)
        {
            // With nothing selected, the user is told to select a device and no event is raised.
            if (!selectedMeterDevices.Any())
            {
                DialogShower.ShowInfoOk("Для опроса нужно выбрать устройство");
                return;
            }
            // Devices with no matching meter record; these must be created before polling.
            var noExistDevices = selectedMeterDevices.Where(d => !d.IsExistInDB).ToList();
            if (noExistDevices.Count >0)
            {
                // The text depends on the count: for several devices only the number is shown, and
                // for one device its serial number.
                var answer = DialogShower.ShowInfoYesNo(noExistDevices.Count>1? $"Количество несуществующих устройств - {noExistDevices.Count}, вы хотите указать адрес устройств сейчас? Это можно будет сделать позже." :
                    $"Устройство с номером '{noExistDevices[0].SerialNumber}' не существует, вы хотите указать адрес устройства сейчас? Это можно будет сделать позже.");
                // Yes and No both raise OnCreatePoint and differ only in IsNeedToCreateAddressNow;
                // any other dialog result raises nothing.
                if (answer == MessageBoxResult.Yes)
                {
                    //Вызываем событие создания точки PollingViewModel
                    OnCreatePoint?.Invoke(this, new CreateDispatcherDeviceEventArgs
                    {
                        IsNeedToCreateAddressNow = true,
                        SelectedDevices = noExistDevices
                    });
                }
                else if(answer== MessageBoxResult.No)
                {
                    //Вызываем событие создания точки PollingViewModel
                    OnCreatePoint?.Invoke(this, new CreateDispatcherDeviceEventArgs
                    {
                        IsNeedToCreateAddressNow = false,
                        SelectedDevices = noExistDevices
                    });
                }
                // Once any selected device is unknown, OnPollingStart is not raised, even for the
                // selected devices that do exist.
                return;
            }
            //Вызываем событие начала опроса PollingViewModel
            OnPollingStart?.Invoke(this, EventArgs.Empty);
        }
        private bool CanExecuteStartPolling(object arg)
        {
            // Polling is offered only while no search is running and at least one row is selected.
            return DetectedMeterDevices.Any(d => d.Selected) && IsNotDetectNow;
        }
        #endregion
        public bool CheckExistPorts()
        {
            ProgressPercentage = 0;
            // A static check for any COM port at all runs first, then an instance check for ports
            // that are free.
            if (!AutoDetectTbkCom.ExistComPorts)
            {
                System.Windows.MessageBox.Show("Нет COM портов для поиска", "Поиск не выполнен", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            // Creates a new detector on each check, which replaces the previous one.
            _autoDetectTbkCom = new AutoDetectTbkCom(_serialUart);
            if (!_autoDetectTbkCom.ExistAvailableComPorts)
            {
                System.Windows.MessageBox.Show("Нет свободных COM портов для поиска", "Поиск не выполнен", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            return true;
        }
        #region Выполнение команды
        /// <summary>
        /// Найти устройства
        /// </summary>
        private void FindMeterDeviceCommandLiteAsync()
        {
            // Set before StartProgressbar, because StartProgressbar reads it to get the time
            // estimate.
            _isLite = true;
            // Uses _autoDetectTbkCom, so the detector created by CheckExistPorts must already
            // exist.
            StartProgressbar();
            IsNotDetectNow = false;
            _autoDetectTbkCom.ModuleNameAction = ModuleNameAction;
            // Status text reaches CurrentStatusText through this handler.
            _autoDetectTbkCom.CurrentStatusDetectEventHandler += AutoDetectTbkCom_CurrentStatusDetectEventHandler;
            // The flag selects the quick scan; in the full search the same call gets false.
            _autoDetectTbkCom.StartDetectTbkCom(true);
            // Runs only after StartDetectTbkCom returns, so the running flag, the final 100
            // percent and the list rebuild all follow the end of detection.
            IsNotDetectNow = true;
            FinishProgresbar();
            RefreshDetectedDevicesList();
        }
        /// <summary>
        /// Подробный поиск устройств
        /// </summary>
        private void FindMeterDeviceCommandFullAsync()
        {
            _isLite = false;
            StartProgressbar();
            IsNotDetectNow = false;
            _autoDetectTbkCom.ModuleNameAction = ModuleNameAction;
            // Status text reaches CurrentStatusText through this handler.
            _autoDetectTbkCom.CurrentStatusDetectEventHandler += AutoDetectTbkCom_CurrentStatusDetectEventHandler;
            _autoDetectTbkCom.StartDetectTbkCom(false);
            IsNotDetectNow = true;
            FinishProgresbar();
            RefreshDetectedDevicesList();
        }

        /// <summary>
        /// Заполняет обнаруженные приборы Meter базы данных
        /// </summary>
        /// <param name="detectedMeterDevices"></param>
        /// <returns></returns>
        private List<DetectedDispatcherMeterDeviceModel> FillMeterIfDeviceExistsInDB(List<DetectedDispatcherMeterDeviceModel> detectedMeterDevices)
        {
            // One detected device can give several rows: one per meter record with its serial
            // number. Two matching records give two rows, each with Meter set, IsExistInDB true
            // and Selected false.
            var newDetectedMeterDevices = new List<DetectedDispatcherMeterDeviceModel>();
            foreach (var d in detectedMeterDevices)
            {
                var existDevice = MeterRepository.FindAllBySerialNumberWithAddressAndDevice(d.SerialNumber);
                if (existDevice.Count > 0)
                {
                    for (int i= 0; i<existDevice.Count;i++)
                    {
                        var ed = existDevice[i];
                        newDetectedMeterDevices.Add(new DetectedDispatcherMeterDeviceModel
                        {
                            Address = (ed.Address == null ? "Адрес не найден" : ed.Address.FullName) + " " + ed.Description,
                            ComPortName = d.ComPortName,
                            ComSpeed = d.ComSpeed,
                            DeviceAddress = d.DeviceAddress,
                            Meter = existDevice[i],
                            IsExistInDB = true,
                            ModuleHex = d.ModuleHex,
                            Series = d.Series,
                            Selected = false,
                            ModuleName = d.ModuleName,
                            SerialNumber = d.SerialNumber
                        });
                    }
                    continue;
                }
                
                
                // A device with no record is kept as the same object: its Address is changed to
                // fixed text plus its description, and IsExistInDB keeps its incoming value.
                d.Address = "Неизвестный прибор " + d.Description;
                newDetectedMeterDevices.Add(d);
            }
            return newDetectedMeterDevices;
        }
        /// <summary>
        /// Остановка по таймеру
        /// </summary>
        private void FinishProgresbar()
        {
            // Stops the timer first, so no later tick overwrites the final 100.
            timer.Stop();
            ProgressPercentage = 100;
        }
        /// <summary>
        /// Запуск таймера по формуле
        /// </summary>
        private void StartProgressbar()
        {
            // The estimate is taken before the bar is reset and the timer started, so the first
            // tick already has its divisor.
            _progresbarAllTime = _autoDetectTbkCom.GetRequiredTime(_isLite);
            ProgressPercentage = 0;
            timer.Start();
        }
        /// <summary>
        /// Освежает список найденных устройств
        /// </summary>
        public void RefreshDetectedDevicesList()
        {
            ObservableCollection<DetectedMeterDeviceModel> dMeters =
                _autoDetectTbkCom.DetectedMeterDevices;
            // Captured before the collection is cleared, so the user's selection can be carried
            // over to the rebuilt rows.
            var previouslySelectedDevices = DetectedMeterDevices.Where(d => d.Selected).ToList();

            var detectedMeterDevices = ConvertToDispatcherModels(dMeters);

            detectedMeterDevices = FillMeterIfDeviceExistsInDB(detectedMeterDevices);
            
            // The bound collection is cleared and refilled through the application dispatcher, so
            // the change runs on the UI thread.
            Application.Current.Dispatcher.Invoke((() => {
                DetectedMeterDevices.Clear();
                foreach(var detectedMeterDevice in detectedMeterDevices)
                {
                    // A previously selected row without a Meter reselects every new row with the
                    // same serial number. A row with a Meter reselects only rows whose Meter
                    // compares equal with == and whose serial number matches.
                    if(
                        previouslySelectedDevices.Any(d=>
                        (d.Meter ==null && d.SerialNumber== detectedMeterDevice.SerialNumber) ||
                        (d.Meter == detectedMeterDevice.Meter && d.SerialNumber == detectedMeterDevice.SerialNumber)
                        ))
                    {
                        detectedMeterDevice.Selected = true;
                    }
                    DetectedMeterDevices.Add(detectedMeterDevice);
                }
            }));
        }

        private static List<DetectedDispatcherMeterDeviceModel> ConvertToDispatcherModels(ICollection<DetectedMeterDeviceModel> detectedMeterDevices)
        {
            // Wraps each base detection model in the dispatcher model through its copy
            // constructor, with no database lookup yet.
            return detectedMeterDevices.Select(d => new DetectedDispatcherMeterDeviceModel(d)).ToList();
        }

        /// <summary>
        /// Переход в режим остановки выполнения команды
        /// </summary>
        private void FindMeterDeviceCommandStopAsync()
        {
            // Only asks the running detection to stop. The running flag and the timer are reset at
            // once, without waiting for the detection call to return.
            _autoDetectTbkCom.IsStopNow = true;
            IsNotDetectNow = true;
            timer.Stop();
        }
        /// <summary>
        /// Событие автоопределения состояния опроса
        /// </summary>
        private void AutoDetectTbkCom_CurrentStatusDetectEventHandler
            (object sender, EventArgs e)
        {
            // Reads the status from the current detector field rather than from the sender.
            if (_autoDetectTbkCom != null)
            {
                CurrentStatusText = _autoDetectTbkCom?.CurrentStatusDetect;
            }
        }

        /// <summary>
        /// Both overloads always allow execution; the search and stop commands are given these
        /// overloads.
        /// </summary>
        private bool CanExecute(object obj)
        {
            return true;
        }

        private bool CanExecute()
        {
            return true;
        }

        /// <summary>
        /// Остановка опроса
        /// </summary>
        public void Stop()
        {
            // Unlike FindMeterDeviceCommandStopAsync, this tolerates a missing detector and leaves
            // IsNotDetectNow unchanged.
            if (_autoDetectTbkCom != null)
            {
                _autoDetectTbkCom.IsStopNow = true;
            }
            timer.Stop();
        }
        #endregion

    }
}
