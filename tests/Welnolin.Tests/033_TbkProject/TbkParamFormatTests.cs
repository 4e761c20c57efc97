using System;
using System.Globalization;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Welnolin.Base.Tool.ProjectInterfaces.Exceptions;
using Welnolin.Programs.Tbk.TbkService.TbkProject.Imp;

namespace Welnolin.Tests.TbkProject
{
    [TestClass]
    public class TbkParamFormatTests
    {
        /// <summary>
        /// The value texts of the BD data formats both ways: a float, the BCD clock (the date and
        /// time written with the computer's clock come as "dd.MM.yyyy HH:mm:ss"), a hex number low
        /// byte first, and a wrong text refused.
        /// </summary>
        [TestMethod]
        public void DataFormats_FormatAndParseTheDeviceBytes()
        {
            var floatFormat = new TbkParamFormat(1);
            Assert.AreEqual(1.5.ToString(CultureInfo.CurrentCulture), floatFormat.Format(BitConverter.GetBytes(1.5f)));
            CollectionAssert.AreEqual(BitConverter.GetBytes(2.25f), floatFormat.Parse(2.25.ToString(CultureInfo.CurrentCulture)));

            var date = new TbkParamFormat(3);
            Assert.AreEqual("14.12.2026", date.Format(new byte[] { 0, 0x14, 0x12, 0x26 }));
            CollectionAssert.AreEqual(new byte[] { 0, 0x14, 0x12, 0x26 }, date.Parse("14.12.2026 12:30:05"));
            var time = new TbkParamFormat(2);
            Assert.AreEqual("12:30:05", time.Format(new byte[] { 0, 0x05, 0x30, 0x12 }));
            CollectionAssert.AreEqual(new byte[] { 0, 0x05, 0x30, 0x12 }, time.Parse("14.12.2026 12:30:05"));

            var hex = new TbkParamFormat(0x82);
            Assert.AreEqual(2, hex.Size);
            Assert.AreEqual("8002", hex.Format(new byte[] { 0x02, 0x80 }));
            CollectionAssert.AreEqual(new byte[] { 0x34, 0x12 }, hex.Parse("1234"));

            Assert.ThrowsExactly<ParamFormatInvalidValueException>(() => floatFormat.Parse("abc"));
            Assert.IsFalse(hex.CheckFormat("12345", "5", "12345"));
        }
    }
}
