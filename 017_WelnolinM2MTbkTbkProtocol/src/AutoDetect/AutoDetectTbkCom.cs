using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Linq;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Common;
using Welnolin.M2M.Base.DataTransfers;
using Welnolin.M2M.Tbk.TbkProtocol;
using Welnolin.M2M.Tbk.TbkProtocol.Configuration;

namespace Welnolin.M2M.Tbk.AutoDetect
{
    /// <summary>
    /// Searches the free serial ports for TBK devices: on each port and speed one read of the
    /// module register goes to address 255 (MultiDetect), and every device that answers is asked
    /// for its module, serial number and series at its own address.
    /// </summary>
    public class AutoDetectTbkCom
    {
        private static readonly int[] LiteSpeeds = { 9600, 19200 };
        private static readonly int[] FullSpeeds = { 1200, 2400, 4800, 9600, 14400, 19200, 38400, 57600, 115200 };

        /// <summary>
        /// MultiDetect waits 6000 ms for every port and speed; each found device adds three reads.
        /// </summary>
        private const double MultiDetectTimeMs = 6000;

        private readonly Uart _uart;
        private string _currentStatusDetect;

        public AutoDetectTbkCom(Uart uart)
        {
            _uart = uart;
        }

        public static bool ExistComPorts => SerialPort.GetPortNames().Length > 0;

        public bool ExistAvailableComPorts => GetAvailablePorts().Count > 0;

        public Func<string, string> ModuleNameAction { get; set; }

        public event EventHandler CurrentStatusDetectEventHandler;

        public string CurrentStatusDetect
        {
            get => _currentStatusDetect;
            set
            {
                _currentStatusDetect = value;
                CurrentStatusDetectEventHandler?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool IsStopNow { get; set; }

        public ObservableCollection<DetectedMeterDeviceModel> DetectedMeterDevices { get; } = new ObservableCollection<DetectedMeterDeviceModel>();

        public double GetRequiredTime(bool lite)
        {
            return GetAvailablePorts().Count * (lite ? LiteSpeeds : FullSpeeds).Length * MultiDetectTimeMs;
        }

        /// <summary>
        /// The search tries every port and speed on the Uart it was given and leaves that Uart on
        /// the port and speed it had before.
        /// </summary>
        public void StartDetectTbkCom(bool lite)
        {
            var own = new Device { SerialPortName = _uart.PortName, BaudRate = _uart.BaudRate, DataBits = _uart.DataBits, StopBits = (int)_uart.StopBits };
            try
            {
                DetectTbkCom(lite);
            }
            finally
            {
                _uart.Init(own, null);
            }
        }

        private void DetectTbkCom(bool lite)
        {
            IsStopNow = false;
            DetectedMeterDevices.Clear();
            foreach (string portName in GetAvailablePorts())
            {
                foreach (int speed in lite ? LiteSpeeds : FullSpeeds)
                {
                    if (IsStopNow)
                    {
                        CurrentStatusDetect = "Поиск остановлен";
                        return;
                    }

                    CurrentStatusDetect = $"Поиск: {portName}, {speed}";
                    DetectOnPort(portName, speed);
                }
            }

            CurrentStatusDetect = $"Поиск завершён, найдено устройств: {DetectedMeterDevices.Count}";
        }

        private void DetectOnPort(string portName, int speed)
        {
            try
            {
                _uart.Init(new Device { SerialPortName = portName, BaudRate = speed, DataBits = 8, StopBits = 1 }, null);
                if (!_uart.TryOpen())
                {
                    return;
                }

                var device = new TbkDevice(new DirectCom2DataTransfer(_uart));
                foreach (byte address in device.MultiDetect(Tbk100Consts.ModuleNameAddress).Distinct())
                {
                    device.NetworkDeviceAddress = address;
                    string module = ReadHex(device, Tbk100Consts.ModuleNameAddress);
                    DetectedMeterDevices.Add(new DetectedMeterDeviceModel
                    {
                        ComPortName = portName,
                        ComSpeed = speed,
                        DeviceAddress = address,
                        ModuleHex = module,
                        ModuleName = ModuleNameAction?.Invoke(module) ?? "",
                        SerialNumber = ReadHex(device, Tbk100Consts.SerialNumberAddress),
                        Series = ReadHex(device, Tbk100Consts.SeriesNumberAddress)
                    });
                }
            }
            catch (Exception ex)
            {
                NLogDebug.WriteLine(portName + " " + speed + ": " + ex.Message);
            }
            finally
            {
                _uart.Close();
            }
        }

        /// <summary>
        /// Registers hold their bytes low byte first, as the archive protocol reads them.
        /// </summary>
        private static string ReadHex(TbkDevice device, string address)
        {
            byte[] value = device.ReadValue(address);
            return value == null ? "" : Utils.BytesToHex(value.Reverse().ToArray());
        }

        /// <summary>
        /// A port is free when it can be opened now.
        /// </summary>
        private static List<string> GetAvailablePorts()
        {
            var result = new List<string>();
            foreach (string portName in SerialPort.GetPortNames())
            {
                try
                {
                    using (var port = new SerialPort(portName))
                    {
                        port.Open();
                        port.Close();
                    }
                    result.Add(portName);
                }
                catch (Exception)
                {
                    // busy or missing
                }
            }
            return result;
        }
    }
}
