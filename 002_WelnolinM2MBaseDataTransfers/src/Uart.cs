/*
 * Wraps SerialPort as an IBaseConnection and adds a request/response exchange and GSM modem
 * dialing over AT commands. Init copies port settings from a Device and hooks the port's events,
 * and TryOpen checks that the port exists before reopening it. Recv writes a request and reads
 * until a predicate accepts the reply, the buffer fills, or time runs out. TryCall and TryOpenCSD
 * dial PhoneForCSD, and TryCloseCSD leaves data mode and hangs up. Open2, Recv, Close and
 * TryCloseCSD lock _syncRoot and report blocking through BlockEventHandler, first with true and
 * then with false.
 */
using System;
using Welnolin.M2M.Base.DataTransfers;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO.Ports;
using Welnolin.M2M.Base.DataTransfers.Exceptions;
using Microsoft.Win32.SafeHandles;
using Welnolin.Base.Dispatcher.Entities;
using System.Runtime.InteropServices;
using Welnolin.Common;
using Action = System.Action;

namespace Welnolin.M2M.Base.DataTransfers
{
	public class Uart : SerialPort, IBaseConnection
	{
		#region IBaseConnection

		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern SafeFileHandle CreateFile(
			string lpFileName,
			int dwDesiredAccess,
			int dwShareMode,
			IntPtr securityAttrs,
			int dwCreationDisposition,
			int dwFlagsAndAttributes,
			IntPtr hTemplateFile);

		/// <summary>
		/// When true, a successful Recv leaves CurrentStatus as it is instead of setting AnswerOk.
		/// </summary>
		public bool IsSilentStatus { get; set; }

		/// <summary>
		/// Base exchange timeout in milliseconds. Recv adds its additionalTimeoutMS to it and uses
		/// the sum as both the per-read timeout and the overall deadline.
		/// </summary>
		public int ReceiveTimeout { get; set; }

		/// <summary>
		/// Number dialed by TryCall and TryOpenCSD. When it is empty or whitespace, both return
		/// false after opening the port.
		/// </summary>
		public string PhoneForCSD { get; set; }

		private ComCurrentStatus _currentStatus;
		/// <summary>
		/// Every assignment raises CurrentStatusEventHandler with the old and new values and a null
		/// sender, even when the value does not change.
		/// </summary>
		public ComCurrentStatus CurrentStatus
		{
			get
			{
				return _currentStatus;
			}
			set
			{
				var oldValue = _currentStatus;
				_currentStatus = value;
				CurrentStatusEventHandler?.Invoke(null, new ComCurrentStatusChangedEventArgs(oldValue, _currentStatus));
			}
		}

		private AdditionalStatus _additionalStatus = new AdditionalStatus("", false, false);
		/// <summary>
		/// Setting it raises AdditionalStatusEventHandler. TryOpen resets it to empty unless a CSD
		/// connection is up.
		/// </summary>
		public AdditionalStatus AdditionalStatus
		{
			get
			{
				return _additionalStatus;
			}
			set
			{
				_additionalStatus = value;
				AdditionalStatusEventHandler?.Invoke(null, new AdditionalStatusChangedEventArgs(_additionalStatus));
			}
		}

		public string Name1 { get => PortName; set => PortName = value; }
		public int Name2 { get; set; }
		/// <summary>
		/// Timeout is an alias for ReceiveTimeout, not for SerialPort's ReadTimeout. Recv copies it
		/// into ReadTimeout on each call.
		/// </summary>
		public int Timeout { get => ReceiveTimeout; set => ReceiveTimeout = value; }

		/// <summary>
		/// Чтобы получать значения выходящие за лимит int
		/// </summary>
		private int _tickCount => Environment.TickCount & int.MaxValue;

