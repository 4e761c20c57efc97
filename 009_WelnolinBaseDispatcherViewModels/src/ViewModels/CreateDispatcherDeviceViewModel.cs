/*
 * Builds an unsaved address, plus one serial device and one meter for each detected model, so a
 * dialog can show and edit them before saving. The constructor names the address with a fixed city
 * prefix and a number from GetNewAddressSuffixNumber. It fills each device with fixed 8-N-1 serial
 * settings and links each meter to its device in memory. CreatedDevices and CreatedMeters are
 * filled in the same order, so entry i of one belongs to entry i of the other, and CreatePoint
 * relies on this when it copies device Ids to meters. The bound OnCreateCommand calls CreatePoint
 * and is disabled while the address city is empty.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.ComponentModel;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.IRepositories;
using Welnolin.Base.Dispatcher.IRepositories.Base;
using Welnolin.Common.Enums;
using Welnolin.M2M.Tbk.AutoDetect;
using Welnolin.WpfCommon.MVVM;
using Welnolin.WpfCommon.Tools;

namespace Welnolin.Base.Dispatcher.ViewModels.ViewModels
{
    /// <summary>
    /// Creates one new address, then one serial device and one meter per detected model. They are
    /// saved by CreatePoint, once the user confirms.
    /// </summary>
    public class CreateDispatcherDeviceViewModel : INotifyPropertyChanged
    {
        public EventHandler OnAfterObjectCreate;

        private Address _createdAddress;
        private readonly IAddressRepository _addressRepository;
        private readonly IMeterRepository _meterRepository;
        private readonly IDeviceRepository _deviceRepository;
        /// <summary>
        /// Filled in step with CreatedDevices by the constructor, so CreatePoint can pair the two
        /// lists by index.
        /// </summary>
        public List<Meter> CreatedMeters { get; set; } = new List<Meter>();
        public List<Device> CreatedDevices { get; set; } = new List<Device>();

        public CreateDispatcherDeviceViewModel(List<DetectedDispatcherMeterDeviceModel> deviceModels,IAddressRepository addressRepository, IMeterRepository meterRepository, IDeviceRepository deviceRepository)
        {
            _addressRepository = addressRepository;
            _meterRepository = meterRepository;
            _deviceRepository = deviceRepository;
            // GetNewAddressSuffixNumber queries the repository, so the repository fields must be
            // assigned first. For example, if the highest number found in matching cities is 4,
            // this city ends in 5.
            CreatedAddress = new Address { City = "Новый адрес " + GetNewAddressSuffixNumber() };
            OnCreateCommand = new RelayCommand(ExecuteOnCreateCommand, CanExecuteCreateCommand);
            // Replaces the initializer's list with one sized for one meter per detected model.
            CreatedMeters = new List<Meter>(deviceModels.Count);

            foreach (var deviceModel in deviceModels)
            {
                // Each detected model becomes a serial device with 8 data bits, 1 stop bit and no
                // parity; only the port name and speed come from detection.
                Device device = new Device
                {
                    BaudRate = deviceModel.ComSpeed,
                    Meters = new List<Meter>(),
                    DataTransferDeviceModelType = DataTransferDeviceModelType.SERIAL.Value,
                    SerialPortName = deviceModel.ComPortName,
                    DataBits = 8,
                    StopBits = 1,
                    Parity = "N"
                };
                CreatedDevices.Add(device);
                // The serial number is upper-cased, so "ab12" is stored as "AB12", and every
                // archive kind is marked as required.
                Meter meter = new Meter
                {
                    Number = deviceModel.SerialNumber.ToUpper(),
                    BaudRate = deviceModel.ComSpeed,
                    Model = deviceModel.ModuleName,
                    ModelType = deviceModel.ModuleHex,
                    Series = deviceModel.Series,
                    NetworkAddress = deviceModel.DeviceAddress,
                    HourValueRequired = true,
                    DayValueRequired = true,
                    MonthValueRequired = true,
                    CurrentValueRequired = true,
                    EventsRequired = true,
                    IntervalValueRequired = true,
                    Timeout = 1000
                };
                
                CreatedMeters.Add(meter);
                // The same meter object sits in both lists, so AddressId and DeviceId set later
                // through CreatedMeters are also seen through device.Meters.
                device.Meters.Add(meter);
            }
        }


        /// <summary>
        /// Scans every city containing the prefix for digit runs and returns the largest number
        /// plus one. Any run counts, not only a trailing one: cities ending "3" and "12b" give 3
        /// and 12, so the result is 13. With no matching address it returns 1.
        /// </summary>
        private int GetNewAddressSuffixNumber()
        {
            List<Address> addresses = _addressRepository.FindAllWithCityContains("Новый адрес");
            int max = 0;
            Regex t = new Regex("([0-9]+)");
            foreach (var address in addresses)
            {
                var matches = t.Matches(address.City);
                foreach (Match match in matches)
                {
                    try
                    {
                        // A digit run too large for an int throws OverflowException, and the empty
                        // catch skips that match.
                        int number = Int32.Parse(match.Groups[1].Value);
                        max = max < number ? number : max;
                    }
                    catch (Exception e)
                    {
                    }
                    
                }

            }
            return max + 1;
        }
        public RelayCommand OnCreateCommand { get; set; }
        private void ExecuteOnCreateCommand(object obj)
        {
            CreatePoint();
        }

        /// <summary>
        /// Saves the address, then points every device and meter at the returned Id and saves
        /// them all, the devices first, as each meter takes the Id of the device at its index.
        /// OnAfterObjectCreate is raised only if every save succeeds. Any exception shows a
        /// warning instead.
        /// </summary>
        public void CreatePoint()
        {
            try
            {
                Address createdAddress = _addressRepository.Save(CreatedAddress);
                foreach (var device in CreatedDevices)
                {
                    device.AddressId = createdAddress.Id;
                }

                foreach (var meter in CreatedMeters)
                {
                    meter.AddressId = createdAddress.Id;
                }

                _deviceRepository.SaveAll(CreatedDevices);
                for (int i = 0; i < CreatedMeters.Count; i++)
                {
                    // Must follow the device save, because the device Ids are read only here.
                    CreatedMeters[i].DeviceId = CreatedDevices[i].Id;
                }
                _meterRepository.SaveAll(CreatedMeters);
                // The text depends on the count: plural wording for more than one device, singular
                // otherwise.
                DialogShower.ShowInfoOk(CreatedDevices.Count > 1 ? "Точки сохранены!" : "Точка сохранена!");
                this.OnAfterObjectCreate?.Invoke(this,EventArgs.Empty);
            }
            catch (Exception ex)
            {
                // The exception is neither logged nor rethrown; only the device count picks
                // singular or plural warning text.
                DialogShower.ShowWarningOk(CreatedDevices.Count > 1 ? "Не удалось сохранить объекты" : "Не удалось сохранить объект");
            }
        }

        private bool CanExecuteCreateCommand(object arg)
        {
            // Creation is enabled unless the city is exactly the empty string; the city set in the
            // constructor is never empty.
            return this.CreatedAddress.City != string.Empty;
        }

        public Address CreatedAddress
        {
            get { return _createdAddress; }
            set
            {
                _createdAddress = value;
                OnPropertyChanged("CreatedAddress");
            }
        }
        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
