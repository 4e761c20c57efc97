/*
 * Keeps one TCP client connection to a device and performs blocking request-reply exchanges on it.
 * A connection made from a device's address opens lazily: Recv reconnects through TryOpen when the
 * socket is missing or dropped, and retries once after an exception. A connection wrapping an
 * already accepted TcpClient is marked dynamic and is never reopened. TryOpen, Disconnect,
 * CheckConnection and the exchange inside Recv share _syncRoot. TryOpen, Disconnect and Recv
 * report themselves through BlockEventHandler (true on entry, false on exit), and status changes
 * go out through CurrentStatusEventHandler and AdditionalStatusEventHandler.
 */
namespace Welnolin.M2M.Base.DataTransfers
{
    using System;
    using System.Net.Sockets;
    using System.Threading;
    using Welnolin.Base.Dispatcher.Entities;
    using Welnolin.Common;

    public class TcpConnection : IDisposable, IBaseConnection
    {
        /// <summary>
        /// Held by TryOpen, Disconnect, CheckConnection and the exchange in Recv, so these never
        /// run at once; CheckConnection2 does not take it.
        /// </summary>
        private readonly object _syncRoot = new object();

        private string _id;

        private TcpClient _client;

        private string _portName;

        /// <summary>
        /// Starts null, so the first status event carries a null old status.
        /// </summary>
        private ComCurrentStatus _currentStatus;

        private AdditionalStatus _additionalStatus = new AdditionalStatus("", false, false);

        /// <summary>
        /// Set only for an accepted client; Recv then never tries to reconnect.
        /// </summary>
        private bool _isDynamicAddress;

        private int _timeout;

        public TcpConnection(Device device)
        {
            this._id = Guid.NewGuid().ToString();
            this.Init(device, null);
        }

        public TcpConnection(TcpClient client)
        {
            this._client = client;
            // IpAddress takes the remote end point as text, already in address:port form, and Port
            // stays 0.
            this.IpAddress = client.Client.RemoteEndPoint.ToString();
            this._isDynamicAddress = true;
        }

        public event EventHandler DataReceivedEventHandler;

        public event EventHandler DataSendEventHandler;

        public event EventHandler CurrentStatusEventHandler;

        public event EventHandler<BlockEventHandlerArgs> BlockEventHandler;

        public event EventHandler AdditionalStatusEventHandler;

        public new AdditionalStatus AdditionalStatus
        {
            get
            {
                return this._additionalStatus;
            }

            set
            {
                // The event is raised on every assignment, with null as sender, even if the value
                // is unchanged.
                this._additionalStatus = value;
                this.AdditionalStatusEventHandler?.Invoke(null, new AdditionalStatusChangedEventArgs(_additionalStatus));
            }
        }

        public void Init(Device device, Meter meter)
        {
            // meter is not read; only the device's address and port are copied.
            this.IpAddress = device.TcpIpaddress;
            this.Port = device.TcpPort;
        }

        public string IpAddress { get; set; }

        public int Port { get; set; }

        private int _tickCount
        {
            get
            {
                // Clearing the sign bit keeps the tick count non-negative, and Recv masks the
                // difference the same way so elapsed time stays right when the count wraps: start
                // 2147483640 and now 5 give (5 - 2147483640) & Int32.MaxValue = 13 ms.
                return Environment.TickCount & Int32.MaxValue;
            }
        }


        public int Timeout
        {
            get
            {
                return this._timeout;
            }

            set
            {
                // 0 is stored as 5000, but the field itself starts at 0, so a Timeout that was
                // never set reads 0 and Recv replaces it with 2500.
                if (value == 0)
                {
                    value = 5000;
                }
                this._timeout = value;
            }
        }

        public void Dispose()
        {
            this.Disconnect();
        }

        public bool TryOpen()
        {
            lock (this._syncRoot)
            {
                // Raised before any work, and the finally clears it on every path, including
                // failures.
                this.BlockEventHandler?.Invoke(this, new BlockEventHandlerArgs("Tcp Open", true));
                try
                {
                    // IsLoader true marks the connecting phase; the status is reset to empty once
                    // the attempt ends without an exception.
                    this.AdditionalStatus = new AdditionalStatus("Подключаюсь к " + this.IpAddress + ":" + this.Port, true, false);
                    this._client = new TcpClient();
                    // Blocks until connected or until the connect throws; a failure lands in one
                    // of the catches below.
                    this._client.Connect(this.IpAddress, this.Port);
                    this._client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);

                    // If the socket is connected but fails the zero-byte probe, the method returns
                    // false without changing CurrentStatus, and the client is kept.
                    var res = this._client.Connected && this.CheckConnection2();
                    if (res)
                    {
                        this.CurrentStatus = ComCurrentStatus.Open;
                    }

                    this.AdditionalStatus = new AdditionalStatus("", false, false);

                    return res;
                }
                catch (SocketException)
                {
                    // Socket failures set Error and any other exception sets Error2; both drop the
                    // client so the next attempt starts fresh.
                    this.AdditionalStatus = new AdditionalStatus("Не получилось соединиться с " + this.IpAddress + ":" + this.Port, false, false);

                    this._client = null;
                    this.CurrentStatus = ComCurrentStatus.Error;
                    return false;
                }
                catch (Exception)
                {
                    this.AdditionalStatus = new AdditionalStatus("Не получилось соединиться с " + this.IpAddress + ":" + this.Port, false, false);
                    
                    this._client = null;
                    this.CurrentStatus = ComCurrentStatus.Error2;
                    return false;
                }
                finally
                {
                    this.BlockEventHandler?.Invoke(this, new BlockEventHandlerArgs("Tcp Open", false));
                }
            }
        }