		/// <summary>
		/// Shared lock so that Open2, Recv, Close and TryCloseCSD never run at the same time on one
		/// instance.
		/// </summary>
		private readonly object _syncRoot = true;
		/// <summary>
		/// Set once TryOpenCSD sees CONNECT and cleared once TryCloseCSD gets OK to ATH0. While it
		/// is set, TryOpen keeps the current AdditionalStatus.
		/// </summary>
		private bool _isCsdConnectedOk;
		public Uart() : base()
		{

		}
		public Uart(Device device, int timeout) : base()
		{
			// Wraps the timeout in a Meter and passes it to Init, which copies it to
			// ReceiveTimeout.
			Init(device, new Meter { Timeout = timeout });
		}

		public void Init(Device device, Meter meter)
		{
			PortName = device.SerialPortName;
			BaudRate = device.BaudRate;
			// Parity is always None, whatever the device says.
			Parity = Parity.None;
			DataBits = device.DataBits;
			StopBits = GetStopBits(device.StopBits);

			// A null meter leaves ReceiveTimeout unchanged.
			if (meter != null)
			{
				ReceiveTimeout = meter.Timeout;
			}

			// Removing each handler before adding it keeps exactly one subscription when Init runs
			// more than once.
			DataReceived -= Uart_DataReceived;
			DataReceived += Uart_DataReceived;

			ErrorReceived -= Uart_DataReceived;
			ErrorReceived += Uart_DataReceived;

			PinChanged -= Uart_PinChanged;
			PinChanged += Uart_PinChanged;
		}

		private StopBits GetStopBits(int i)
		{
			switch (i)
			{
				case (1):
					return StopBits.One;
				case (2):
					return StopBits.Two;
				default:
					// Any other value means one stop bit: SerialPort rejects StopBits.None.
					return StopBits.One;
			}
		}

		public event EventHandler DataReceivedEventHandler;
		public event EventHandler DataSendEventHandler;

		public event EventHandler CurrentStatusEventHandler;

		public event EventHandler AdditionalStatusEventHandler;

		public event EventHandler<BlockEventHandlerArgs> BlockEventHandler;

		/// <summary>
		/// Forwards port events to DataReceivedEventHandler, passing on the original sender and
		/// arguments.
		/// </summary>
		private void Uart_DataReceived(object sender, EventArgs e)
		{
			if (DataReceivedEventHandler != null)
			{
				DataReceivedEventHandler(sender, e);
			}
		}
		private void Uart_PinChanged(object sender, SerialPinChangedEventArgs e)
		{
			if (DataReceivedEventHandler != null)
			{
				DataReceivedEventHandler(sender, e);
			}
		}

		/// <summary>
		/// Reopens the port under the lock: an open port is closed first, then opened again, and
		/// CurrentStatus becomes Open on success. Failures become statuses instead of exceptions.
		/// UnauthorizedAccessException, which SerialPort.Open raises when the port is held
		/// elsewhere, gives AlreadyOpen, and any other exception gives Error2.
		/// </summary>
		protected bool Open2()
		{
			try
			{
				lock (_syncRoot)
				{
					BlockEventHandler?.Invoke(this, new BlockEventHandlerArgs("Uart Open " + PortName, true));

					if (IsOpen)
					{
						base.Close();
					}

					Open();
					CurrentStatus = ComCurrentStatus.Open;
					return true;
				}
			}
			catch (UnauthorizedAccessException)
			{
				NLogDebug.WriteLine($"Error: Port {PortName} is in use");
				CurrentStatus = ComCurrentStatus.AlreadyOpen;
				return false;
			}
			catch (Exception e)
			{
				NLogDebug.WriteLine("Uart exception: " + e);
				CurrentStatus = ComCurrentStatus.Error2;
				return false;
			}
			finally
			{
				// Always sent, so listeners see the block end even when opening fails.
				BlockEventHandler?.Invoke(this, new BlockEventHandlerArgs("Uart Open " + PortName, false));
			}
		}

