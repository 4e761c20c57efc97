// Stand-in for the TBK heat meter (a device, which can't be had here). Own code, written from the
// frames the protocol code sends; it answers from tables it is given, not canned replies.
//
// A TCP listener on 127.0.0.1 that answers the raw TBK frames (no extra header):
//   read 01, write 05, indexed read 15 and write 16, level 17, archive 0E and interval archive 0F,
//   from a register table, array registers and archive records. A frame whose address is neither
//   NetworkAddress nor 255 gets no answer. A write to a register or array above the current level,
//   a read of an unknown register and a level whose password it doesn't hold are refused (E5).
//   For the GSM server, ConnectTo dials out, sends the 14-byte login frame and then answers there.
//
// API (tests start it in-process):
//   var meter = TbkMeter.CreateSample();      // module 8002 sample table (below); or new TbkMeter()
//   int port = meter.Start();                  // port 0 = any free port; meter.Port after start
//   meter.SetRegister("0100", bytes, writeLevel: 2); meter.SetFloat("0200", 1.5f);
//   meter.GetRegister("0100");                 // what was written
//   meter.SetArray("0300", elements, writeLevel: 2); meter.GetArrayElement("0300", 3);
//   meter.AddArchiveRecord("0400", time, 1.5f);  // null value = a slot with no data (empty record)
//   meter.SetArchiveStep("0400", ArchiveStep.Hour); // Hour, Day, Month or Interval (F020's length)
//   meter.SetLevelPassword(2, new byte[] { 0x78, 0x56, 0x34, 0x12 }); meter.Level;
//   meter.Clock = new DateTime(...);          // runs on from there; F017/F018 are read from it
//   meter.ConnectTo("127.0.0.1", serverPort); // GSM call-back
//   meter.Stop();                              // or Dispose
// Register values are the value bytes of the answer, low byte first (a float is its 4 LE bytes).
// An archive request whose first parameter has a step gets Amount slots from the asked time on, as
// the device keeps them; without a step, the first Amount records at or after the asked time. One
// record per slot, 5 bytes per asked parameter (LE float and a status byte 0; NaN where a
// parameter has no value); a slot where no asked parameter has a value gives an empty record.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TbkDeviceStandIn
{
    public class TbkMeter : IDisposable
    {
        private readonly object _sync = new object();
        private readonly Dictionary<string, byte[]> _registers = new Dictionary<string, byte[]>();
        private readonly Dictionary<string, byte[][]> _arrays = new Dictionary<string, byte[][]>();
        private readonly Dictionary<string, byte> _writeLevels = new Dictionary<string, byte>();
        private readonly Dictionary<string, SortedDictionary<DateTime, float?>> _archives = new Dictionary<string, SortedDictionary<DateTime, float?>>();
        private readonly Dictionary<string, ArchiveStep> _steps = new Dictionary<string, ArchiveStep>();
        private readonly Dictionary<byte, byte[]> _passwords = new Dictionary<byte, byte[]>();
        private readonly List<TcpClient> _clients = new List<TcpClient>();
        private TcpListener _listener;
        private TimeSpan _clockOffset;

        public byte NetworkAddress { get; set; } = 1;

        /// <summary>Current access level; 0 until a level request with the held password.</summary>
        public byte Level { get; private set; }

        public int Port { get; private set; }

        public DateTime Clock
        {
            get => DateTime.Now + _clockOffset;
            set => _clockOffset = value - DateTime.Now;
        }

        /// <summary>
        /// Module 8002 (the BD sample), serial 1234, series 0021, the clock now, pause mode, interval
        /// code 00 (5 s), checkout day 1 hour 0, archive starts two days back, new archive read (F01D
        /// byte 3 bit 7, software version 0x21), floats 0100-0102 (write levels 1, 2, 3) and 0200-0203,
        /// tariffs 0300 (8 floats, write level 2), hour archive 0400-0402 and day archive 0410-0411 (no steps)
        /// (three records each, the middle hour empty), three winter events and none in summer.
        /// Level 1 is granted with 00000000, level 2 with 78 56 34 12 (installer password "12345678").
        /// </summary>
        public static TbkMeter CreateSample()
        {
            var meter = new TbkMeter();
            var now = DateTime.Now;
            var start = now.Date.AddDays(-2);
            meter.SetRegister("F000", new byte[] { 0x02, 0x80 });
            meter.SetRegister("F001", new byte[] { 0x34, 0x12 });
            meter.SetRegister("F040", new byte[] { 0x21, 0x00 });
            meter.SetRegister("F01A", new byte[] { 0x01 });
            meter.SetRegister("F020", new byte[] { 0x00 });
            meter.SetRegister("F022", new byte[] { 0x01 });
            meter.SetRegister("F023", new byte[] { 0x00 });
            foreach (var address in new[] { "031E", "031F", "0320" })
                meter.SetRegister(address, new[] { Bcd(start.Hour), Bcd(start.Day), Bcd(start.Month), Bcd(start.Year - 2000) });
            meter.SetArray("031D", new[] { new[] { Bcd(start.Hour), Bcd(start.Day), Bcd(start.Month), Bcd(start.Year - 2000) }, new byte[4] });
            meter.SetRegister("F01D", new byte[] { 0x00, 0x00, 0x00, 0x80 });
            meter.SetRegister("F002", new byte[] { 0x21, 0x00, 0x00, 0x00 });
            meter.SetFloat("0005", 1);
            meter.SetFloat("0100", 10.5f, 1);
            meter.SetFloat("0101", 20.5f, 2);
            meter.SetFloat("0102", 30.5f, 3);
            meter.SetFloat("0200", 1.25f);
            meter.SetFloat("0201", 12.5f);
            meter.SetFloat("0202", 70.0f);
            meter.SetFloat("0203", 40.0f);
            meter.SetArray("0300", Enumerable.Range(1, 8).Select(i => BitConverter.GetBytes(i * 1.5f)).ToArray(), 2);
            var hour = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0).AddHours(-3);
            for (int i = 0; i < 3; i++)
            {
                for (int p = 0; p < 3; p++)
                    meter.AddArchiveRecord("040" + p, hour.AddHours(i), i == 1 ? (float?)null : 100 * p + i + 0.5f);
                for (int p = 0; p < 2; p++)
                    meter.AddArchiveRecord("041" + p, start.AddDays(i - 1), 1000 * p + i + 0.25f);
            }
            meter.SetRegister("090C", new byte[] { 0x03, 0x00 });
            meter.SetRegister("0916", new byte[] { 0x00, 0x00 });
            var events = Enumerable.Range(0, 3).Select(i => now.AddHours(-10 + i)).ToArray();
            meter.SetArray("090D", events.Select(e => new[] { (byte)0, Bcd(e.Day), Bcd(e.Month), Bcd(e.Year - 2000) }).ToArray());
            meter.SetArray("090E", events.Select(e => new[] { (byte)0, Bcd(e.Second), Bcd(e.Minute), Bcd(e.Hour) }).ToArray());
            meter.SetArray("090F", events.Select((e, i) => new byte[] { (byte)(i + 1), 0, 0, 0 }).ToArray());
            meter.SetArray("0910", events.Select(e => new byte[4]).ToArray());
            meter.SetLevelPassword(1, new byte[4]);
            meter.SetLevelPassword(2, new byte[] { 0x78, 0x56, 0x34, 0x12 });
            return meter;
        }

        public void SetRegister(string address, byte[] value, byte writeLevel = 0)
        {
            lock (_sync)
            {
                _registers[address.ToUpperInvariant()] = value;
                _writeLevels[address.ToUpperInvariant()] = writeLevel;
            }
        }

        public void SetFloat(string address, float value, byte writeLevel = 0)
        {
            SetRegister(address, BitConverter.GetBytes(value), writeLevel);
        }

        public byte[] GetRegister(string address)
        {
            lock (_sync)
                return _registers.TryGetValue(address.ToUpperInvariant(), out var value) ? value : null;
        }

        public void SetArray(string address, byte[][] elements, byte writeLevel = 0)
        {
            lock (_sync)
            {
                _arrays[address.ToUpperInvariant()] = elements;
                _writeLevels[address.ToUpperInvariant()] = writeLevel;
            }
        }

        public byte[] GetArrayElement(string address, int index)
        {
            lock (_sync)
                return _arrays[address.ToUpperInvariant()][index];
        }

        public void AddArchiveRecord(string address, DateTime time, float? value)
        {
            lock (_sync)
            {
                if (!_archives.TryGetValue(address.ToUpperInvariant(), out var records))
                    _archives[address.ToUpperInvariant()] = records = new SortedDictionary<DateTime, float?>();
                records[time] = value;
            }
        }

        public void SetArchiveStep(string address, ArchiveStep step)
        {
            lock (_sync)
                _steps[address.ToUpperInvariant()] = step;
        }

        public void SetLevelPassword(byte level, byte[] password)
        {
            lock (_sync)
                _passwords[level] = password;
        }

        public int Start(int port = 0)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            new Thread(() =>
            {
                try
                {
                    while (true)
                        Serve(_listener.AcceptTcpClient());
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
                catch (InvalidOperationException) { }
            }) { IsBackground = true }.Start();
            return Port;
        }

        /// <summary>
        /// GSM call-back: connects to the server, sends the login frame
        /// 68 08 08 68 C A 1B A MTlo MThi SNlo SNhi CS 16 and then answers requests on that socket.
        /// </summary>
        public void ConnectTo(string host, int port)
        {
            var client = new TcpClient(host, port);
            var module = GetRegister("F000");
            var serial = GetRegister("F001");
            var body = new byte[] { 0x40, NetworkAddress, 0x1B, NetworkAddress, module[0], module[1], serial[0], serial[1] };
            client.GetStream().Write(Long(body));
            Serve(client);
        }

        public void Stop()
        {
            _listener?.Stop();
            lock (_clients)
            {
                foreach (var client in _clients)
                    client.Close();
                _clients.Clear();
            }
        }

        public void Dispose() => Stop();

        private void Serve(TcpClient client)
        {
            lock (_clients)
                _clients.Add(client);
            new Thread(() =>
            {
                var received = new List<byte>();
                var buffer = new byte[512];
                try
                {
                    var stream = client.GetStream();
                    int count;
                    while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        received.AddRange(buffer.Take(count));
                        byte[] frame;
                        while ((frame = TakeFrame(received)) != null)
                        {
                            var answer = Answer(frame);
                            if (answer != null)
                                stream.Write(answer);
                        }
                    }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
                catch (InvalidOperationException) { }
                finally
                {
                    client.Close();
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Cuts one whole frame off the front of the received bytes: 10 .. (9 bytes) or 68 L L 68 ..
        /// (L + 6 bytes); bytes that start no frame are dropped. Null until a frame is complete.
        /// </summary>
        private static byte[] TakeFrame(List<byte> received)
        {
            while (received.Count > 0 && received[0] != 0x10 && received[0] != 0x68)
                received.RemoveAt(0);
            if (received.Count == 0 || (received[0] == 0x68 && received.Count < 2))
                return null;
            int length = received[0] == 0x10 ? 9 : received[1] + 6;
            if (received.Count < length)
                return null;
            var frame = received.Take(length).ToArray();
            received.RemoveRange(0, length);
            return frame;
        }

        /// <summary>The answer to one request frame, or null where the device stays silent.</summary>
        private byte[] Answer(byte[] frame)
        {
            bool isShort = frame[0] == 0x10;
            int bodyStart = isShort ? 1 : 4;
            if (frame[frame.Length - 1] != 0x16
                || Sum(frame, bodyStart, frame.Length - 2 - bodyStart) != frame[frame.Length - 2]
                || (!isShort && (frame[3] != 0x68 || frame[1] != frame[2])))
                return null;
            byte counter = frame[bodyStart];
            byte address = frame[bodyStart + 1];
            byte command = frame[bodyStart + 2];
            if (address != NetworkAddress && address != 255)
                return null;
            var data = frame.Skip(bodyStart + 3).Take(frame.Length - 2 - bodyStart - 3).ToArray();
            string register = data.Length >= 2 ? $"{data[1]:X2}{data[0]:X2}" : null;
            lock (_sync)
            {
                switch (command)
                {
                    case 0x01:
                        var value = ReadRegister(register);
                        return value == null ? Refused : Value(counter, value);
                    case 0x05:
                        return Write(register, () => WriteRegister(register, data.Skip(2).ToArray()));
                    case 0x15:
                        int index = data[2] | (data[3] << 8);
                        if (!_arrays.TryGetValue(register, out var elements) || index >= elements.Length)
                            return Refused;
                        return Value(counter, elements.Skip(index).Take(data[4]).SelectMany(e => e).ToArray());
                    case 0x16:
                        int writeIndex = data[2] | (data[3] << 8);
                        if (!_arrays.TryGetValue(register, out var array) || writeIndex >= array.Length)
                            return Refused;
                        return Write(register, () => array[writeIndex] = data.Skip(4).ToArray());
                    case 0x17:
                        byte level = data[0];
                        if (level != 0 && !(_passwords.TryGetValue(level, out var password) && password.SequenceEqual(data.Skip(1))))
                            return Refused;
                        Level = level;
                        return Long(new byte[] { counter, NetworkAddress, level });
                    case 0x0E:
                    case 0x0F:
                        return Archive(counter, data, command == 0x0F);
                    default:
                        return null;
                }
            }
        }

        private static readonly byte[] Refused = { 0xE5 };

        private byte[] Write(string register, Action write)
        {
            if (!_writeLevels.TryGetValue(register, out var writeLevel) || writeLevel > Level)
                return Refused;
            write();
            return new byte[] { 0xA2 };
        }

        private byte[] ReadRegister(string register)
        {
            var clock = Clock;
            if (register == "F017")
                return new[] { (byte)0, Bcd(clock.Day), Bcd(clock.Month), Bcd(clock.Year - 2000) };
            if (register == "F018")
                return new[] { (byte)0, Bcd(clock.Second), Bcd(clock.Minute), Bcd(clock.Hour) };
            return _registers.TryGetValue(register, out var value) ? value : null;
        }

        private void WriteRegister(string register, byte[] value)
        {
            var clock = Clock;
            if (register == "F017")
                Clock = new DateTime(2000 + FromBcd(value[3]), FromBcd(value[2]), FromBcd(value[1]), clock.Hour, clock.Minute, clock.Second);
            else if (register == "F018")
                Clock = new DateTime(clock.Year, clock.Month, clock.Day, FromBcd(value[3]), FromBcd(value[2]), FromBcd(value[1]));
            else
                _registers[register] = value;
        }

        /// <summary>
        /// 0E: YY MM DD hh mm Amount P1lo P1hi ..; 0F: YY MM DD hh mm ss Amount P1lo P1hi .. (BCD time).
        /// Records: len YY MM DD hh mm [ss] then 5 bytes per parameter; len 5 (6) is an empty record.
        /// </summary>
        private byte[] Archive(byte counter, byte[] data, bool interval)
        {
            int timeLength = interval ? 6 : 5;
            var from = new DateTime(2000 + FromBcd(data[0]), FromBcd(data[1]), FromBcd(data[2]), FromBcd(data[3]), FromBcd(data[4]), interval ? FromBcd(data[5]) : 0);
            int amount = data[timeLength];
            var registers = new List<string>();
            for (int i = timeLength + 1; i + 1 < data.Length; i += 2)
                registers.Add($"{data[i + 1]:X2}{data[i]:X2}");
            var archives = registers.Select(r => _archives.TryGetValue(r, out var records) ? records : new SortedDictionary<DateTime, float?>()).ToList();
            var times = archives.SelectMany(a => a.Keys).Where(t => t >= from).Distinct().OrderBy(t => t).Take(amount);
            if (registers.Count > 0 && _steps.TryGetValue(registers[0], out var step))
                times = Enumerable.Range(0, amount).Select(i => Slot(from, step, i));
            var body = new List<byte> { counter, NetworkAddress };
            foreach (var time in times)
            {
                var values = archives.Select(a => a.TryGetValue(time, out var v) ? v : null).ToList();
                var record = new List<byte> { Bcd(time.Year - 2000), Bcd(time.Month), Bcd(time.Day), Bcd(time.Hour), Bcd(time.Minute) };
                if (interval)
                    record.Add(Bcd(time.Second));
                if (values.Any(v => v != null))
                    foreach (var v in values)
                        record.AddRange(BitConverter.GetBytes(v ?? float.NaN).Append((byte)0));
                if (body.Count + 1 + record.Count > 247)
                    break;
                body.Add((byte)record.Count);
                body.AddRange(record);
            }
            return Long(body.ToArray());
        }

        private DateTime Slot(DateTime from, ArchiveStep step, int index)
        {
            switch (step)
            {
                case ArchiveStep.Hour: return from.AddHours(index);
                case ArchiveStep.Day: return from.AddDays(index);
                case ArchiveStep.Month: return from.AddMonths(index);
                default:
                    var code = ReadRegister("F020");
                    int[] seconds = { 5, 15, 30, 60, 300, 900, 1800 };
                    return from.AddSeconds(index * (code != null && code[0] < seconds.Length ? seconds[code[0]] : 5));
            }
        }

        /// <summary>Short frame 10 C A v0..v3 CS 16 for a 4-byte value, else a long frame.</summary>
        private byte[] Value(byte counter, byte[] value)
        {
            var body = new[] { counter, NetworkAddress }.Concat(value).ToArray();
            if (value.Length != 4)
                return Long(body);
            return new byte[] { 0x10 }.Concat(body).Concat(new[] { Sum(body, 0, body.Length), (byte)0x16 }).ToArray();
        }

        private static byte[] Long(byte[] body)
        {
            return new byte[] { 0x68, (byte)body.Length, (byte)body.Length, 0x68 }.Concat(body).Concat(new[] { Sum(body, 0, body.Length), (byte)0x16 }).ToArray();
        }

        private static byte Sum(byte[] bytes, int start, int count)
        {
            int sum = 0;
            for (int i = start; i < start + count; i++)
                sum += bytes[i];
            return (byte)(sum % 256);
        }

        private static byte Bcd(int value) => (byte)(value / 10 * 16 + value % 10);

        private static int FromBcd(byte value) => value / 16 * 10 + value % 16;
    }

    public enum ArchiveStep
    {
        Hour,
        Day,
        Month,
        Interval
    }
}
