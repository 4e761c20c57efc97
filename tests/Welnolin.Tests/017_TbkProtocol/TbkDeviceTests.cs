using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TbkDeviceStandIn;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.M2M.Base.DataTransfers;
using Welnolin.M2M.Base.Protocols.Base.Exceptions;
using Welnolin.M2M.Tbk.TbkProtocol;
using Welnolin.M2M.Tbk.TbkProtocol.Exceptions;

namespace Welnolin.Tests.TbkProtocolTests
{
    /// <summary>
    /// TbkDevice over the real TcpConnection and TcpClientDataTransfer against the meter stand-in.
    /// </summary>
    [TestClass]
    public class TbkDeviceTests
    {
        private TbkMeter _meter;
        private TcpConnection _connection;
        private TbkDevice _device;

        [TestInitialize]
        public void Init()
        {
            _meter = TbkMeter.CreateSample();
            int port = _meter.Start();
            _connection = new TcpConnection(new Device { TcpIpaddress = "127.0.0.1", TcpPort = port });
            _device = new TbkDevice(new TcpClientDataTransfer(_connection)) { NetworkDeviceAddress = _meter.NetworkAddress };
        }

        [TestCleanup]
        public void Cleanup()
        {
            _connection.Close();
            _meter.Stop();
        }

        [TestMethod]
        public void ReadsFloatAndDeviceState()
        {
            Assert.AreEqual(1.25, _device.ReadDoubleValue("0200"));
            _device.ThrowIfCommunicationTestFailed();
            _device.ThrowIfDeviceMismatch("8002");
            Assert.ThrowsExactly<DeviceMismatchException>(() => _device.ThrowIfDeviceMismatch("8003"));

            var state = new TbkDeviceState();
            _device.RefreshDeviceState(state);

            Assert.AreEqual(TbkDeviceState.Pause, state.State);
            Assert.AreEqual("1234", state.Serial);
            Assert.IsTrue(Math.Abs((state.CurrentDateTime.Value - DateTime.Now).TotalSeconds) < 5);
            Assert.AreEqual(DateTime.Now.Date.AddDays(-2), state.HourArchiveStartDate);
            Assert.AreEqual(DateTime.Now.Date.AddDays(-2), state.IntervalArchiveStartDate);
            Assert.AreEqual(1, state.CheckoutDay);
            Assert.AreEqual(0, state.CheckoutHour);
        }

        [TestMethod]
        public void ReadsHourArchive_WithEmptyRecord()
        {
            var hour = DateTime.Today.AddDays(-1).AddHours(1);
            _meter.SetArchiveStep("0400", ArchiveStep.Hour);
            _meter.AddArchiveRecord("0400", hour, 1.5f);
            _meter.AddArchiveRecord("0400", hour.AddHours(2), 3.5f);
            _meter.AddArchiveRecord("0401", hour, 10.5f);
            _meter.AddArchiveRecord("0401", hour.AddHours(2), 30.5f);

            List<TbkDeviceArchive2> records = _device.ReadArchive(new List<string> { "0400", "0401" }, hour, 3);

            CollectionAssert.AreEqual(new[] { hour, hour, hour.AddHours(1), hour.AddHours(1), hour.AddHours(2), hour.AddHours(2) }, records.Select(r => r.DateTime).ToArray());
            CollectionAssert.AreEqual(new double?[] { 1.5, 10.5, null, null, 3.5, 30.5 }, records.Select(r => r.Value).ToArray());
            CollectionAssert.AreEqual(new[] { "0400", "0401", "0400", "0401", "0400", "0401" }, records.Select(r => r.Address).ToArray());

            List<TbkDeviceArchive> single = _device.ReadArchive("0400", hour, 3);
            CollectionAssert.AreEqual(new double?[] { 1.5, null, 3.5 }, single.Select(r => r.Value).ToArray());
        }

        [TestMethod]
        public void ReadsIndexArray_FromAnyStart()
        {
            var read = new Dictionary<int, byte[]>();
            byte[][] tariffs = _device.ReadArray("0300", 2, 4, 4, (i, value) => read[i] = value);

            CollectionAssert.AreEqual(new[] { 4.5f, 6f, 7.5f, 9f }, tariffs.Select(t => BitConverter.ToSingle(t)).ToArray());
            CollectionAssert.AreEqual(tariffs, Enumerable.Range(2, 4).Select(i => read[i]).ToArray());
        }

        /// <summary>
        /// A chunk of the fast read that the device answers short leaves its elements unfilled.
        /// </summary>
        [TestMethod]
        public void ReadsArrayFast_LeavingAShortChunkUnfilled()
        {
            _meter.SetArray("0500", Enumerable.Range(1, 18).Select(i => new[] { (byte)i }).ToArray());

            CollectionAssert.AreEqual(Enumerable.Range(1, 16).Select(i => (byte)i).ToArray(), _device.ReadMemoryValueFast("0500", 0, 20));
        }

        /// <summary>
        /// A connection over a modem's socket that the server has already closed is released
        /// without an error.
        /// </summary>
        [TestMethod]
        public void ConnectionOverAClosedSocket_IsReleased()
        {
            var client = new TcpClient("127.0.0.1", _meter.Port);
            var connection = new TcpConnection(client);
            client.Close();

            connection.Dispose();
        }
    }
}