		/// <summary>
		/// Looks up PortName among the names the system reports, ignoring case, so com3 matches
		/// COM3.
		/// </summary>
		public bool ComPortExist()
		{
			var portName = PortName;
			if (!SerialPort.GetPortNames().Any(x => string.Compare(x, portName, true) == 0))
			{
				NLogDebug.WriteLine(portName + " port was not found");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Opens the port only if the system currently reports its name; otherwise it sets
		/// ComPortNotExist. Any exception here also ends in ComPortNotExist and a false result.
		/// </summary>
		public bool TryOpen()
		{
			try
			{
				// Clears the modem message only when no CSD link is active, so reopening during a
				// call keeps the connected notice.
				if (!_isCsdConnectedOk)
				{
					AdditionalStatus = new AdditionalStatus("", false, false);
				}

				var portName = PortName;
				if (!SerialPort.GetPortNames().Any(x => string.Compare(x, portName, true) == 0))
				{
					NLogDebug.WriteLine(portName + " port was not found");
					CurrentStatus = ComCurrentStatus.ComPortNotExist;
					return false;
				}

				return Open2();

			}
			catch (Exception e)
			{
				NLogDebug.WriteLine(PortName + " TryOpen Exception " + e.Message);
				NLogDebug.WriteLine(e.StackTrace ?? "");
				CurrentStatus = ComCurrentStatus.ComPortNotExist;
				return false;
			}
		}

		/// <summary>
		/// Пытаемся через GSM модем позвонить на номер PhoneForCSD командой ATD
		/// </summary>
		public bool TryCall()
		{
			// Becomes true only once this call has opened the port, so the finally block closes
			// only a port this call opened.
			bool isNeedClose = false;
			try
			{
				isNeedClose = TryOpen();
				if (!isNeedClose)
				{
					return false;
				}

				if (string.IsNullOrWhiteSpace(PhoneForCSD))
				{
					return false;
				}

				var size = 5000;
				var ansver = new byte[size];
				var beginCommand = "ATD";
				// Under the AT command set, ATD with a number and ';' dials a voice call. Recv
				// waits up to ReceiveTimeout plus 10 s for a reply containing OK.
				var message = Encoding.ASCII.GetBytes(beginCommand + PhoneForCSD + ";\r\n");
				Recv(message, ansver, size, IsCallMade, 10000);

				message = Encoding.ASCII.GetBytes("AT+CLCC\r\n");
				const int tryCount = 25;
				// Polls the call list with AT+CLCC up to 25 times, 750 ms apart (about 18.75 s).
				// It returns true as soon as the modem answers NO CARRIER, and false once the
				// tries run out.
				for (var i = 0; i < tryCount; i++)
				{
					Write(message, 0, message.Length);
					Thread.Sleep(750);
					var answer = ReadExisting();
					if (answer.Contains("NO CARRIER"))
					{
						return true;
					}
				}

				return false;

			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				if (isNeedClose)
				{
					Close();
				}
			}
		}

		/// <summary>
		/// Dials PhoneForCSD as a data call and waits up to ReceiveTimeout plus 30 s for CONNECT.
		/// Unlike TryCall, it does not close the port, so later Recv calls run over the modem link
		/// until TryCloseCSD ends it. The outcome goes to CurrentStatus and AdditionalStatus as
		/// well as the return value.
		/// </summary>
		public bool TryOpenCSD()
		{
			AdditionalStatus = new AdditionalStatus("Выполняю звонок на " + PhoneForCSD, true, false);
			bool isNeedClose = false;
			try
			{
				isNeedClose = TryOpen();
				if (!isNeedClose)
				{
					return false;
				}

				if (string.IsNullOrWhiteSpace(PhoneForCSD))
				{
					return false;
				}
				BlockEventHandler?.Invoke(this, new BlockEventHandlerArgs("CSD Open " + PortName, true));

				var size = 5000;
				var ansver = new byte[size];
				var beginCommand = "ATD ";
				// With no ';' after the number, the modem places a data call rather than a voice
				// call.
				var message = Encoding.ASCII.GetBytes(beginCommand + PhoneForCSD + "\r\n");

				CurrentStatus = ComCurrentStatus.Open;
				AdditionalStatus = new AdditionalStatus("Выполняю звонок на " + PhoneForCSD, true, false);

				NLogDebug.WriteLine("CSD call: ->" + BitConverter.ToString(message));
				var lenForRecived1 = Recv(message, ansver, size, IsCsdConnected, 30000);
				var recivedData1 = new byte[lenForRecived1];
				Array.Copy(ansver, recivedData1, lenForRecived1);
				NLogDebug.WriteLine("CSD call: <-" + BitConverter.ToString(recivedData1));

				var outResult = Encoding.ASCII.GetString(recivedData1);
				// The reply text is checked again because Recv also returns on timeout or a full
				// buffer without the predicate matching.
				var connected = outResult.Contains("CONNECT");

				if (connected)
				{
					CurrentStatus = ComCurrentStatus.Open;
					AdditionalStatus = new AdditionalStatus("Подключено к модему с номером " + PhoneForCSD, false, true);
					_isCsdConnectedOk = true;
					CurrentStatus = ComCurrentStatus.Open;
				}
				else
				{
					CurrentStatus = ComCurrentStatus.Error;
					AdditionalStatus = new AdditionalStatus("Не получилось соединиться с номером " + PhoneForCSD + ". Причина: " + outResult.Trim(), false, false);
				}

				return connected;
			}
			catch (Exception e)
			{
				NLogDebug.WriteLine("CSD exception: " + e);
				CurrentStatus = ComCurrentStatus.Error2;
				AdditionalStatus = new AdditionalStatus("Не получилось соединиться с номером " + PhoneForCSD, false, false);
				return false;
			}
			finally
			{
				BlockEventHandler?.Invoke(this, new BlockEventHandlerArgs("CSD Open " + PortName, false));

				// isNeedClose is false only when TryOpen failed or threw, and only then is the
				// dialing notice cleared. In every other case the status set above stays.
				if (!isNeedClose)
				{
					AdditionalStatus = new AdditionalStatus("", false, false);
				}
			}
		}

		/// <summary>
		/// Reply predicates for Recv. Each decodes all bytes received so far as ASCII and looks for
		/// a substring: CONNECT here and OK in the two below. The request argument is not used.
		/// </summary>
		private bool IsCsdConnected(byte[] resultBuffer, byte[] request)
		{
			if (resultBuffer != null && resultBuffer.Length != 0)
			{
				var outResult = Encoding.ASCII.GetString(resultBuffer);
				if (outResult.Contains("CONNECT"))
				{
					return true;
				}
			}

			return false;
		}

		private bool IsCallMade(byte[] resultBuffer, byte[] request)
		{
			if (resultBuffer != null && resultBuffer.Length != 0)
			{
				var outResult = Encoding.ASCII.GetString(resultBuffer);
				if (outResult.Contains("OK"))
				{
					return true;
				}
			}

			return false;
		}

		private bool IsCsdOK(byte[] resultBuffer, byte[] request)
		{
			if (resultBuffer != null && resultBuffer.Length != 0)
			{
				var outResult = Encoding.ASCII.GetString(resultBuffer);
				if (outResult.Contains("OK"))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Leaves data mode with the '+++' escape sequence, then hangs up with ATH0, waiting up to
		/// ReceiveTimeout plus 5 s for OK after each. Only the ATH0 answer decides the result. OK
		/// sets ClosedByUser, which makes Recv refuse to send until TryOpen reopens the port.
		/// Afterwards the port is closed whether or not the hang-up succeeded.
		/// </summary>
		public bool TryCloseCSD()
		{
			AdditionalStatus = new AdditionalStatus("Разрываю соединение ", true, false);
			lock (_syncRoot)
			{
				try
				{
					bool result = false;
					try
					{
						var size = 5000;
						var ansver = new byte[size];
						// '+++' goes out without a line ending, as the AT escape sequence
						// requires.
						var message = Encoding.ASCII.GetBytes("+++");


						NLogDebug.WriteLine("CSD +++: ->" + BitConverter.ToString(message));
						var lenForRecived1 = Recv(message, ansver, size, IsCsdOK, 5000);
						var recivedData1 = new byte[lenForRecived1];
						Array.Copy(ansver, recivedData1, lenForRecived1);
						NLogDebug.WriteLine("CSD call: <-" + BitConverter.ToString(recivedData1));
						var outResult = Encoding.ASCII.GetString(recivedData1);
						var ok1 = outResult.Contains("OK");


						//Закрыть соединение
						ansver = new byte[size];
						message = Encoding.ASCII.GetBytes("ATH0" + "\r\n");

						NLogDebug.WriteLine("CSD ATH0: ->" + BitConverter.ToString(message));
						var lenForRecived2 = Recv(message, ansver, size, IsCsdOK, 5000);
						var recivedData2 = new byte[lenForRecived2];
						Array.Copy(ansver, recivedData2, lenForRecived2);
						NLogDebug.WriteLine("CSD call: <-" + BitConverter.ToString(recivedData2));
						outResult = Encoding.ASCII.GetString(recivedData2);
						var ok2 = outResult.Contains("OK");

						if (ok2)
						{
							_isCsdConnectedOk = false;
							CurrentStatus = ComCurrentStatus.ClosedByUser;
							result = true;
						}
						else
						{
							CurrentStatus = ComCurrentStatus.Error;
						}
					}
					catch (Exception e)
					{
						NLogDebug.WriteLine("CSD exception: " + e);
						CurrentStatus = ComCurrentStatus.Error2;
						result = false;
					}

					BlockEventHandler?.Invoke(this, new BlockEventHandlerArgs("Uart Close " + PortName, true));
					base.Close();

					return result;
				}
				finally
				{
					BlockEventHandler?.Invoke(this, new BlockEventHandlerArgs("Uart Close " + PortName, false));
					AdditionalStatus = new AdditionalStatus("", false, false);
				}
			}
		}

		/// <summary>
		/// Overload without a predicate: it reads until the buffer fills or time runs out.
		/// </summary>
		public int Recv(byte[] message, byte[] buffer, int maxLen)
		{
			return Recv(message, buffer, maxLen, null);
		}

		/// <summary>
		/// Writes message and reads the reply into buffer from index 0, returning the byte count.
		/// It returns -1 when the port was closed by the user, cannot be opened, or a read fails
		/// with a non-timeout error, which also closes the port. It returns 0 with NoAnswer when
		/// nothing arrived, and 0 with Error on any other exception. isAnswerRecived gets a copy of
		/// all bytes so far plus the request and can end the wait early.
		/// </summary>
		public int Recv(byte[] message, byte[] buffer, int maxLen, Func<byte[], byte[], bool> isAnswerRecived, int additionalTimeoutMS = 0)
		{
			try
			{
				if (CurrentStatus == ComCurrentStatus.ClosedByUser)
				{
					NLogDebug.WriteLine("Uart: " + PortName + " closed by user");
					return -1;
				}

				if (!IsOpen)
				{
					NLogDebug.WriteLine("Uart: " + PortName + " is not open");
				}

				if (!IsOpen && !TryOpen())
				{
					NLogDebug.WriteLine("Uart: " + PortName + " TryOpen not open");
					return -1;
				}

				// Counts read timeouts that happen after some data has arrived. When 2000 of them
				// have occurred, the loop stops even before the deadline.
				int EndOfDataCnt;
				var startReadTime = _tickCount;
				// Example: ReceiveTimeout 3000 with additionalTimeoutMS 10000 gives 13000 ms, used
				// both as the deadline and as the timeout of each single read.
				var overallTimeout = ReceiveTimeout + additionalTimeoutMS;
				int currReceived = 0;
				int receivedTotal = 0;

				ReadTimeout = ReceiveTimeout + additionalTimeoutMS;
				BaseStream.ReadTimeout = ReceiveTimeout + additionalTimeoutMS;

				if (!string.IsNullOrWhiteSpace(PhoneForCSD))
				{
					EndOfDataCnt = 2000; //EndOfDataCount - нужно, т.к. Read не определяет конец пакета.
				}
				else
				{
					EndOfDataCnt = 2000; //EndOfDataCount - нужно, т.к. Read не определяет конец пакета.
				}

				lock (_syncRoot)
				{
					BlockEventHandler?.Invoke(this, new BlockEventHandlerArgs("Uart Recv " + PortName, true));

					// Set after a no-answer or failed exchange, and cleared only when a predicate
					// accepts a reply. Discarding first keeps a late reply to an earlier request
					// from being read as this one's answer.
					if (_isNeedToDiscardBuffer)
					{
						DiscardInBuffer();
						DiscardOutBuffer();
					}

					DataSendEventHandler?.Invoke(null, null);
					Write(message, 0, message.Length);

					// Elapsed time is masked to the low 31 bits so it stays right when the tick
					// count wraps. Starting at int.MaxValue-100 and now at 50 after the wrap gives
					// (50-(int.MaxValue-100)) & int.MaxValue = 151 ms.
					while (((_tickCount - startReadTime) & int.MaxValue) < overallTimeout && EndOfDataCnt > 0)
					{
						try
						{
							currReceived = 0;
							// Appends after the bytes already read and never asks for more than
							// the space left up to maxLen.
							currReceived = BaseStream.Read(buffer, receivedTotal, maxLen - receivedTotal);
							receivedTotal += currReceived;

							if (isAnswerRecived != null)
							{
								var dataRecived = new byte[receivedTotal];
								Array.Copy(buffer, dataRecived, receivedTotal);

								if (isAnswerRecived.Invoke(dataRecived, message))
								{
									_isNeedToDiscardBuffer = false;
									break;
								}
							}

							// Stops once maxLen bytes are in, since no space is left.
							if (receivedTotal >= maxLen)
							{
								break;
							}
						}
						catch (TimeoutException)
						{
							NLogDebug.WriteLine("UART TimeoutException: ");
							// A timeout before any data only repeats the wait until the deadline.
							// Timeouts after data count down EndOfDataCnt.
							if (receivedTotal > 0)
							{
								EndOfDataCnt--;
							}
							NLogDebug.WriteLine("--UART TimeoutException: totalReceived = " + receivedTotal);
							NLogDebug.WriteLine("--UART TimeoutException: EndOfDataCnt = " + EndOfDataCnt);
						}
						catch (Exception e)
						{
							// -1 passes both checks below unchanged and is returned as the failure
							// signal.
							receivedTotal = -1;
							base.Close();
							NLogDebug.WriteLine("Recv exception: " + e);
							CurrentStatus = ComCurrentStatus.Error;
							break;
						}
					}


					// An empty reply sets NoAnswer and makes the next exchange discard the port
					// buffers first.
					if (receivedTotal == 0)
					{
						CurrentStatus = ComCurrentStatus.NoAnswer;
						_isNeedToDiscardBuffer = true;
						return 0;
					}

					if (receivedTotal > 0)
					{
						DataReceivedEventHandler?.Invoke(null, null);

						if (!IsSilentStatus)
						{
							CurrentStatus = ComCurrentStatus.AnswerOk;
						}
					}

					return receivedTotal;
				}
			}
			catch (Exception exception)
			{
				NLogDebug.WriteLine("Ошибка Uart:");
				NLogDebug.WriteLine(exception.Message);
				NLogDebug.WriteLine(exception.StackTrace);
				CurrentStatus = ComCurrentStatus.Error;
				_isNeedToDiscardBuffer = true;
				return 0;
			}
			finally
			{
				BlockEventHandler?.Invoke(this, new BlockEventHandlerArgs("Uart Recv " + PortName, false));
			}
		}

		private bool _isNeedToDiscardBuffer { get; set; }

		/// <summary>
		/// Hides SerialPort.Close and adds the lock and Block notifications. A call made through a
		/// SerialPort-typed reference runs the base method instead.
		/// </summary>
		public new void Close()
		{
			lock (_syncRoot)
			{
				try
				{
					BlockEventHandler?.Invoke(this, new BlockEventHandlerArgs("Uart Close " + PortName, true));
					base.Close();
					return;
				}
				finally
				{
					BlockEventHandler?.Invoke(this, new BlockEventHandlerArgs("Uart Close " + PortName, false));
				}
			}
		}

		#endregion
	}
}
