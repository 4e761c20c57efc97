/*
 * Builds, caches and configures the communication channels used to talk to devices. Static maps
 * shared by every factory instance hold connections and their transfer wrappers, so requests for
 * the same serial port or "ip:port" reuse one connection. The usual order is GetExistOrCreateNew
 * to get a transfer, then Configurate to apply the meter timeout and baud rate and, if asked, open
 * it. For GSM modem devices, GetExistOrCreateNew only wraps a connection that was first registered
 * through AddGsmConnectionToConnectionMap. CheckClosingOfGsmConnections disconnects and forgets
 * those GSM connections.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Common;
using Welnolin.Common.Enums;
using Welnolin.M2M.Base.DataTransfers;

namespace Welnolin.M2M.Base.DataExchangeCore
{
    public class DataTransferFactory : IDataTransferFactory
    {
        /// <summary>
        /// Holds Uart connections keyed by serial port name and TcpConnection instances keyed by
        /// "ip:port". A SERIAL device and a CSD device with the same port name therefore share one
        /// Uart.
        /// </summary>
        public static readonly Dictionary<string, IBaseConnection> AllConnectionMap =
            new Dictionary<string, IBaseConnection>();

        /// <summary>
        /// Keyed by "SerialNumber:ModuleType". It is filled only by AddGsmConnectionToConnectionMap
        /// and emptied by CheckClosingOfGsmConnections.
        /// </summary>
        public static readonly Dictionary<string, IBaseConnection> GsmConnectionMap =
            new Dictionary<string, IBaseConnection>();

        /// <summary>
        /// Caches transfer wrappers only for SERIAL (keyed by port name) and ETHERNET_CONVERTER
        /// (keyed by "ip:port") devices. CSD and GSM transfers are built fresh on each request.
        /// </summary>
        public static readonly Dictionary<string, IDataTransfer> AllDatatransfersMap =
            new Dictionary<string, IDataTransfer>();

        /// <summary>
        /// Wraps the named connection in a new transfer object on every call, without touching
        /// AllDatatransfersMap. An unknown name, or a connection that is neither a Uart nor a
        /// TcpConnection, ends in NotImplementedException.
        /// </summary>
        public IDataTransfer GetExistByConnectionName(string name)
        {
            if (AllConnectionMap.ContainsKey(name))
            {
                var c = AllConnectionMap[name];

                if (c is Uart)
                {
                    return new DirectCom2DataTransfer((Uart) c);
                }

                if (c is TcpConnection)
                {
                    return new TcpClientDataTransfer((TcpConnection) c);
                }
            }

            throw new NotImplementedException();
        }

        public IDataTransfer GetExistOrCreateNew(Device device)
        {
            if (device.DataTransferDeviceModelType == ((EnumIntEntry) DataTransferDeviceModelType.SERIAL).Value)
            {
                if (!AllConnectionMap.ContainsKey(device.SerialPortName))
                {
                    var c = new Uart(device, 1000);
                    AllConnectionMap.Add(device.SerialPortName, c);
                    NLogDebug.WriteLine("GetExistOrCreateNew. Created new uart: " + c);
                }

                var uart = (Uart) AllConnectionMap[device.SerialPortName];
                NLogDebug.WriteLine("GetExistOrCreateNew. UART: " + uart + uart.GetHashCode());

                // A cached wrapper gets the map's current Uart reassigned, so the wrapper always
                // points at the connection now stored for that port. The cast assumes every entry
                // under a port name is a DirectCom2DataTransfer.
                if (AllDatatransfersMap.ContainsKey(device.SerialPortName))
                {
                    ((DirectCom2DataTransfer) AllDatatransfersMap[device.SerialPortName]).Uart = uart;
                    NLogDebug.WriteLine("GetExistOrCreateNew. Old Datatransfer" +
                                        ((DirectCom2DataTransfer) AllDatatransfersMap[device.SerialPortName]));
                }
                else
                {
                    AllDatatransfersMap.Add(device.SerialPortName, new DirectCom2DataTransfer(uart));
                    NLogDebug.WriteLine("GetExistOrCreateNew. New Datatransfer" +
                                        ((DirectCom2DataTransfer) AllDatatransfersMap[device.SerialPortName]));
                }

                return AllDatatransfersMap[device.SerialPortName];
            }

            if (device.DataTransferDeviceModelType == ((EnumIntEntry) DataTransferDeviceModelType.ETHERNET_CONVERTER).Value)
            {
                // The key joins address and port with a colon. It is the same key used in
                // AllConnectionMap, which lets connection and wrapper be looked up together.
                var key = device.TcpIpaddress + ":" + device.TcpPort;
                // This may return a new TcpConnection that replaced a dead one, which is why an
                // already cached wrapper has its clientConnection refreshed below.
                var c = GetExistValidcpConnectionOrCreateNew(device, key);

                if (AllDatatransfersMap.ContainsKey(key))
                {
                    ((TcpClientDataTransfer) AllDatatransfersMap[key]).clientConnection = c;
                }
                else
                {
                    AllDatatransfersMap.Add(key, new TcpClientDataTransfer(c));
                }

                return AllDatatransfersMap[key];
            }

            // The CSD Uart is cached under the port name, but the CSDDataTransfer around it is
            // created anew on each call. If a SERIAL device already created the Uart for that
            // port, this branch reuses that Uart.
            if (device.DataTransferDeviceModelType == ((EnumIntEntry) DataTransferDeviceModelType.CSD).Value)
            {
                if (!AllConnectionMap.ContainsKey(device.SerialPortName))
                {
                    var c = new Uart(device, 3000);
                    AllConnectionMap.Add(device.SerialPortName, c);
                }

                return new CSDDataTransfer((Uart) AllConnectionMap[device.SerialPortName]);
            }

            // This branch returns a wrapper only when a connection is already registered for the
            // key. Otherwise control falls through to the exception below.
            if (device.DataTransferDeviceModelType == ((EnumIntEntry) DataTransferDeviceModelType.GSM_MODEM).Value)
            {
                var connectionKey = device.SerialNumber + ":" + device.ModuleType;

                if (GsmConnectionMap.ContainsKey(connectionKey))
                {
                    return new TcpClientDataTransfer((TcpConnection) GsmConnectionMap[connectionKey]);
                }
            }

            // Reached for an unrecognised device type, or for a GSM modem that has no registered
            // connection.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Adds a connection when the key is absent. When an existing one fails CheckConnection2,
        /// it is disconnected and replaced in place, so callers always get the entry now stored in
        /// the map.
        /// </summary>
        private static TcpConnection GetExistValidcpConnectionOrCreateNew(Device device, string deviceTcpIpaddressPort)
        {
            if (!AllConnectionMap.ContainsKey(deviceTcpIpaddressPort))
            {
                AllConnectionMap.Add(deviceTcpIpaddressPort, new TcpConnection(device));
            }
            else if (
                !((TcpConnection) AllConnectionMap[deviceTcpIpaddressPort]).CheckConnection2())
            {
                ((TcpConnection) AllConnectionMap[deviceTcpIpaddressPort]).Disconnect();
                AllConnectionMap[deviceTcpIpaddressPort] = new TcpConnection(device);
            }

            return (TcpConnection) AllConnectionMap[deviceTcpIpaddressPort];
        }

        /// <summary>
        /// The device-type checks are independent ifs, and each one casts the transfer to the type
        /// its branch expects. The method returns null when a requested open fails; otherwise it
        /// returns the same transfer it was given.
        /// </summary>
        public IDataTransfer Configurate(IDataTransfer dataTransfer, Device device, Meter meter, bool open)
        {
            if (device.DataTransferDeviceModelType == ((EnumIntEntry) DataTransferDeviceModelType.SERIAL).Value)
            {
                var uart = (DirectCom2DataTransfer) dataTransfer;
                uart.Uart.ReceiveTimeout = meter.Timeout;
                ((SerialPort) uart.Uart).BaudRate = device.BaudRate;

                if (open)
                {
                    var isOpen = uart.Uart.TryOpen();
                    NLogDebug.WriteLine("Configurate. UART OPEN:" + isOpen);

                    if (!isOpen)
                    {
                        return null;
                    }
                }
            }

            if (device.DataTransferDeviceModelType == ((EnumIntEntry) DataTransferDeviceModelType.ETHERNET_CONVERTER).Value)
            {
                var uart = (TcpClientDataTransfer) dataTransfer;
                uart.clientConnection.Timeout = meter.Timeout;

                if (open)
                {
                    // Because || short-circuits, CheckConnection2 runs only when TryOpen returns
                    // false. A connection that is already live still counts as opened.
                    var opend = uart.clientConnection.TryOpen() || uart.clientConnection.CheckConnection2();
                    if (opend)
                    {
                        uart.clientConnection.Timeout = meter.Timeout;
                    }

                    if (!opend)
                    {
                        return null;
                    }
                }
            }

            if (device.DataTransferDeviceModelType == ((EnumIntEntry) DataTransferDeviceModelType.CSD).Value)
            {
                var uart = (DirectCom2DataTransfer) dataTransfer;
                uart.Uart.ReceiveTimeout = meter.Timeout;
                ((SerialPort) uart.Uart).BaudRate = device.BaudRate;

                var sim = device.SimNumber1;
                // Keeps only digits and '+', so "+12 (34) 5-6" becomes "+123456".
                var ret = string.Join("", sim.Where(c => char.IsDigit(c) || c == '+'));

                // The number is stored before TryOpenCSD runs, so the open attempt sees the
                // current SIM number.
                uart.Uart.PhoneForCSD = ret;

                if (open)
                {
                    if (!uart.Uart.TryOpenCSD())
                    {
                        return null;
                    }
                }
            }

            // For a GSM modem only the timeout is set; this branch never opens the connection,
            // whatever the open flag says.
            if (device.DataTransferDeviceModelType == ((EnumIntEntry) DataTransferDeviceModelType.GSM_MODEM).Value)
            {
                ((TcpClientDataTransfer) dataTransfer).clientConnection.Timeout = meter.Timeout;
            }

            return dataTransfer;
        }

        /// <summary>
        /// Applies the same timeout, baud rate and phone filtering as the CSD branch of
        /// Configurate, then returns the result of TryCall.
        /// </summary>
        public bool MakeGSMCallToGetTcpConnection(IDataTransfer dataTransfer, Device device, Meter meter, bool open)
        {
            var uart = (DirectCom2DataTransfer) dataTransfer;

            uart.Uart.ReceiveTimeout = meter.Timeout;
            ((SerialPort) uart.Uart).BaudRate = device.BaudRate;

            var sim = device.SimNumber1;
            var ret = string.Join("", sim.Where(c => char.IsDigit(c) || c == '+'));
            uart.Uart.PhoneForCSD = ret;

            if (!uart.Uart.TryCall())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Overwrites any entry under the same "SerialNumber:ModuleType" key, so the last
        /// connection registered for a device wins.
        /// </summary>
        public void AddGsmConnectionToConnectionMap(IBaseConnection connection, Device device)
        {
            var connectionKey = device.SerialNumber + ":" + device.ModuleType;

            if (GsmConnectionMap.ContainsKey(connectionKey))
            {
                GsmConnectionMap[connectionKey] = connection;
                return;
            }

            GsmConnectionMap.Add(connectionKey, connection);
        }

        public void CheckClosingOfGsmConnections()
        {
            foreach (var con in GsmConnectionMap.Values)
            {
                // Errors from Disconnect, including a failed cast, are swallowed so that every
                // connection is attempted and the map is still cleared afterwards.
                try
                {
                    ((TcpConnection) con).Disconnect();
                }
                catch
                {
                }
            }

            GsmConnectionMap.Clear();
        }
    }
}