        public void Disconnect()
        {
            lock (this._syncRoot)
            {
                this.BlockEventHandler?.Invoke(this, new BlockEventHandlerArgs("Tcp Close", true));
                try
                {
                    // Only a connected socket is disconnected; one already closed, or never
                    // connected, is just closed and released.
                    if (this._client?.Client?.Connected == true)
                    {
                        this._client.Client.Disconnect(false);
                    }
                    this._client?.Client?.Close();
                    this._client?.Close();
                    this._client = null;
                }
                catch (Exception ex)
                {
                    // Exceptions go back to the caller after the finally has cleared the block
                    // flag.
                    throw ex;
                }
                finally
                {
                    this.BlockEventHandler?.Invoke(this, new BlockEventHandlerArgs("Tcp Close", false));
                }
            }
        }

        public int Recv(
            byte[] message, 
            byte[] buffer, 
            int maxLen,
            Func<byte[], byte[], bool> isAnswerRecived)
        {
            // count allows two passes: the first one, and one retry after an exception has dropped
            // the client.
            int count = 1;
            while (count >= 0)
            {
                try
                {
                    // Once the user has closed the connection, neither an exchange nor a reconnect
                    // is attempted.
                    if (this.CurrentStatus == ComCurrentStatus.ClosedByUser)
                    {
                        NLogDebug.WriteLine("TcpConnection: " + this.IpAddress + ":" + this.Port + " closed by user");
                        return -1;
                    }

                    if (this._client == null || this._client.Connected == false)
                    {
                        NLogDebug.WriteLine("TcpConnection: " + this.IpAddress + ":" + this.Port + " is not connected");
                    }

                    if (this._client == null || this._client.Connected == false)
                    {
                        // An accepted connection cannot be redialled, so a lost socket ends here
                        // with -1.
                        if (this._isDynamicAddress)
                        {
                            NLogDebug.WriteLine("TcpConnection: " + this.IpAddress + ":" + this.Port + " dynamic address not open");
                            return -1;
                        }
                    }

                    if (this._client == null || this._client.Connected == false)
                    {
                        // Called outside the lock; TryOpen takes _syncRoot itself.
                        if (this.TryOpen() == false)
                        {
                            NLogDebug.WriteLine("TcpConnection: " + this.IpAddress + ":" + this.Port + " TryOpen not open");
                            return -1;
                        }
                    }

                    lock (this._syncRoot)
                    {
                        this.BlockEventHandler?.Invoke(this, new BlockEventHandlerArgs("Tcp Recv", true));

                        // Checked again under the lock, since another thread may have disconnected
                        // in between.
                        if (this._client == null || this._client.Connected == false)
                        {
                            return -1;
                        }

                        var stream = this._client?.GetStream();
                        stream.Write(message, 0, message.Length);
                        // Applies only when Timeout was never set.
                        if (this.Timeout == 0)
                        {
                            this.Timeout = 2500;
                        }

                        int startTime = this._tickCount;
                        var cycle = 200;
                        var cur = 0;
                        // Polls with 1 ms sleeps until the buffer is full, the socket drops or
                        // Timeout ms have passed. Without a predicate nothing ends the wait early,
                        // so a 10-byte reply with Timeout 2500 returns after about 2.5 s.
                        while (cur < maxLen && this._client.Connected && (((this._tickCount - startTime) & Int32.MaxValue) < this.Timeout) && cycle > 0)
                        {
                            try
                            {
                                if (stream.DataAvailable)
                                {
                                    var rc = stream.Read(buffer, cur, maxLen - cur);
                                    cur += rc;
                                    if (isAnswerRecived != null)
                                    {
                                        byte[] answer = new byte[cur];
                                        Array.Copy(buffer, answer, cur);
                                        // The predicate sees all bytes received so far, as (reply,
                                        // request), and true ends the wait at once.
                                        var res = isAnswerRecived(answer, message);
                                        if (res)
                                            break;
                                    }
                                }
                            }
                            catch (System.IO.IOException)
                            {
                                // A stream or socket closed mid-read ends the wait and keeps the
                                // bytes already read.
                                break;
                            }
                            catch (ObjectDisposedException)
                            {
                                break;
                            }
                            catch (Exception)
                            {
                                // Any other failure yields -1, which matches neither branch below
                                // and is returned as it is.
                                cur = -1;
                                this.CurrentStatus = ComCurrentStatus.Error;
                                break;
                            }

                            Thread.Sleep(1);
                        }

                        Thread.Sleep(1);
                        NLogDebug.WriteLine($"Tcp recieve amount of data: {cur}");

                        if (cur == 0)
                        {
                            // Nothing arrived in time, so the status becomes NoAnswer and the
                            // result is 0.
                            this.CurrentStatus = ComCurrentStatus.NoAnswer;
                            return 0;
                        }

                        if (cur > 0)
                        {
                            // Handlers of these events run while _syncRoot is still held.
                            this.DataReceivedEventHandler?.Invoke(null, null);
                            this.CurrentStatus = ComCurrentStatus.AnswerOk;
                        }

                        // A full buffer means the reply may be longer. Extra bytes are only
                        // logged and drained; the count stays that of the buffer.
                        if (cur == 255)
                        {
                            // есть недочитанное
                            while (stream.DataAvailable)
                            {
                                // Reads only what is already buffered, without waiting, so bytes
                                // that arrive later stay for the next exchange.
                                NLogDebug.WriteLine("Tcp still has data:");
                                var buf = new byte[255];
                                var rc = stream.Read(buf, 0, 255);
                                NLogDebug.WriteLine($"Received {rc} more bytes");
                                NLogDebug.WriteLine("bytes: " + Utils.BytesToHexWithSpace(buf));
                            }
                        }

                        return cur;
                    }
                }
                catch (Exception ex)
                {
                    // Reached by exceptions outside the read loop, such as GetStream or the write
                    // failing.
                    NLogDebug.WriteLine("Ошибка TcpConnection:");
                    NLogDebug.WriteLine(ex.Message);
                    NLogDebug.WriteLine(ex.StackTrace);
                    this.CurrentStatus = ComCurrentStatus.Error;

                    // On the retry pass a second failure gives 0, not -1.
                    if (count == 0)
                    {
                        return 0;
                    }

                    // Dropping the client makes the next pass reconnect through TryOpen, or return
                    // -1 for an accepted connection.
                    this._client = null;
                }
                finally
                {
                    // Runs after every pass, including passes that returned before the lock, so
                    // the block flag is cleared even when it was never set.
                    count--;
                    this.BlockEventHandler?.Invoke(this, new BlockEventHandlerArgs("Tcp Recv", false));
                }
            }

            return -1;
        }

