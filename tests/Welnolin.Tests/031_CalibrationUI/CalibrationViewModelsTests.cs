using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.M2M.Base.DataTransfers;
using Welnolin.Programs.Tbk.TbkService.Calibration.Config;
using Welnolin.Programs.Tbk.TbkService.CalibrationUI.ViewModels;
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
        /// The calibrator configuration as ApplicationViewModel.SetCalibration builds it from the
        /// settings, with quick stable readings (two equal values, no delay).
        /// </summary>
        private static TbkCalibratorConfig Config(int typeModul)
        {
            var configuration = TbkServiceConfiguration.GetInstance();
            return new TbkCalibratorConfig
            {
                TypeModul = typeModul,
                DR1DeviceKey = configuration.DR1DeviceKey, DR2DeviceKey = configuration.DR2DeviceKey,
                DR3DeviceKey = configuration.DR3DeviceKey, DR4DeviceKey = configuration.DR4DeviceKey,
                DR5DeviceKey = configuration.DR5DeviceKey, DR6DeviceKey = configuration.DR6DeviceKey,
                DR7DeviceKey = configuration.DR7DeviceKey, DR8DeviceKey = configuration.DR8DeviceKey,
                R11DeviceKey = configuration.R1DeviceKey, R2DeviceKey = configuration.R2DeviceKey,
                R3DeviceKey = configuration.R3DeviceKey, R4DeviceKey = configuration.R4DeviceKey,
                R5DeviceKey = configuration.R5DeviceKey, R6DeviceKey = configuration.R6DeviceKey,
                R7DeviceKey = configuration.R7DeviceKey, R8DeviceKey = configuration.R8DeviceKey,
                OffsetD1DeviceKey = configuration.OffsetD1DeviceKey, OffsetD2DeviceKey = configuration.OffsetD2DeviceKey,
                R11Etalon = configuration.R11Etalon, R12Etalon = configuration.R12Etalon,
                tbrR11Etalon = configuration.tbrR11Etalon, tbrR12Etalon = configuration.tbrR12Etalon,
                J11Etalon = configuration.J11Etalon, J12Etalon = configuration.J12Etalon,
                AcceptableOffsetBetweenTermoMeasurementValues = 0.001,
                MillisecondsAllocatedTimeForMeasurements = 5000,
                MillisecondsDelayBetweenMeasurements = 0,
                NumberOfTermoMeasurementsRequired = 2
            };
        }

        /// <summary>
        /// The stand-in at the factory level: the test grants it the level-3 password the device
        /// test of TbkDeviceAccessManager sends, and puts the program at factory access.
        /// </summary>
        private static TbkServiceDevice FactoryDevice()
        {
            var device = new TbkServiceDevice();
            device.Meter.SetLevelPassword(3, new byte[4]);
            TbkDeviceAccessManager.GetInstance().SetAccessLevel(ParamAccessType.FACTORY);
            return device;
        }

        private static float Register(TbkServiceDevice device, string address)
        {
            return BitConverter.ToSingle(device.Meter.GetRegister(address));
        }

        /// <summary>
        /// S13: old settings read, R11 measured on the first reference and the rest on the second,
        /// the results computed and written to the device.
        /// </summary>
        [TestMethod]
        public void TermoCalibration_ReadsMeasuresComputesAndWrites()
        {
            using var device = FactoryDevice();
            device.Meter.SetFloat("0100", 200f, 3);
            foreach (var address in new[] { "0111", "0112", "0113", "0114", "0115" })
                device.Meter.SetFloat(address, 1f, 3);
            var viewModel = new CalibrationControlViewModel(device.Context, new TcpClientDataTransfer(device.Connection), Config(0x8002));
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
        /// S14: the J1 input measured at both reference currents gives the input factor R1 and
        /// offset D1 from the old settings; R1 is written to the device.
        /// </summary>
        [TestMethod]
        public void PressureCalibration_ReadsMeasuresComputesAndWrites()
        {
            using var device = FactoryDevice();
            foreach (var address in new[] { "010C", "010D", "010E", "010F", "0110" })
                device.Meter.SetFloat(address, 1f, 3);
            foreach (var address in new[] { "0116", "0117", "0118", "0119", "011A" })
                device.Meter.SetFloat(address, 0f, 3);
            var viewModel = new PressureCalibrationViewModel(device.Context, new TcpClientDataTransfer(device.Connection), Config(0x8002));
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
        /// S15: reference resistances saved from the thermo tab come back in the next tab built
        /// from the settings, for a module that keeps them in the plain fields.
        /// </summary>
        [TestMethod]
        public void TermoReferences_SavedAndReadBack()
        {
            using var device = new TbkServiceDevice();
            const int module = 0x9100;
            var viewModel = new CalibrationControlViewModel(device.Context, new TcpClientDataTransfer(device.Connection), Config(module));
            double r11 = TbkServiceConfiguration.GetInstance().R11Etalon + 1.5;
            viewModel.R11Etalon.Value = r11;
            Assert.IsTrue(viewModel.SaveConfigCommand.CanExecute());

            viewModel.SaveConfigCommand.ExecuteAsync().Wait();

            Assert.IsFalse(viewModel.SaveConfigCommand.CanExecute());
            var reopened = new CalibrationControlViewModel(device.Context, new TcpClientDataTransfer(device.Connection), Config(module));
            Assert.AreEqual(r11, reopened.R11Etalon.Value);
        }
    }
}
