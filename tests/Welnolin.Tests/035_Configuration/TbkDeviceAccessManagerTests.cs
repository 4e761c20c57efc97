using Microsoft.VisualStudio.TestTools.UnitTesting;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.Programs.Tbk.TbkService.Configuration;
using Welnolin.Tests.ImportExport;

namespace Welnolin.Tests.Configuration
{
    [TestClass]
    public class TbkDeviceAccessManagerTests
    {
        /// <summary>The installer level opens with the settings' password and not with another.</summary>
        [TestMethod]
        public void InstallerLevel_OpensWithTheSettingsPassword()
        {
            using var device = new TbkServiceDevice();
            var accessManager = TbkDeviceAccessManager.GetInstance();

            TbkServiceConfiguration.GetInstance().Password2 = "11111111";
            Assert.IsFalse(accessManager.ChangeLevel(device.CreateDevice(), ParamAccessType.Installer));
            Assert.AreEqual(ParamAccessType.User, accessManager.CurrentAccessType);

            TbkServiceConfiguration.GetInstance().Password2 = "12345678";
            Assert.IsTrue(accessManager.ChangeLevel(device.CreateDevice(), ParamAccessType.Installer));
            Assert.AreEqual(ParamAccessType.Installer, accessManager.CurrentAccessType);
            Assert.AreEqual(2, device.Meter.Level);
        }

        /// <summary>
        /// Factory access goes through the sign-in service, whose stand-in refuses even a
        /// token kept in the settings; the program stays at user level.
        /// </summary>
        [TestMethod]
        public void FactoryLevel_IsRefusedBySignInService()
        {
            using var device = new TbkServiceDevice();
            var configuration = TbkServiceConfiguration.GetInstance();
            configuration.Login = "service";
            configuration.Token = "token";
            configuration.ExpirationTokenTime = System.DateTime.Now.AddDays(1).Ticks;

            Assert.IsFalse(TbkDeviceAccessManager.GetInstance().ChangeLevel(device.CreateDevice(), ParamAccessType.Factory));

            Assert.AreEqual(ParamAccessType.User, TbkDeviceAccessManager.GetInstance().CurrentAccessType);
            Assert.AreNotEqual(3, device.Meter.Level);
        }
    }
}
