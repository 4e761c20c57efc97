using System.Linq;
using System.Reflection;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Welnolin.M2M.Tbk.ArchiveStatus.Converter;

namespace Welnolin.Tests.ArchiveStatusConverterTests
{
    [TestClass]
    public class ArchiveStatusConverterTests
    {
        [TestMethod]
        public void EventRecords_GiveTheirTexts()
        {
            var normal = new byte[4];
            var g1Min = new byte[] { 0x01, 0, 0, 0 };

            Assert.AreEqual("Состояние в норме", ArchiveStatusConverter.GetWarningAndEmergencyStatus(normal, normal, "8002"));
            Assert.AreEqual(EmergencyAndWarningArchType.G1_MIN.Description, ArchiveStatusConverter.GetWarningAndEmergencyStatus(g1Min, normal, "8002"));
            // Against the previous record, a condition that has gone is reported as back to normal.
            Assert.AreNotEqual("Состояние в норме", ArchiveStatusConverter.GetWarningAndEmergencyStatus(normal, normal, g1Min, normal, "8002"));
        }

        [TestMethod]
        public void EventTexts_NameTheChannelsOfTheModule()
        {
            var normal = new byte[4];
            var g6Min = new byte[] { 0, 0x04, 0, 0 };
            var p4BeyondLimits = new byte[] { 0, 0x08, 0, 0 };

            StringAssert.Contains(ArchiveStatusConverter.GetWarningAndEmergencyStatus(normal, normal, g6Min, normal, "8015"), "G подпитка в норме");
            StringAssert.Contains(ArchiveStatusConverter.GetWarningAndEmergencyStatus(normal, p4BeyondLimits, normal, normal, "8023"), "P гвс зима");
        }

        [TestMethod]
        public void ShortEventRecord_GivesNoTextInsteadOfException()
        {
            var normal = new byte[4];

            Assert.IsNull(ArchiveStatusConverter.GetWarningAndEmergencyStatus(new byte[] { 1, 0 }, normal, "8002"));
            Assert.IsNull(ArchiveStatusConverter.GetWarningAndEmergencyStatus(normal, new byte[] { 1 }, normal, normal, "8002"));
        }

        [TestMethod]
        public void EventKinds_HaveCodesOfTheirOwn()
        {
            var kinds = typeof(EmergencyAndWarningArchType).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(f => (EmergencyAndWarningArchType)f.GetValue(null)).ToList();

            Assert.IsFalse(EmergencyAndWarningArchType.WATER_1 == EmergencyAndWarningArchType.WATER_2);
            Assert.IsFalse(EmergencyAndWarningArchType.STOP_CLOSE == EmergencyAndWarningArchType.TRIGGER_INPUT_K1);
            CollectionAssert.AllItemsAreUnique(kinds.Select(k => k.Value).ToList());
        }

        [TestMethod]
        public void InterruptionAndSystemRecords_GiveTheirTexts()
        {
            Assert.AreEqual("Запись простого параметра \"Tхв\" (0100) через RS-485",
                ArchiveStatusConverter.GetInterruptionArchiveStatus(36, new byte[] { 0x01, 0x00 }, "Tхв"));
            Assert.AreEqual("Включение питания", ArchiveStatusConverter.GetSystemArchiveEventsStatus(1, new byte[] { 1, 0, 0, 0 }));
            Assert.AreEqual("Выключение питания", ArchiveStatusConverter.GetSystemArchiveEventsStatus(1, new byte[] { 0, 0, 0, 0 }));
        }
    }
}
