using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.M2M.Base.DataTransfers;
using Welnolin.Programs.Tbk.TbkService;
using Welnolin.Programs.Tbk.TbkService.Configuration;
using Welnolin.Tests.ImportExport;

namespace Welnolin.Tests.CalibrationUI
{
    /// <summary>
    /// The calibration tabs' view models against the meter stand-in (module 8002, below the
    /// eight-channel modules, so the lower key set of TbkCalibratorConfig).
    /// </summary>
    [TestClass]
    public class CalibrationViewModelsTests
    {
        /// <summary>
        /// The calibration tabs as MainWindow joins them: ApplicationViewModel over the device,
        /// SetCalibration for the project's module. The stable readings are set quick in the
        /// settings (two equal values, no delay).
        /// </summary>
        private static ApplicationViewModel Calibration(TbkServiceDevice device, string module)
        {
            var configuration = TbkServiceConfiguration.GetInstance();
            configuration.TermoMeasurementsLimitTimeMS = configuration.PreassureMeasurementsLimitTimeMS = 5000;
            configuration.TermoMeasurementsDelayMS = configuration.PreassureMeasurementsDelayMS = 0;
            configuration.TermoMeasurementsAmount = configuration.PreassureMeasurementsAmount = 2;
            configuration.TermoMeasurementsAcceptError = configuration.PreassureMeasurementsAcceptError = 0.001;
            var dataTransfer = new TcpClientDataTransfer(device.Connection);
            var application = new ApplicationViewModel(device.ConfigurationViewModel, device.Context, dataTransfer);
            application.SetCalibration(device.Context, dataTransfer, module);
            return application;
        }

        /// <summary>
        /// Begins behind the factory level: the test grants the stand-in the level-3 password
        /// TbkDeviceAccessManager's factory check sends, and puts the program at factory access.
        /// </summary>
        private static void BeginAtFactoryLevel(TbkServiceDevice device)
        {
            device.Meter.SetLevelPassword(3, new byte[4]);
            TbkDeviceAccessManager.GetInstance().SetAccessLevel(ParamAccessType.FACTORY);
        }

        private static float Register(TbkServiceDevice device, string address)
        {
            return BitConverter.ToSingle(device.Meter.GetRegister(address));
        }

        /// <summary>
        /// Old settings read, R11 measured on the first reference and the rest on the second,
        /// the results computed and written to the device.
        /// </summary>
        [TestMethod]
        public void TermoCalibration_ReadsMeasuresComputesAndWrites()
        {
            using var device = new TbkServiceDevice();
            device.Meter.SetFloat("0100", 200f, 3);
            foreach (var address in new[] { "0111", "0112", "0113", "0114", "0115" })
                device.Meter.SetFloat(address, 1f, 3);
            var viewModel = Calibration(device, "8002").CalibrationControlViewModel;
            BeginAtFactoryLevel(device);
            viewModel.R11Etalon.Value = 100;
            viewModel.R12Etalon.Value = 180;

            viewModel.ReadOldSettingsCommand.ExecuteAsync().Wait();
            device.Meter.SetFloat("0404", 101f);
            viewModel.ReadSingleMeasurementCommand.ExecuteAsync(viewModel.MeasurementR11).Wait();
            device.Meter.SetFloat("0404", 185f);
            foreach (var address in new[] { "0405", "0406", "0407", "0418" })
                device.Meter.SetFloat(address, 50f);
            viewModel.ReadAllMeasurementsCommand.ExecuteAsync().Wait();

            Assert.AreEqual(200, viewModel.CurrentRop.Value);
            Assert.AreEqual(200.0 * (100 - 180) / (101 - 185), viewModel.ResultRop.Value.Value, 1e-9);
            double? resultDR1 = viewModel.ResultDR1.Value;
            Assert.IsNotNull(resultDR1);

            viewModel.WriteAllResultsCommand.ExecuteAsync().Wait();

            Assert.AreEqual((float)(200.0 * 80 / 84), Register(device, "0100"));
            Assert.AreEqual((float)resultDR1, Register(device, "0111"));
        }

        /// <summary>
        /// The J1 input measured at both reference currents gives the input factor R1 and
        /// offset D1 from the old settings; R1 is written to the device.
        /// </summary>
        [TestMethod]
        public void PressureCalibration_ReadsMeasuresComputesAndWrites()
        {
            using var device = new TbkServiceDevice();
            foreach (var address in new[] { "010C", "010D", "010E", "010F", "0110" })
                device.Meter.SetFloat(address, 1f, 3);
            foreach (var address in new[] { "0116", "0117", "0118", "0119", "011A" })
                device.Meter.SetFloat(address, 0f, 3);
            var viewModel = Calibration(device, "8002").PressureCalibrationViewModel;
            BeginAtFactoryLevel(device);
            viewModel.J11Etalon.Value = 4;
            viewModel.J12Etalon.Value = 20;

            viewModel.ReadOldSettingsCommand.ExecuteAsync().Wait();
            device.Meter.SetFloat("0400", 4.2f);
            viewModel.ReadSingleMeasurementCommand.ExecuteAsync(viewModel.MeasurementJ11).Wait();
            device.Meter.SetFloat("0400", 20.4f);
            viewModel.ReadSingleMeasurementCommand.ExecuteAsync(viewModel.MeasurementJ12).Wait();

            Assert.AreEqual(1, viewModel.CurrentR1.Value);
            Assert.AreEqual(1.0125, viewModel.ResultR1.Value.Value, 1e-6);
            Assert.AreEqual(0.15, viewModel.ResultD1.Value.Value, 1e-6);
            Assert.IsNull(viewModel.ResultR2.Value, "J2 was not measured");

            viewModel.WriteSingleResultCommand.ExecuteAsync(viewModel.ResultR1).Wait();

            Assert.IsTrue(viewModel.ResultR1.IsWritten);
            Assert.AreEqual(1.0125f, Register(device, "010C"), 1e-6f);
        }

        /// <summary>
        /// Reference resistances saved from the thermo tab come back in the next tab built
        /// from the settings, for a module that keeps them in the plain fields.
        /// </summary>
        [TestMethod]
        public void TermoReferences_SavedAndReadBack()
        {
            using var device = new TbkServiceDevice();
            const string module = "9100";
            var viewModel = Calibration(device, module).CalibrationControlViewModel;
            double r11 = TbkServiceConfiguration.GetInstance().R11Etalon + 1.5;
            viewModel.R11Etalon.Value = r11;
            Assert.IsTrue(viewModel.SaveConfigCommand.CanExecute());

            viewModel.SaveConfigCommand.ExecuteAsync().Wait();

            Assert.IsFalse(viewModel.SaveConfigCommand.CanExecute());
            var reopened = Calibration(device, module).CalibrationControlViewModel;
            Assert.AreEqual(r11, reopened.R11Etalon.Value);
        }
    }
}
