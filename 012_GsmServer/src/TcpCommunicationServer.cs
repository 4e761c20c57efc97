/*
 * Runs a TCP server that GSM devices connect to, where each connection must first send a valid
 * 14-byte authentication frame. That frame is checked, matched to repository devices by serial
 * number and module type, and acknowledged with a ServerAnswerCommand. StartServerAsync polls for
 * connections and hands each to HandleClient, which either publishes the socket through
 * RequestedClient when it belongs to RequestedDevice or runs data exchange for every meter of the
 * matched devices. GetClient opens its own listener, requests a GSM call and waits up to 25
 * seconds for one specific device. SetupAddressAndPort must run first, since both listeners bind
 * to the host and port it sets.
 */
using BinarySerialization;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.IRepositories;
using Welnolin.Common;
using Welnolin.M2M.Base.ArchiveProtocols.Base;
using Welnolin.M2M.Base.DataExchangeCore;
using Welnolin.M2M.Base.DataTransfers;
using Welnolin.M2M.Tbk.ArchiveProtocols.Tbk;
using Welnolin.WpfCommon.MVVM;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Welnolin.WpfCommon.Tools;
using System.Windows;
using GsmServer.Commands;

namespace GsmServer
{
    public class TcpCommunicationServer
    {
        /// <summary>
        /// Set only by SetupAddressAndPort and used by both listener methods.
        /// </summary>
        private int _port;
        private IPAddress _host;

        private readonly IDeviceRepository _deviceRepository;
        private readonly IMeterRepository _meterRepository;
        private readonly IMeterEventRepository _meterEventRepository;
        private readonly IMeterValueRepository _meterValueRepository;
        private readonly IMeterSettingsValueRepository _meterSettingsValueRepository;

        /// <summary>
        /// Static, so it serializes changes to currentlyConnected across all instances while
        /// HandleClient runs on thread-pool tasks.
        /// </summary>
        private static object _lock = new object();
        /// <summary>
        /// Masking the sign bit keeps the value non-negative after Environment.TickCount wraps, and
        /// elapsed time is computed as (now - start) &amp; int.MaxValue so timeouts stay correct
        /// across the wrap.
        /// </summary>
        private int _tickCount => Environment.TickCount & int.MaxValue;
        /// <summary>
        /// Holds "serial:module" keys of devices HandleClient is currently exchanging data with.
        /// </summary>
        private List<string> currentlyConnected = new List<string>();

        /// <summary>
        /// When set, an authenticated connection whose devices include this Id is not processed
        /// here but stored in RequestedClient and left open.
        /// </summary>
        public Device RequestedDevice { get; set; }
        public TcpClient RequestedClient { get; set; }

        public TcpCommunicationServer(IDeviceRepository deviceRepository, IMeterRepository meterRepository,
        IMeterEventRepository meterEventRepository, IMeterValueRepository meterValueRepository,
                                      IMeterSettingsValueRepository settingsValueRepository)
        {
            _deviceRepository = deviceRepository;
            _meterRepository = meterRepository;
            _meterEventRepository = meterEventRepository;
            _meterValueRepository = meterValueRepository;
            _meterSettingsValueRepository = settingsValueRepository;
        }

