/*
 * Edits an address, a data-transfer device and a meter together on one form, and writes them
 * through three repositories. Construction loads all records into pick lists, builds the edited
 * objects from the passed entities, fills configuration defaults, takes deep-cloned snapshots of
 * the result, then creates the commands. Save converts the DTOs back to entity fields, validates
 * them, compares them with the snapshots and writes only what changed. The address is written
 * first so its id can go to the device and meter, then the device so its id can go to the meter.
 * When only an address is passed, the form is in address-only mode and never saves a device or
 * meter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.IRepositories;
using Welnolin.Base.Dispatcher.ViewModels.DTO;
using Welnolin.Common;
using Welnolin.WpfCommon.MVVM;
using Welnolin.WpfCommon.Tools;

namespace Welnolin.Base.Dispatcher.ViewModels.ViewModels;

public class PointRegistryViewModel : INotifyPropertyChanged
{
    private readonly IAddressRepository _addressRepository;
    private readonly IDeviceRepository _deviceRepository;
    private readonly IMeterRepository _meterRepository;

    private ObservableCollection<AddressDto> _addressesList;

    private ObservableCollection<DeviceDto> _devicesList;

    private AddressDto _editedAddress;
    private DeviceDto _editedDevice;
    private MeterDto _editedMeter;

    private ObservableCollection<MeterDto> _metersList;

    /// <summary>
    /// Starts true; InitObjects sets it false only when the address is the sole non-null argument.
    /// It selects the default tab and gates device and meter saving.
    /// </summary>
    private bool _isNotOnlyAddress = true;

    private AddressDto _selectedAddress;
    private DeviceDto _selectedDevice;

    public PointRegistryViewModel(
        IAddressRepository addressRepository,
        IMeterRepository meterRepository,
        IDeviceRepository deviceRepository,
        PointRegistryViewConfiguration viewConfiguration,
        Address address, Meter meter, Device device)
    {
        ViewConfiguration = viewConfiguration;
        _addressRepository = addressRepository;
        _meterRepository = meterRepository;
        _deviceRepository = deviceRepository;

        InitPortNames();

        // InitLists must come first: InitObjects picks SelectedAddress out of AddressesList with
        // First, which throws InvalidOperationException when no entry has the address's Id.
        InitLists();
        InitObjects(address, meter, device);
        FillObjectsByConfiguration(viewConfiguration);

        // The snapshot is taken after the configuration defaults, so defaults alone do not count
        // as a change and an untouched form reports "not changed" on Save.
        SaveInitialObjects(EditedMeter, EditedAddress, EditedDevice);
        InitCommands();
    }

    /// <summary>
    /// With isCreatingFilledObject true, the snapshots are empty objects instead of the filled
    /// ones, so the prefilled values are compared against blanks on the first Save.
    /// </summary>
    public PointRegistryViewModel(IAddressRepository addressRepository, IMeterRepository meterRepository,
        IDeviceRepository deviceRepository, PointRegistryViewConfiguration viewConfiguration, Address address,
        Meter meter, Device device, bool isCreatingFilledObject)
    {
        ViewConfiguration = viewConfiguration;
        _addressRepository = addressRepository;
        _meterRepository = meterRepository;
        _deviceRepository = deviceRepository;

        InitPortNames();
        InitLists();
        InitObjects(address, meter, device);
        FillObjectsByConfiguration(viewConfiguration);

        if (!isCreatingFilledObject)
            SaveInitialObjects(EditedMeter, EditedAddress, EditedDevice);
        else
        {
            InitialDevice = DeviceDto.GetEmpty();
            InitialMeter = MeterDto.GetEmpty();
            InitialAddress = AddressDto.GetEmpty();
        }

        InitCommands();
    }

    public static PointRegistryViewModel CreateWithOnlyAddress(IAddressRepository addressRepository, IMeterRepository meterRepository,
        IDeviceRepository deviceRepository, PointRegistryViewConfiguration viewConfiguration, Address address, bool isCreatingFilledObject)
    {
        // Null meter and device together with a non-null address put InitObjects into address-only
        // mode.
        return new PointRegistryViewModel(addressRepository, meterRepository, deviceRepository, viewConfiguration, address, null, null, isCreatingFilledObject);
    }

    public PointRegistryViewConfiguration ViewConfiguration { get; }

    /// <summary>
    /// Set by ExecuteSaveObjectsCommand: false when validation returned a message, true otherwise,
    /// including when nothing had changed.
    /// </summary>
    public bool IsFormValid { get; private set; }
    public RelayCommand SaveObjectsCommand { get; private set; }
    public RelayCommand OnSelectDeviceCommand { get; private set; }
    public RelayCommand OnSelectAddressCommand { get; private set; }
    public RelayCommand OnSelectDataTransferDeviceModelTypeCommand { get; private set; }

    /// <summary>
    /// Index 0 holds a placeholder meaning no port, followed by the serial ports present when the
    /// view model was built.
    /// </summary>
    public string[] PortNames { get; set; }

    public ObservableCollection<AddressDto> AddressesList
    {
        get => _addressesList;
        set
        {
            _addressesList = value;
            OnPropertyChanged(nameof(AddressesList));
        }
    }

    public ObservableCollection<DeviceDto> DevicesList
    {
        get => _devicesList;
        set
        {
            _devicesList = value;
            OnPropertyChanged(nameof(DevicesList));
        }
    }

    public ObservableCollection<MeterDto> MetersList
    {
        get => _metersList;
        set
        {
            _metersList = value;
            OnPropertyChanged(nameof(MetersList));
        }
    }

    public bool IsNotOnlyAddress
    {
        get => _isNotOnlyAddress;
        set
        {
            _isNotOnlyAddress = value;
            OnPropertyChanged(nameof(IsNotOnlyAddress));
            // DefaultTabIndex is derived from this flag, so its change is raised here too.
            OnPropertyChanged(nameof(DefaultTabIndex));
        }
    }

    /// <summary>
    /// Tab 0 in full mode, tab 1 in address-only mode.
    /// </summary>
    public int DefaultTabIndex => _isNotOnlyAddress ? 0 : 1;

    /// <summary>
    /// Deep-cloned snapshot that IsMeterChanged compares against; SaveInitialObjects replaces it
    /// after each successful write.
    /// </summary>
    MeterDto InitialMeter { get; set; }

    public MeterDto EditedMeter
    {
        get => _editedMeter;
        set
        {
            _editedMeter = value;
            OnPropertyChanged(nameof(EditedMeter));
        }
    }

    public AddressDto InitialAddress { get; set; }

    public AddressDto EditedAddress
    {
        get => _editedAddress;
        set
        {
            _editedAddress = value;
            OnPropertyChanged(nameof(EditedAddress));
        }
    }

    public AddressDto SelectedAddress
    {
        get => _selectedAddress;
        set
        {
            _selectedAddress = value;
            OnPropertyChanged(nameof(SelectedAddress));
        }
    }

    public DeviceDto InitialDevice { get; set; }

    public DeviceDto EditedDevice
    {
        get => _editedDevice;
        set
        {
            _editedDevice = value;
            OnPropertyChanged(nameof(EditedDevice));
        }
    }

    public DeviceDto SelectedDevice
    {
        get => _selectedDevice;
        set
        {
            _selectedDevice = value;
            OnPropertyChanged(nameof(SelectedDevice));
        }
    }

    public List<int> StopBitsList => new() { 1, 2 };

    public List<int> DataBitsList => new() { 7, 8 };

    /// <summary>
    /// Each of these getters returns a new list on every read.
    /// </summary>
    public List<int> BaudRatesList =>
        new() { 300, 1200, 2400, 4800, 9600, 14400, 19200, 28800, 38400, 57600, 115200, 230400 };

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Raised only after a write to the repositories, never on a validation error or an unchanged
    /// form.
    /// </summary>
    public event EventHandler OnSave;

    /// <summary>
    /// Shifts the system port names one place right behind the placeholder; for example, ports COM1
    /// and COM3 give a three-element array with COM1 at index 1 and COM3 at index 2.
    /// </summary>
    private void InitPortNames()
    {
        var portNames = SerialPort.GetPortNames();
        PortNames = new string[portNames.Length + 1];
        PortNames[0] = "Не выбрано";
        Array.Copy(portNames, 0, PortNames, 1, portNames.Length);
    }

    /// <summary>
    /// The branches run in order and later ones override earlier ones: the passed device, then the
    /// meter's own device and address, then the passed or device-derived address.
    /// </summary>
    private void InitObjects(Address address, Meter meter, Device device)
    {
        if (address is not null && meter is null && device is null) IsNotOnlyAddress = false;

        if (device is null)
        {
            EditedDevice = DeviceDto.GetEmpty();
            SelectedDevice = EditedDevice;
        }
        else
        {
            // A device is edited as stored, with its own address, so Save neither drops it nor
            // makes a new address.
            EditedDevice = new DeviceDto(_deviceRepository.FindById(device.Id));
            SelectedDevice = EditedDevice;
            // With no address passed, the device's stored address is used, so the address block
            // below reloads and selects it.
            if (address is null && device.AddressId.HasValue) address = _addressRepository.FindById(device.AddressId.Value);
        }

        // A meter brings its own device and address, replacing the device set above; if its device
        // id is not found, EditedDevice and SelectedDevice become null, which IsDeviceChanged and
        // ConvertBackDevice accept.
        if (meter is not null && IsNotOnlyAddress)
        {
            EditedMeter = new MeterDto(meter);

            var editedDevice = _deviceRepository.FindById(meter.DeviceId);
            SelectedDevice = editedDevice is not null ? new DeviceDto(editedDevice) : null;
            EditedDevice = SelectedDevice;
            var editedAddress = _addressRepository.FindById(meter.AddressId);
            if (editedAddress is not null)
            {
                EditedAddress = new AddressDto(editedAddress);
                SelectedAddress = EditedAddress;
            }
                
        }
        else if (meter is null)
        {
            // Every path leaves EditedMeter non-null, which FillObjectsByConfiguration and
            // ConvertBackMeter rely on without checking.
            EditedMeter = MeterDto.GetEmpty();
        }

        if (address != null)
        {
            var editedAddress = _addressRepository.FindById(address.Id);
            if (editedAddress == null)
            {
                // The address is not in the repository, so a blank address keeps only the passed
                // city.
                EditedAddress = AddressDto.GetEmpty();
                EditedAddress.Address.City = address.City;
            }
            else
            {
                EditedAddress = new AddressDto(editedAddress);
            }
                

            SelectedAddress = AddressesList.First(a => a.Address.Id == address.Id);
        }
        else
        {
            // Reached with no address passed and none found through the meter; a blank address
            // with the placeholder city becomes both edited and selected.
            if (EditedAddress == null)
            {
                EditedAddress = AddressDto.GetEmpty();
                EditedAddress.Address.City = "Новый адрес";

                SelectedAddress = EditedAddress;
            }
        }
    }

    /// <summary>
    /// Id 0 marks a meter that is not yet stored, so only new meters get the model, flags and
    /// timeout; stored meters keep their own values.
    /// </summary>
    private void FillObjectsByConfiguration(PointRegistryViewConfiguration viewConfiguration)
    {
        if (EditedMeter.Meter.Id == 0)
        {
            EditedMeter.Meter.Model = viewConfiguration.DefaultMeterModel;
            EditedMeter.Meter.HourValueRequired = viewConfiguration.HourValueRequired;
            EditedMeter.Meter.DayValueRequired = viewConfiguration.DayValueRequired;
            EditedMeter.Meter.MonthValueRequired = viewConfiguration.MonthValueRequired;
            EditedMeter.Meter.CurrentValueRequired = viewConfiguration.CurrentValueRequired;
            EditedMeter.Meter.IntervalValueRequired = viewConfiguration.IntervalValueRequired;
            EditedMeter.Meter.EventsRequired = viewConfiguration.EventsRequired;
            EditedMeter.Meter.Timeout = viewConfiguration.DefaultTimeout;
        }

        if (EditedMeter.Meter.NetworkAddress == 0) EditedMeter.Meter.NetworkAddress = viewConfiguration.DefaultNetworkAddress;

        EditedMeter.FillPropertyList(viewConfiguration.AllowedMeterProperties);
    }

    private void SaveInitialObjects(MeterDto meter, AddressDto address, DeviceDto device)
    {
        // Deep clones keep later edits to the Edited objects from changing the snapshots; a null
        // object stays null.
        InitialAddress = address is not null ? address.DeepClone() : null;
        InitialDevice = device is not null ? device.DeepClone() : null;
        InitialMeter = meter is not null ? meter.DeepClone() : null;
    }

    private void InitLists()
    {
        // The address and device lists get a blank entry at index 0; choosing it takes the Id 0
        // branch in the select commands. The meters list has no blank entry.
        var addressDtos = _addressRepository.FindAll().Select(a => new AddressDto(a));
        var addressesList = new List<AddressDto>();
        addressesList.Add(new AddressDto(new Address()));
        addressesList.AddRange(addressDtos);
        AddressesList = new ObservableCollection<AddressDto>(addressesList);

        var deviceDtos = _deviceRepository.FindAll().Select(d => new DeviceDto(d));
        var devicesList = new List<DeviceDto>();
        devicesList.Add(new DeviceDto(new Device()));
        devicesList.AddRange(deviceDtos);
        DevicesList = new ObservableCollection<DeviceDto>(devicesList);

        MetersList = new ObservableCollection<MeterDto>(_meterRepository.FindAll().Select(m => new MeterDto(m)));
    }

    private void InitCommands()
    {
        SaveObjectsCommand = new RelayCommand(ExecuteSaveObjectsCommand, CanExecuteSaveAlgCommand);
        OnSelectDeviceCommand = new RelayCommand(ExecuteOnSelectDeviceCommand, CanExecuteOnSelectDeviceCommand);
        OnSelectAddressCommand = new RelayCommand(ExecuteOnSelectAddressCommand, CanExecuteOnSelectAddressCommand);
        OnSelectDataTransferDeviceModelTypeCommand = new RelayCommand(ExecuteOnSelectDataTransferDeviceModelTypeCommand, CanExecuteOnSelectDataTransferDeviceModelTypeCommand);
    }

    private void ExecuteOnSelectDataTransferDeviceModelTypeCommand(object obj)
    {
        if (EditedDevice is null) return;
        // The command parameter must be a DataTransferDeviceModelType or the cast throws
        // InvalidCastException.
        EditedDevice.SelectedDataTransferDeviceModelType = (DataTransferDeviceModelType)obj;
        OnPropertyChanged(nameof(EditedDevice));
        OnPropertyChanged(nameof(EditedDevice.SelectedDataTransferDeviceModelType));
    }

    private bool CanExecuteOnSelectDataTransferDeviceModelTypeCommand(object arg)
    {
        return true;
    }

    private bool CanExecuteSaveAlgCommand(object obj)
    {
        return true;
    }

    /// <summary>
    /// Converting back first lets validation and the change check see current entity fields; saving
    /// then re-snapshots, so a second Save without edits reports "not changed".
    /// </summary>
    public void ExecuteSaveObjectsCommand(object obj)
    {
        ConvertObjectsBack();

        string errorMessage = ValidateObjects();
        if (errorMessage is not null)
        {
            ShowErrorMessage(errorMessage);
            IsFormValid = false;
            return;
        }

        IsFormValid = true;

        if (!IsFormChanged())
        {
            ShowOnFormNotChanged();
            IsFormValid = true;
            return;
        }

        SaveObjectsToDB();
        // The saved state becomes the new baseline for IsFormChanged.
        SaveInitialObjects(EditedMeter, EditedAddress, EditedDevice);
        ShowOnSave();
        OnSaveEvent();
    }

    private void OnSaveEvent()
    {
        OnSave?.Invoke(this, new EventArgs());
    }

    private bool CanExecuteOnSelectDeviceCommand(object obj)
    {
        return true;
    }

    /// <summary>
    /// A stored device is reloaded from the repository so edits go to a fresh copy and not to the
    /// list item; the blank entry is edited in place.
    /// </summary>
    public void ExecuteOnSelectDeviceCommand(object obj)
    {
        if (SelectedDevice.Device.Id != 0)
        {
            OnPropertyChanged(nameof(DevicesList));

            var editedItem = _deviceRepository.FindById(SelectedDevice.Device.Id);
            EditedDevice = new DeviceDto(editedItem);

            OnPropertyChanged(nameof(EditedDevice));
        }
        else
        {
            EditedDevice = SelectedDevice;
            OnPropertyChanged(nameof(EditedDevice));
        }
    }

    private bool CanExecuteOnSelectAddressCommand(object obj)
    {
        return true;
    }

    public void ExecuteOnSelectAddressCommand(object obj)
    {
        // Same pattern as device selection: a stored address is reloaded, the blank entry is
        // edited in place.
        if (SelectedAddress.Address.Id != 0)
        {
            OnPropertyChanged(nameof(AddressesList));

            var editedItem = _addressRepository.FindById(SelectedAddress.Address.Id);
            EditedAddress = new AddressDto(editedItem);

            OnPropertyChanged(nameof(EditedAddress));
        }
        else
        {
            EditedAddress = SelectedAddress;
            OnPropertyChanged(nameof(EditedAddress));
        }
    }

    /// <summary>
    /// Each non-empty section message goes on its own line; the result is null rather than an empty
    /// string when no section reports, which is what ExecuteSaveObjectsCommand checks.
    /// </summary>
    private string ValidateObjects()
    {
        var errorMessageBuilder = new StringBuilder();

        string errorMessage = ValidateAddress();
        if (!string.IsNullOrEmpty(errorMessage)) errorMessageBuilder.AppendLine(errorMessage);

        errorMessage = ValidateDevice();
        if (!string.IsNullOrEmpty(errorMessage)) errorMessageBuilder.AppendLine(errorMessage);

        errorMessage = ValidateMeter();
        if (!string.IsNullOrEmpty(errorMessage)) errorMessageBuilder.AppendLine(errorMessage);

        if (errorMessageBuilder.ToString() != string.Empty) return errorMessageBuilder.ToString();

        return null;
    }


    private string ValidateAddress()
    {
        int errorCount = 0;
        var builder = new StringBuilder();

        if (errorCount == 0) builder.Remove(0, builder.Length);

        if (builder.ToString() != string.Empty)
            return builder.ToString();
        return null;
    }

    private string ValidateDevice()
    {
        int errorCount = 0;
        var builder = new StringBuilder();

        if (errorCount == 0) builder.Remove(0, builder.Length);

        if (builder.ToString() != string.Empty)
            return builder.ToString();
        return null;
    }

    private string ValidateMeter()
    {
        int errorCount = 0;
        var builder = new StringBuilder();

        if (errorCount == 0) builder.Remove(0, builder.Length);

        if (builder.ToString() != string.Empty)
            return builder.ToString();
        return null;
    }

    /// <summary>
    /// Order matters: the address id is needed by device and meter, and the device id by the meter.
    /// </summary>
    private void SaveObjectsToDB()
    {
        // A new address (Id 0) is written even when it equals its snapshot.
        if (IsAddressChanged() || EditedAddress.Address.Id == 0)
        {
            if (EditedAddress.Address.Id == 0)
            {
                // A new address with an empty name, or with the blank-name text, gets the
                // placeholder city followed by the next free number.
                if (string.IsNullOrEmpty(EditedAddress.Address.FullName) || EditedAddress.Address.FullName.Trim() == AddressDto.GetEmptyName)
                {
                    EditedAddress.Address.City = "Новый адрес " + GetNewAddressSuffixNumber(_addressRepository).ToString();
                }
            }

            var editedAddress = _addressRepository.Save(EditedAddress.Address);

            // In address-only mode the address is written but never linked to a device or meter.
            if (IsNotOnlyAddress)
            {
                EditedMeter.Meter.AddressId = editedAddress.Id;
                if (EditedDevice is not null) EditedDevice.Device.AddressId = editedAddress.Id;
            }
        }


        if (IsNotOnlyAddress && IsDeviceChanged())
        {
            // Only a device with no address link takes the edited address, and only when that
            // address is already stored.
            if (EditedDevice.Device.Address is null || EditedDevice.Device.AddressId == 0)
                if (EditedAddress.Address.Id != 0)
                    EditedDevice.Device.AddressId = EditedAddress.Address.Id;

            var editedDevice = _deviceRepository.Save(EditedDevice.Device);
            // The meter is pointed at the stored device id before the meter is written.
            EditedMeter.Meter.DeviceId = editedDevice.Id;
        }

        if (IsNotOnlyAddress && IsMeterChanged())
        {
            _meterRepository.Save(EditedMeter.Meter);
        }
    }

    /// <summary>
    /// Scans every city containing the placeholder prefix, takes every run of digits in it and
    /// returns the largest plus one. For example, "... 3" and "... 12" give 13; no cities or no
    /// digits give 1.
    /// </summary>
    public static int GetNewAddressSuffixNumber(IAddressRepository addressRepository)
    {
        var addresses = addressRepository.FindAllWithCityContains("Новый адрес");
        var biggestIndex = 0;
        var regex = new Regex("([0-9]+)");
        foreach (var nameWithoutSuffix in addresses)
        {
            MatchCollection matches = regex.Matches(nameWithoutSuffix.City);
            foreach (Match match in matches)
            {
                try
                {
                    // A digit run too long for int makes int.Parse throw OverflowException, and
                    // that run is skipped by the catch.
                    var suffixNumber = int.Parse(match.Groups[1].Value);
                    biggestIndex = biggestIndex < suffixNumber ? suffixNumber : biggestIndex;
                }
                catch (Exception)
                {
                    // suppress
                }
            }
        }
        return biggestIndex + 1;
    }

    /// <summary>
    /// Public and mutating: it converts the edited objects back before comparing, then reports true
    /// if any of the three differs from its snapshot.
    /// </summary>
    public bool IsFormChanged()
    {
        ConvertObjectsBack();
        return IsMeterChanged() || IsAddressChanged() || IsDeviceChanged();
    }

    private bool IsDeviceChanged()
    {
        // A null edited object counts as unchanged, so nothing is saved for it.
        return EditedDevice is not null && EditedDevice.Equals(InitialDevice) == false;
    }

    private bool IsAddressChanged()
    {
        return EditedAddress is not null && EditedAddress.Equals(InitialAddress) == false;
    }

    private bool IsMeterChanged()
    {
        return EditedMeter is not null && EditedMeter.Equals(InitialMeter) == false;
    }

    /// <summary>
    /// ConvertBackMeter uses EditedMeter without a null check; InitObjects guarantees it is set.
    /// </summary>
    private void ConvertObjectsBack()
    {
        EditedMeter = ConvertBackMeter(EditedMeter);
        EditedAddress = ConvertBackAddress(EditedAddress);
        EditedDevice = ConvertBackDevice(EditedDevice);
    }
    /// <summary>
    /// Copies the form's model type, parity and port selections into the entity fields before
    /// comparison and saving.
    /// </summary>
    private DeviceDto ConvertBackDevice(DeviceDto editedDevice)
    {
        if (editedDevice is null) return null;
        editedDevice.Device.DataTransferDeviceModelType = editedDevice.ConvertBackDataTransferDeviceModelType();
        editedDevice.Device.Parity = editedDevice.ConvertBackParity();
        editedDevice.Device.SerialPortName = editedDevice.ConvertBackComPort();

        return editedDevice;
    }

    private AddressDto ConvertBackAddress(AddressDto editedAddress)
    {
        return editedAddress;

    }

    private MeterDto ConvertBackMeter(MeterDto editedMeter)
    {
        editedMeter.ConvertPropertiesBack();
        return editedMeter;
    }

    private void ShowOnSave()
    {
        DialogShower.ShowInfoOk("Данные успешно сохранены!");
    }

    private void ShowOnFormNotChanged()
    {
        DialogShower.ShowWarningOk("Данные не изменялись!");
    }

    private void ShowErrorMessage(string errorMessage)
    {
        DialogShower.ShowError(errorMessage);
    }

    /// <summary>
    /// Carries property-change events for the setters above and for the explicit calls in the
    /// command handlers.
    /// </summary>
    protected virtual void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