        public new ComCurrentStatus CurrentStatus
        {
            get
            {
                return this._currentStatus;
            }

            set
            {
                // The event is raised on every set with the old and new values and null as sender,
                // even when both are the same state.
                ComCurrentStatus oldStatus = this._currentStatus;
                this._currentStatus = value;
                this.CurrentStatusEventHandler?.Invoke(null, new ComCurrentStatusChangedEventArgs(oldStatus, _currentStatus));
            }
        }

        public new string Name1
        {
            get
            {
                // Name1 and Name2 are aliases for IpAddress and Port.
                return this.IpAddress;
            }

            set
            {
                this.IpAddress = value;
            }
        }

        public new int Name2
        {
            get
            {
                return this.Port;
            }

            set
            {
                this.Port = value;
            }
        }

        public void Close()
        {
            try
            {
                // Wraps Disconnect in its own busy pair, so listeners see a nested true/false pair
                // inside this one.
                this.BlockEventHandler?.Invoke(this, new BlockEventHandlerArgs(
                    "TCP Connection Close " + this.IpAddress + ":" + this.Port,
                    true));
                this.Disconnect();
            }
            finally
            {
                this.BlockEventHandler?.Invoke(this, new BlockEventHandlerArgs(
                    "TCP Connection  Close " + this.IpAddress + ":" + this.Port,
                    false));
            }
        }

        public bool CheckConnection()
        {
            lock (this._syncRoot)
            {
                try
                {
                    // With no client, stream is null and the write throws, which also gives false.
                    var stream = this._client?.GetStream();
                    stream.Write(new byte[0], 0, 0);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        public bool CheckConnection2()
        {
            if (this._client == null)
            {
                return false;
            }

            // Does not take _syncRoot; TryOpen calls it while holding the lock.
            var blockingState = this._client.Client.Blocking;
            try
            {
                byte[] tmp = new byte[1];

                // Non-blocking mode makes the zero-byte send return at once instead of waiting;
                // the original mode is restored in finally.
                this._client.Client.Blocking = false;
                this._client.Client.Send(tmp, 0, SocketFlags.None);
                return true;
            }
            catch (SocketException e)
            {
                // 10035 == WSAEWOULDBLOCK
                if (e.NativeErrorCode.Equals(10035))
                {
                    return true;
                }

                // Any other socket error gives false; exceptions other than SocketException
                // propagate.
                return false;
            }
            finally
            {
                this._client.Client.Blocking = blockingState;
            }
        }
    }
}