        /// <summary>
        /// Runs on the calling thread until the token is cancelled, checking the token between
        /// polls. Each accepted client is handled on its own task, and the listener is stopped on
        /// every exit path. A cancellation or socket error is shown in a dialog and rethrown.
        /// </summary>
        public void StartServerAsync(CancellationTokenSource cancellationToken)
        {
            try
            {
                // The constructor throws ArgumentOutOfRangeException for a port outside 0–65535,
                // which the outer handler reports as a bad port.
                TcpListener tcpListener = new TcpListener(_host, _port);
                try
                {
                    // Start throws SocketException when _host is not an address of this machine,
                    // reported below as a wrong address.
                    tcpListener.Start(50);

                    DialogShower.ShowInfoOk("Сервер запущен!");

                    while (true)
                    {
                        cancellationToken.Token.ThrowIfCancellationRequested();


                        // Checking Pending avoids blocking in AcceptTcpClient, so a cancellation
                        // is noticed within about 10 ms.
                        if (tcpListener.Pending())
                        {
                            try
                            {
                                NLogDebug.WriteLine("Incoming Connection");
                                var client = tcpListener.AcceptTcpClient();
                                // The task is not awaited, so the loop goes straight back to
                                // accepting further connections.
                                Task.Run(() => HandleClient(client, cancellationToken));
                            }
                            catch (SocketException ex)
                            {
                                NLogDebug.WriteLine(ex.Message);
                                NLogDebug.WriteLine(ex.StackTrace);
                            }
                        }
                        Thread.Sleep(10);
                    }
                }

                catch (OperationCanceledException ex)
                {
                    NLogDebug.WriteLine(ex.Message);
                    NLogDebug.WriteLine(ex.StackTrace);
                    DialogShower.ShowInfoOk("Сервер остановлен!");
                    throw ex;
                }
                catch (SocketException ex)
                {
                    NLogDebug.WriteLine(ex.Message);
                    NLogDebug.WriteLine(ex.StackTrace);
                    DialogShower.ShowWarningOk("Адрес введён не верно.\nЗаданный адрес не является адресом данного устройства.\nПерепроверьте адрес!");
                    throw ex;
                }
                finally
                {
                    tcpListener.Stop();
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
                DialogShower.ShowWarningOk("Порт введён не верно.\nПерепроверьте порт!");
                throw ex;
            }
        }

        /// <summary>
        /// The address is parsed before _port is assigned, so a parse failure rethrows and leaves
        /// the port unchanged. The port itself is not range-checked here, and a bad value only
        /// surfaces when a TcpListener is created.
        /// </summary>
        public void SetupAddressAndPort(string address, int port)
        {
            try
            {
                _host = IPAddress.Parse(address);
            }
            catch (FormatException ex)
            {
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
                DialogShower.ShowWarningOk("Адрес введён не верно.\nПерепроверьте адрес!");
                throw ex;
            }

            catch (ArgumentNullException ex)
            {
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
                DialogShower.ShowWarningOk("Адрес не введён.\nПерепроверьте адрес!");
                throw ex;
            }

            _port = port;
        }

        public event EventHandler OnDataExchangeEnd;

        /// <summary>
        /// Only OperationCanceledException is caught here. The finally block decides whether the
        /// socket is kept open or closed.
        /// </summary>
        private async Task HandleClient(TcpClient client, CancellationTokenSource cancellationToken)
        {
            List<Device> devices = new List<Device>();

            try
            {
                devices = AuthenticateClient(client, cancellationToken);

                if (devices == null)
                {
                    return;
                }

                // A match returns before the device is added to currentlyConnected, and the
                // finally block then leaves this socket open.
                if (RequestedDevice != null)
                {
                    foreach (var device in devices)
                    {
                        if (device.Id == RequestedDevice.Id)
                        {
                            RequestedClient = client;
                            return;
                        }
                    }
                }

                lock (_lock)
                {
                    // The key is built from the first matched device only, in the form
                    // CheckDeviceInUse and the finally block expect.
                    currentlyConnected.Add(devices[0].SerialNumber + ":" + devices[0].ModuleType);
                }


                List<Meter> meters = new List<Meter>();
                foreach (var device in devices)
                {
                    foreach (var meter in device.Meters)
                    {
                        cancellationToken.Token.ThrowIfCancellationRequested();
                        meters.Add(meter);
                    }
                }

                // Tasks cover the meters of every matched device, but the executor runs them over
                // this already-open socket with devices[0] as the connection's device.
                List<DataExchangeTask> tasks = DataExchangeTaskExecutor.CreateTasksByMetersWithoutCurrent(meters);
                DataExchangeTaskExecutor dataExchangeTaskExecutor = new DataExchangeTaskExecutor(new TbkProtocolDeviceFactory(),
                         _meterValueRepository, _meterEventRepository, _meterRepository, _deviceRepository, _meterSettingsValueRepository);


                dataExchangeTaskExecutor.RunDataExcangeWithExistTcpClient(tasks, cancellationToken, client, devices[0]);

            }
            catch (OperationCanceledException ex)
            {
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
            }
            finally
            {
                // When RequestedDevice's serial number and module type equal devices[0]'s, only
                // RequestedDevice is cleared and the socket stays with whoever reads
                // RequestedClient. Otherwise the client is closed, its key removed and
                // OnDataExchangeEnd raised.
                if (RequestedDevice != null && devices.Count > 0 && RequestedDevice.SerialNumber == devices[0].SerialNumber && RequestedDevice.ModuleType == devices[0].ModuleType)
                {
                    RequestedDevice = null;
                }
                else
                {
                    client.Close();
                    if (devices.Count > 0)
                    {
                        lock (_lock)
                        {
                            currentlyConnected.Remove(devices[0].SerialNumber + ":" + devices[0].ModuleType);
                        }
                    }

                    OnDataExchangeEnd?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Returns null for a short read, a malformed frame or no repository match, and sends no
        /// answer in those cases. Otherwise it acknowledges with ServerAnswerCommand and returns
        /// every device sharing the decoded serial number and module type.
        /// </summary>
        private List<Device> AuthenticateClient(TcpClient client, CancellationTokenSource cancellationToken)
        {
            var clientMessage = ReadClientMessage(client, cancellationToken);
            NLogDebug.WriteLine("Client message: " + Utils.BytesToHexWithSpace(clientMessage));

            if (clientMessage == null)
            {
                return null;
            }

            if (!CommandIsCorrect(clientMessage))
            {
                return null;
            }

            var command = Utils.DecompileCommand<ClientRequestAuth>(clientMessage);

            // The two-byte fields are reversed before hex conversion, so received bytes 0x34, 0x12
            // are converted in the order 12 34.
            string serial = Utils.BytesToHex(command.Info.SerialNumber.Reverse().ToArray());
            string module = Utils.BytesToHex(command.Info.ModuleType.Reverse().ToArray());

            NLogDebug.WriteLine("Client serial number and module: " + serial + ", " + module);

            var deviceList = _deviceRepository.FindBySerialNumberAndModule(serial, module);
            if (deviceList.Count == 0)
            {
                
                return null;
            }


            // A null Parameter makes the answer carry two zero bytes, and the address is echoed
            // from the client's Address1.
            byte[] answer = Utils.CompileCommand<ServerAnswerCommand>(new ServerAnswerCommand { Address = command.Info.Address1, Parameter = null });
            SendAnswerToClient(client, answer);

            return deviceList;
        }

        /// <summary>
        /// Requests the device to connect through a GSM call made over a DirectCom2DataTransfer,
        /// then polls its own listener for up to 25,000 ms. Connections that fail authentication or
        /// belong to another device are skipped and the wait continues. The first one whose devices
        /// include device.Id is returned still open, while the listener is stopped by the finally
        /// block. On timeout a dialog is shown and null is returned.
        /// </summary>
        public TcpClient GetClient(Device device, Meter meter, CancellationTokenSource cancellationToken)
        {
            try
            {
                TcpListener tcpListener = new TcpListener(_host, _port);
                try
                {
                    tcpListener.Start(5);

                    IDataTransferFactory factory = new DataTransferFactory();
                    var dataTransfer = new DirectCom2DataTransfer(new Uart(device, 1000));

                    factory.MakeGSMCallToGetTcpConnection(dataTransfer, device, meter, true);


                    int startTickCount = _tickCount;
                    while (((_tickCount - startTickCount) & int.MaxValue) < 25000)
                    {
                        if (tcpListener.Pending())
                        {
                            try
                            {
                                var client = tcpListener.AcceptTcpClient();
                                // Authenticating here also sends the acknowledgement frame,
                                // exactly as in the server loop.
                                List<Device> deviceList = AuthenticateClient(client, cancellationToken);
                                if (deviceList != null)
                                {
                                    foreach (var deviceFromList in deviceList)
                                    {
                                        if (deviceFromList.Id == device.Id)
                                        {
                                            return client;
                                        }
                                    }
                                }
                            }
                            catch (SocketException ex)
                            {
                                NLogDebug.WriteLine(ex.Message);
                                NLogDebug.WriteLine(ex.StackTrace);
                            }
                        }
                        Thread.Sleep(10);
                    }
                    DialogShower.ShowWarningOk("Не удалось связаться с прибором.");
                    return null;
                }
                catch (SocketException ex)
                {
                    NLogDebug.WriteLine(ex.Message);
                    NLogDebug.WriteLine(ex.StackTrace);
                    DialogShower.ShowWarningOk("Адрес введён не верно.\nЗаданный адрес не является адресом данного устройства.\nПерепроверьте адрес, указанный в настройках сервера!");
                    throw ex;
                }
                catch (ArgumentNullException ex)
                {
                    NLogDebug.WriteLine(ex.Message);
                    NLogDebug.WriteLine(ex.StackTrace);
                    DialogShower.ShowWarningOk("Перепроверьте указан ли COM-порт!");
                    throw ex;
                }
                finally
                {
                    tcpListener.Stop();
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
                DialogShower.ShowWarningOk("Порт введён не верно.\nПерепроверьте порт, указанный в настройках сервера!");
                throw ex;
            }
        }

        /// <summary>
        /// Accumulates bytes into a 14-byte buffer, polling DataAvailable about every millisecond.
        /// It stops at 14 bytes, on disconnect, after 10 seconds or on any read error. Anything
        /// other than exactly 14 bytes yields null, while cancellation is rethrown to the caller.
        /// </summary>
        private byte[] ReadClientMessage(TcpClient client, CancellationTokenSource cancellationToken)
        {
            int bufferSize = 14;
            byte[] buffer = new byte[bufferSize];
            int readBytes;
            int waitStartTime = _tickCount;
            int breakCounter = 200;
            int readedCount = 0;

            try
            {
                NetworkStream stream = client.GetStream();
                while (readedCount < bufferSize && client.Connected && ((_tickCount - waitStartTime) & int.MaxValue) < 10000 && breakCounter > 0)
                {
                    cancellationToken.Token.ThrowIfCancellationRequested();

                    try
                    {
                        if (stream.DataAvailable)
                        {
                            // Read may return fewer bytes than asked, so the offset advances and
                            // only the remainder is requested; for example, 6 bytes then 8 fill
                            // the buffer.
                            readBytes = stream.Read(buffer, readedCount, bufferSize - readedCount);
                            readedCount = readedCount + readBytes;
                        }
                    }
                    catch (IOException ex)
                    {
                        NLogDebug.WriteLine(ex.Message);
                        NLogDebug.WriteLine(ex.StackTrace);
                        break;
                    }
                    catch (ObjectDisposedException ex)
                    {
                        NLogDebug.WriteLine(ex.Message);
                        NLogDebug.WriteLine(ex.StackTrace);
                        break;
                    }
                    catch (Exception ex)
                    {
                        NLogDebug.WriteLine(ex.Message);
                        NLogDebug.WriteLine(ex.StackTrace);
                        break;
                    }
                    Thread.Sleep(1);
                }
            }
            catch (ObjectDisposedException ex)
            {
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
            }
            catch (OperationCanceledException ex)
            {
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
                throw ex;
            }

            if (readedCount != 14)
            {
                return null;
            }

            return buffer;
        }

        /// <summary>
        /// Checks the end byte 0x16, the start byte 0x68 and the command byte 27 (0x1B) at index 6,
        /// where ClientInfo's Command falls. It then checks the checksum and the first length byte,
        /// and finally confirms the frame deserializes.
        /// </summary>
        private bool CommandIsCorrect(byte[] command)
        {
            if (command[command.Length - 1] != 0x16 || command[0] != 0x68 || command[6] != 27)
            {
                return false;
            }

            // The checksum is the second-to-last byte, just before the 0x16 end marker.
            byte crc = command[command.Length - 2];

            // For a 14-byte frame this copies bytes 4 to 11, which is exactly the 8-byte
            // ClientInfo block the checksum covers.
            byte[] infoArray = new byte[command.Length - 6];
            Array.Copy(command, 4, infoArray, 0, command.Length - 6);
            if (GetCRC(infoArray) != crc)
            {
                return false;
            }

            // Only the first length byte is compared here, and it must equal 8 for a 14-byte
            // frame.
            if (command[1] != command.Length - 6)
            {
                return false;
            }

            ClientRequestAuth obj;
            try
            {
                obj = Utils.DecompileCommand<ClientRequestAuth>(command);
            }
            catch (Exception ex)
            {
                NLogDebug.WriteLine(ex.Message + " " + ex.StackTrace);
                return false;
            }
            if (obj == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only ObjectDisposedException is swallowed, and other write failures propagate to the
        /// caller.
        /// </summary>
        private void SendAnswerToClient(TcpClient client, byte[] answer)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                stream.Write(answer, 0, answer.Length);
            }
            catch (ObjectDisposedException ex)
            {
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// A plain byte sum modulo 256, matching the Modulo256 mode the frame classes declare; for
        /// example, 0x01, 0x1B and 0xFF sum to 283, giving 27.
        /// </summary>
        private byte GetCRC(byte[] info)
        {
            int sum = 0;
            for (int i = 0; i < info.Length; i++)
            {
                sum = sum + info[i];
            }
            return (byte)(sum % 256);
        }

        /// <summary>
        /// The argument must be the "serialNumber:moduleType" string that HandleClient stores, not
        /// a numeric Id.
        /// </summary>
        public bool CheckDeviceInUse(string deviceId)
        {
            return currentlyConnected.Contains(deviceId);
        }
    }
}
