/*
 * Unit tests for PressureCalibrator, which is set up by filling three groups on the instance and
 * then calling Calibrate. OldSettings holds R and D values, while MeasuredSensorsValues and
 * EtalonSensorsValues hold readings J11 through J52. After Calibrate, ResultSettings is expected
 * to hold R1–R5 and D1–D5. The tests expect unset inputs to leave the matching results null, and a
 * D result to appear once its old D is also given.
 */
using System.Linq;
using Welnolin.Programs.Tbk.TbkService.Calibration.Preassure;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Welnolin.Programs.Tbk.TbkService.CalibrationTests
{
    [TestClass]
    public class PreassureCalibratorTest
    {
        [TestMethod]
        public void DefaultSettings_Callibrete__AllResultRSettingsIsNull()
        {
            /// - arrange 
            var sut = new PressureCalibrator();
            // With nothing set, Calibrate is expected to run without throwing and leave every
            // result null.
            sut.Calibrate();

            Assert.IsNull(sut.ResultSettings.R1);
            Assert.IsNull(sut.ResultSettings.R2);
            Assert.IsNull(sut.ResultSettings.R3);
            Assert.IsNull(sut.ResultSettings.R4);
            Assert.IsNull(sut.ResultSettings.R5);
            Assert.IsNull(sut.ResultSettings.D1);
            Assert.IsNull(sut.ResultSettings.D2);
            Assert.IsNull(sut.ResultSettings.D3);
            Assert.IsNull(sut.ResultSettings.D4);
            Assert.IsNull(sut.ResultSettings.D5);
        }

        /// <summary>
        /// R1 from sensors J11 and J12
        /// </summary>
        [TestMethod]
        public void RequiredMinimumForCalc_R1___Callibrete___Exist_Result_R1()
        {
            // arrange
            var sut = new PressureCalibrator();
            sut.OldSettings.R1 = 100;

            // For channel 1, J11 holds the lower and J12 the higher point, and the same pairing
            // holds for J21/J22 through J51/J52.
            sut.MeasuredSensorsValues.J11 = 0.006104;
            sut.MeasuredSensorsValues.J12 = 19.99817;

            // The expected R1 equals old R1 times measured span over etalon span: 100 × (19.99817
            // − 0.006104) / (20 − 0.005) = 100 × 19.992066 / 19.995 ≈ 99.985326.
            sut.EtalonSensorsValues.J11 = 0.005;
            sut.EtalonSensorsValues.J12 = 20;

            // act
            sut.Calibrate();

            // assert
            Assert.AreEqual(sut.ResultSettings.R1.Value, 99.98532633, 0.000001);
            // OldSettings.D1 was not set, so D1 is expected to stay null even though its readings
            // are present.
            Assert.IsNull(sut.ResultSettings.R2);
            Assert.IsNull(sut.ResultSettings.R3);
            Assert.IsNull(sut.ResultSettings.R4);
            Assert.IsNull(sut.ResultSettings.R5);
            Assert.IsNull(sut.ResultSettings.D1);
            Assert.IsNull(sut.ResultSettings.D2);
            Assert.IsNull(sut.ResultSettings.D3);
            Assert.IsNull(sut.ResultSettings.D4);
            Assert.IsNull(sut.ResultSettings.D5);
        }

        /// <summary>
        /// DeltaPe1 from sensors J11 and J12
        /// </summary>
        [TestMethod]
        public void RequiredForCalc_R1D1___Callibrete___Exist_Result_R1()
        {
            // arrange
            var sut = new PressureCalibrator();
            sut.OldSettings.R1 = 100;
            // Setting an old D1, even to zero, is the only difference from the previous test, and
            // it is what makes D1 appear in the result.
            sut.OldSettings.D1 = 0;

            sut.MeasuredSensorsValues.J11 = 0.006104;
            sut.MeasuredSensorsValues.J12 = 19.99817;

            sut.EtalonSensorsValues.J11 = 0.005;
            sut.EtalonSensorsValues.J12 = 20;

            // act
            sut.Calibrate();
            // assert
            Assert.AreEqual(sut.ResultSettings.R1.Value, 99.98532633, 0.000001);
            Assert.IsNull(sut.ResultSettings.R2);
            Assert.IsNull(sut.ResultSettings.R3);
            Assert.IsNull(sut.ResultSettings.R4);
            Assert.IsNull(sut.ResultSettings.R5);
            Assert.AreEqual(sut.ResultSettings.D1.Value, 0.110473, 0.000001);
            Assert.IsNull(sut.ResultSettings.D2);
            Assert.IsNull(sut.ResultSettings.D3);
            Assert.IsNull(sut.ResultSettings.D4);
            Assert.IsNull(sut.ResultSettings.D5);
        }

        [TestMethod]
        public void Multi___Callibrete__ResultsFull()
        {
            // arrange
            var sut = new PressureCalibrator();
            sut.OldSettings.R1 = 100;
            sut.OldSettings.D1 = 0;

            sut.MeasuredSensorsValues.J11 = 0.006104;
            sut.MeasuredSensorsValues.J12 = 19.99817;

            sut.EtalonSensorsValues.J11 = 0.005;
            sut.EtalonSensorsValues.J12 = 20;

            // Channel 2's old values equal channel 1's expected results, just as channel 3 reuses
            // channel 2 and channel 5 reuses channel 4.
            sut.OldSettings.R2 = 99.98532633;
            sut.OldSettings.D2 = 0.110473;
            // The same span rule gives the expected R2: 99.98532633 × (20 − (−0.000342)) / 20 ≈
            // 99.987036.
            sut.MeasuredSensorsValues.J21 = -0.000342;
            sut.MeasuredSensorsValues.J22 = 20;
            sut.EtalonSensorsValues.J21 = 0;
            sut.EtalonSensorsValues.J22 = 20;

            sut.OldSettings.R3 = 99.98703608;
            sut.OldSettings.D3 = 0.076278;
            sut.MeasuredSensorsValues.J31 = 0.000763;
            sut.MeasuredSensorsValues.J32 = 20;
            sut.EtalonSensorsValues.J31 = 0;
            sut.EtalonSensorsValues.J32 = 20;

            sut.OldSettings.R4 = 100;
            sut.OldSettings.D4 = 0;

            // For channel 4 the rule gives 100 × (20.00437 − 4.00162) / 16 = 100 × 16.00275 / 16 =
            // 100.0171875.
            sut.MeasuredSensorsValues.J41 = 4.00162;
            sut.MeasuredSensorsValues.J42 = 20.00437;

            sut.EtalonSensorsValues.J41 = 4;
            sut.EtalonSensorsValues.J42 = 20;

            sut.OldSettings.R5 = 100.0171875;
            sut.OldSettings.D5 = 0.09325;

            sut.MeasuredSensorsValues.J51 = 4.00076;
            sut.MeasuredSensorsValues.J52 = 20.00038;

            sut.EtalonSensorsValues.J51 = 4;
            sut.EtalonSensorsValues.J52 = 20;

            // act
            sut.Calibrate();
            // assert
            Assert.AreEqual(sut.ResultSettings.R1.Value, 99.98532633, 0.000001);
            Assert.AreEqual(sut.ResultSettings.R2.Value, 99.98703608, 0.000001);
            Assert.AreEqual(sut.ResultSettings.R3.Value, 99.98322158, 0.000001);
            Assert.AreEqual(sut.ResultSettings.R4.Value, 100.0171875, 0.000001);
            // R3 and R5 follow the same rule, for example 100.0171875 × (20.00038 − 4.00076) / 16
            // ≈ 100.0148121.
            Assert.AreEqual(sut.ResultSettings.R5.Value, 100.0148121, 0.000001);
            Assert.AreEqual(sut.ResultSettings.D1.Value, 0.110473, 0.000001);
            Assert.AreEqual(sut.ResultSettings.D2.Value, 0.076278, 0.000001);
            Assert.AreEqual(sut.ResultSettings.D3.Value, 0.152568, 0.000001);
            Assert.AreEqual(sut.ResultSettings.D4.Value, 0.09325, 0.000001);
            Assert.AreEqual(sut.ResultSettings.D5.Value, 0.178765, 0.000001);
        }
    }
}
