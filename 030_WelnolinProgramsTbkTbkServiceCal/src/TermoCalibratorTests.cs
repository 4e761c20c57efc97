/*
 * Unit tests that pin down how TermoCalibrator turns old resistor settings, reference (etalon)
 * sensor readings and measured sensor readings into new settings. Each test fills some of the
 * input groups on a fresh instance: OldRSettings, EtalonSensorsValues, MeasuredSensorsValues and
 * MarginErrorR0. It then calls Calibrate and reads ResultRSettings, where a result that could not
 * be produced is null. The tests expect R_op once old R_op and both R11 and R12 are present as
 * etalon and measured pairs. They expect each DRn once that base, the old DRn and, for DR2 to DR5,
 * the matching Rn pair are also present. The last test reuses one instance across repeated
 * Calibrate calls, so results appear step by step as inputs are added.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Welnolin.Programs.Tbk.TbkService.Calibration.Termo;

namespace Welnolin.Programs.Tbk.TbkService.CalibrationTests
{
    /// <summary>
    /// Наряду с основными проверками функции метода, 
    /// часть проверок в этих тестах относятся к недоработкам класса.
    /// Это связано со сложностью использования класса в таком виде.
    /// </summary>
    [TestClass]
    public class TermoCalibratorTests
    {
        //------------------------------------------------------------------------
        // Стоит освоить перед работой:
        // Лист "Разработки/Калибровка резисторов термодатчиков" документа "Дегазация_Настроечные_программы_протокол_обмена"

        [TestMethod]
        public void DefaultSettings_Callibrete__AllResultRSettingsIsNull()
        {
            //
            // Arrange
            TermoCalibrator termoCalibrator = new TermoCalibrator();
            //
            // Act
            termoCalibrator.Calibrate();
            //
            // Assert
            Assert.IsNull(termoCalibrator.ResultRSettings.R_op);
            // The DR results also stay null on a bare instance, so a caller must check each result
            // for null before reading Value rather than assume that Calibrate filled anything.
            Assert.IsNull(termoCalibrator.ResultRSettings.DR1);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR2);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR3);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR4);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR5);
        }

        //------------------------------------------------------------------------

        [TestMethod]
        public void RequiredMinimumForCalc_Rop___Callibrete___Exist_Result_R_op()
        {
            //
            // Arrange
            TermoCalibrator termoCalibrator = new TermoCalibrator();
            // Old R_op plus the two etalon points R11 and R12 is the input set supplied here for
            // an R_op result. MarginErrorR0 and the old DR values are left unset.
            termoCalibrator.OldRSettings.R_op = 200;
            termoCalibrator.EtalonSensorsValues.R11 = 100;
            termoCalibrator.EtalonSensorsValues.R12 = 180;

            // Measured readings for the same two points. The expected R_op of 200.015251 agrees
            // with 200 ÷ ((180.0024 − 100.0085) ÷ (180 − 100)) = 200 ÷ 0.99992375.
            termoCalibrator.MeasuredSensorsValues.R11 = 100.0085;
            termoCalibrator.MeasuredSensorsValues.R12 = 180.0024;
            //
            // Act
            termoCalibrator.Calibrate();
            //
            // Assert
            Assert.AreEqual(termoCalibrator.ResultRSettings.R_op.Value, 200.015251, delta: 0.000001);
            // No old DR values are supplied, so every DR result is expected to stay null even
            // though R_op is produced.
            Assert.IsNull(termoCalibrator.ResultRSettings.DR1);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR2);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR3);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR4);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR5);
        }

        /// <summary>
        /// Same inputs as the previous test minus the measured readings, showing that etalon points
        /// and an old R_op are not enough on their own for an R_op result.
        /// </summary>
        [TestMethod]
        public void WithoutMeasured__Callibrete___Result_Rop_IsNull()
        {
            //
            // Arrange
            TermoCalibrator termoCalibrator = new TermoCalibrator();
            // Old R_op and both etalon points are present, so only the missing measured side can
            // account for the null results below.
            termoCalibrator.OldRSettings.R_op = 200;
            termoCalibrator.EtalonSensorsValues.R11 = 100;
            termoCalibrator.EtalonSensorsValues.R12 = 180;
            //
            // Act
            termoCalibrator.Calibrate();
            //
            // Assert
            Assert.IsNull(termoCalibrator.ResultRSettings.R_op);
            // With no R_op result, none of the DR results is expected either.
            Assert.IsNull(termoCalibrator.ResultRSettings.DR1);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR2);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR3);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR4);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR5);
        }

        //------------------------------------------------------------------------

        [TestMethod]
        public void RequiredMinimumForCalc_DR1___Callibrete___Exist_Result_DR1()
        {
            //
            // Arrange
            TermoCalibrator termoCalibrator = new TermoCalibrator();
            // MarginErrorR0 feeds the DR results. In every DR expectation in this file, the value
            // comes out 0.015 lower than a ratio built from the measured readings.
            termoCalibrator.MarginErrorR0 = 0.015;

            // The R_op inputs are repeated because the Multi test shows DR1 staying null until
            // both R11 and R12 are measured, even with an old DR1 present.
            termoCalibrator.OldRSettings.R_op = 200;
            termoCalibrator.EtalonSensorsValues.R11 = 100;
            termoCalibrator.EtalonSensorsValues.R12 = 180;

            // These two measured points give the factor (180.0024 − 100.0085) ÷ 80 = 0.99992375
            // and the remainder 100.0085 − 0.99992375 × 100 = 0.016125 that the DR1 figure below
            // agrees with.
            termoCalibrator.MeasuredSensorsValues.R11 = 100.0085;
            termoCalibrator.MeasuredSensorsValues.R12 = 180.0024;

            // An old DR1 of zero is what lets DR1 be produced. The expected 0.001126 agrees with
            // 0.016125 ÷ 0.99992375 − 0.015 = 0.016126 − 0.015.
            termoCalibrator.OldRSettings.DR1 = 0.00;
            //
            // Act
            termoCalibrator.Calibrate();
            //
            // Assert
            Assert.AreEqual(termoCalibrator.ResultRSettings.DR1.Value, 0.001126, delta: 0.000001);
        }

        /// <summary>        
        /// Без DR1,2,3,4,5 не получится рассчитать результат
        /// </summary>
        [TestMethod]
        public void WithoutOldSettinsDR1___Callibrete___Result_DR1_IsNull()
        {
            //
            // Arrange
            TermoCalibrator termoCalibrator = new TermoCalibrator();
            // Identical to the DR1 test except that OldRSettings.DR1 is left unset, and DR1 is
            // then expected to be null.
            termoCalibrator.MarginErrorR0 = 0.015;

            // R_op and the two measured points are still supplied, so the null DR1 below follows
            // from the missing old DR1 alone.
            termoCalibrator.OldRSettings.R_op = 200;
            termoCalibrator.EtalonSensorsValues.R11 = 100;
            termoCalibrator.EtalonSensorsValues.R12 = 180;

            termoCalibrator.MeasuredSensorsValues.R11 = 100.0085;
            termoCalibrator.MeasuredSensorsValues.R12 = 180.0024;
            //
            // Act
            termoCalibrator.Calibrate();
            //
            // Assert
            Assert.IsNull(termoCalibrator.ResultRSettings.DR1);
        }

        //------------------------------------------------------------------------

        [TestMethod]
        public void RequiredMinimumForCalc_DR2___Callibrete___ExistResult_DR2()
        {
            //
            // Arrange
            TermoCalibrator termoCalibrator = new TermoCalibrator();
            // Same two-point base as the DR1 test, with the R2 sensor pair added so that DR2 can
            // be produced.
            termoCalibrator.MarginErrorR0 = 0.015;

            termoCalibrator.OldRSettings.R_op = 200;
            termoCalibrator.EtalonSensorsValues.R11 = 100;
            termoCalibrator.EtalonSensorsValues.R12 = 180;
            // Etalon R2 is 0 against a measured 0.15. The expected DR2 of 0.135011 agrees with
            // 0.15 ÷ 0.99992375 − 0.015 = 0.150011 − 0.015.
            termoCalibrator.EtalonSensorsValues.R2 = 0;

            termoCalibrator.MeasuredSensorsValues.R11 = 100.0085;
            termoCalibrator.MeasuredSensorsValues.R12 = 180.0024;
            termoCalibrator.MeasuredSensorsValues.R2 = 0.15;

            termoCalibrator.MarginErrorR0 = 0.015;
            // An old DR2 value must be present next to the R2 pair. Old DR1 is not set here, which
            // the following test relies on to expect a null DR1.
            termoCalibrator.OldRSettings.DR2 = 0.00;
            //
            // Act
            termoCalibrator.Calibrate();
            //
            // Assert
            Assert.AreEqual(termoCalibrator.ResultRSettings.DR2.Value, 0.135011, delta: 0.000001);
        }

        /// <summary>
        /// Без DR3 не получится рассчитать результат
        /// </summary>
        [TestMethod]
        public void RequiredMinimumForCalc_DR2___Callibrete___Result_DR1DR3DR4DR5_IsNull()
        {
            //
            // Arrange
            TermoCalibrator termoCalibrator = new TermoCalibrator();
            // Same inputs as the DR2 test. This time the assertions check that supplying one DR
            // channel leaves the other DR results null.
            termoCalibrator.MarginErrorR0 = 0.015;

            termoCalibrator.OldRSettings.R_op = 200;
            termoCalibrator.EtalonSensorsValues.R11 = 100;
            termoCalibrator.EtalonSensorsValues.R12 = 180;
            termoCalibrator.EtalonSensorsValues.R2 = 0;

            termoCalibrator.MeasuredSensorsValues.R11 = 100.0085;
            termoCalibrator.MeasuredSensorsValues.R12 = 180.0024;
            termoCalibrator.MeasuredSensorsValues.R2 = 0.15;

            termoCalibrator.MarginErrorR0 = 0.015;
            termoCalibrator.OldRSettings.DR2 = 0.00;
            //
            // Act
            termoCalibrator.Calibrate();
            //
            // Assert
            Assert.IsNull(termoCalibrator.ResultRSettings.DR1);
            // DR1 is expected null because OldRSettings.DR1 is unset. DR3 to DR5 are expected null
            // because neither their old values nor their sensor pairs are given.
            Assert.IsNull(termoCalibrator.ResultRSettings.DR3);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR4);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR5);
        }

        //------------------------------------------------------------------------

        [TestMethod]
        public void RequiredMinimumForCalc_DR3___Callibrete___ExistResult_DR3()
        {
            //
            // Arrange
            TermoCalibrator termoCalibrator = new TermoCalibrator();
            // DR3 follows the same pattern as DR2, using the R3 pair and the old DR3.
            termoCalibrator.MarginErrorR0 = 0.015;

            termoCalibrator.OldRSettings.R_op = 200;
            termoCalibrator.EtalonSensorsValues.R11 = 100;
            termoCalibrator.EtalonSensorsValues.R12 = 180;
            // Measured R3 of 0.038 against etalon 0 gives the expected 0.023003, which agrees with
            // 0.038 ÷ 0.99992375 − 0.015 = 0.038003 − 0.015.
            termoCalibrator.EtalonSensorsValues.R3 = 0;

            termoCalibrator.MeasuredSensorsValues.R11 = 100.0085;
            termoCalibrator.MeasuredSensorsValues.R12 = 180.0024;
            termoCalibrator.MeasuredSensorsValues.R3 = 0.038;

            termoCalibrator.MarginErrorR0 = 0.015;
            // Without this old DR3 the DR3 result would be expected to stay null, as the DR1 test
            // without its old value shows for DR1.
            termoCalibrator.OldRSettings.DR3 = 0.00;
            //
            // Act
            termoCalibrator.Calibrate();
            //
            // Assert
            Assert.AreEqual(termoCalibrator.ResultRSettings.DR3.Value, 0.023003, delta: 0.000001);
        }

        /// <summary>
        /// Без DR1, DR2, если нет, то нельзя рассчитать результат
        /// </summary>
        [TestMethod]
        public void RequiredMinimumForCalc_DR3___Callibrete___Result_DR1DR2DR4DR5_IsNull()
        {
            //
            // Arrange
            TermoCalibrator termoCalibrator = new TermoCalibrator();
            // Same base inputs as the DR3 test. The assertions check that producing DR3 leaves the
            // other DR results null.
            termoCalibrator.MarginErrorR0 = 0.015;

            termoCalibrator.OldRSettings.R_op = 200;
            termoCalibrator.EtalonSensorsValues.R11 = 100;
            termoCalibrator.EtalonSensorsValues.R12 = 180;
            termoCalibrator.EtalonSensorsValues.R3 = 0;

            termoCalibrator.MeasuredSensorsValues.R11 = 100.0085;
            termoCalibrator.MeasuredSensorsValues.R12 = 180.0024;
            termoCalibrator.MeasuredSensorsValues.R2 = 0.15;

            termoCalibrator.MarginErrorR0 = 0.015;
            termoCalibrator.OldRSettings.DR3 = 0.00;
            //
            // Act
            termoCalibrator.Calibrate();
            //
            // Assert
            Assert.IsNull(termoCalibrator.ResultRSettings.DR1);
            // DR1 and DR2 are expected null because their old values are not set. DR4 and DR5 lack
            // both old values and sensor pairs.
            Assert.IsNull(termoCalibrator.ResultRSettings.DR2);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR4);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR5);
        }

        //------------------------------------------------------------------------

        [TestMethod]
        public void RequiredMinimumForCalc_DR4___Callibrete___ExistResult_DR4()
        {
            //
            // Arrange
            TermoCalibrator termoCalibrator = new TermoCalibrator();
            // DR4 gets the same numbers as the DR3 test, so it is expected to reach the same
            // 0.023003. DR channels 3 to 5 are expected to follow one rule.
            termoCalibrator.MarginErrorR0 = 0.015;

            termoCalibrator.OldRSettings.R_op = 200;
            termoCalibrator.EtalonSensorsValues.R11 = 100;
            termoCalibrator.EtalonSensorsValues.R12 = 180;
            // Etalon R4 of 0 and measured R4 of 0.038 mirror the R3 pair above.
            termoCalibrator.EtalonSensorsValues.R4 = 0;

            termoCalibrator.MeasuredSensorsValues.R11 = 100.0085;
            termoCalibrator.MeasuredSensorsValues.R12 = 180.0024;
            termoCalibrator.MeasuredSensorsValues.R4 = 0.038;

            termoCalibrator.MarginErrorR0 = 0.015;
            // Old DR4 of zero is the remaining requirement for the DR4 result.
            termoCalibrator.OldRSettings.DR4 = 0.00;
            //
            // Act
            termoCalibrator.Calibrate();
            //
            // Assert
            Assert.AreEqual(termoCalibrator.ResultRSettings.DR4.Value, 0.023003, delta: 0.000001);
        }
        /// <summary>
        /// Без DR1, DR2, если нет, то нельзя рассчитать результат
        /// </summary>
        [TestMethod]
        public void RequiredMinimumForCalc_DR4___Callibrete___Result_DR1DR2DR3DR5_IsNull()
        {
            //
            // Arrange
            TermoCalibrator termoCalibrator = new TermoCalibrator();
            // Same base inputs as the DR4 test, checking that the other DR results stay null when
            // only old DR4 is set among the DR values.
            termoCalibrator.MarginErrorR0 = 0.015;

            termoCalibrator.OldRSettings.R_op = 200;
            termoCalibrator.EtalonSensorsValues.R11 = 100;
            termoCalibrator.EtalonSensorsValues.R12 = 180;
            termoCalibrator.EtalonSensorsValues.R4 = 0;

            termoCalibrator.MeasuredSensorsValues.R11 = 100.0085;
            termoCalibrator.MeasuredSensorsValues.R12 = 180.0024;
            termoCalibrator.MeasuredSensorsValues.R2 = 0.15;

            termoCalibrator.MarginErrorR0 = 0.015;
            termoCalibrator.OldRSettings.DR4 = 0.00;
            //
            // Act
            termoCalibrator.Calibrate();
            //
            // Assert
            Assert.IsNull(termoCalibrator.ResultRSettings.DR1);
            // With no old DR1, DR2, DR3 or DR5 supplied, each of these results is expected null
            // whatever sensor readings are present.
            Assert.IsNull(termoCalibrator.ResultRSettings.DR2);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR3);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR5);

        }

        //------------------------------------------------------------------------

        [TestMethod]
        public void RequiredMinimumForCalc_DR5___Callibrete___ExistResult_DR5()
        {
            //
            // Arrange
            TermoCalibrator termoCalibrator = new TermoCalibrator();
            // DR5 is exercised with the same figures as DR3 and DR4 and is expected to reach the
            // same 0.023003.
            termoCalibrator.MarginErrorR0 = 0.015;

            termoCalibrator.OldRSettings.R_op = 200;
            termoCalibrator.EtalonSensorsValues.R11 = 100;
            termoCalibrator.EtalonSensorsValues.R12 = 180;
            // Etalon R5 of 0 paired with the measured 0.038 below.
            termoCalibrator.EtalonSensorsValues.R5 = 0;

            termoCalibrator.MeasuredSensorsValues.R11 = 100.0085;
            termoCalibrator.MeasuredSensorsValues.R12 = 180.0024;
            termoCalibrator.MeasuredSensorsValues.R5 = 0.038;

            termoCalibrator.MarginErrorR0 = 0.015;
            // Old DR5 of zero lets DR5 be produced.
            termoCalibrator.OldRSettings.DR5 = 0.00;
            //
            // Act
            termoCalibrator.Calibrate();
            //
            // Assert
            Assert.AreEqual(termoCalibrator.ResultRSettings.DR5.Value, 0.023003, delta: 0.000001);
        }    

        /// <summary>
        /// Без DR1, DR2, если нет, то нельзя рассчитать результат
        /// </summary>
        [TestMethod]
        public void RequiredMinimumForCalc_DR5___Callibrete___Result_DR1DR2DR3DR4_IsNull()
        {
            //
            // Arrange
            TermoCalibrator termoCalibrator = new TermoCalibrator();
            // Same base inputs as the DR5 test. The assertions check that the other DR results
            // stay null.
            termoCalibrator.MarginErrorR0 = 0.015;

            termoCalibrator.OldRSettings.R_op = 200;
            termoCalibrator.EtalonSensorsValues.R11 = 100;
            termoCalibrator.EtalonSensorsValues.R12 = 180;
            termoCalibrator.EtalonSensorsValues.R5 = 0;

            termoCalibrator.MeasuredSensorsValues.R11 = 100.0085;
            termoCalibrator.MeasuredSensorsValues.R12 = 180.0024;
            termoCalibrator.MeasuredSensorsValues.R2 = 0.15;

            termoCalibrator.MarginErrorR0 = 0.015;
            termoCalibrator.OldRSettings.DR5 = 0.00;
            //
            // Act
            termoCalibrator.Calibrate();
            //
            // Assert
            Assert.IsNull(termoCalibrator.ResultRSettings.DR1);
            // Only old DR5 is set among the DR values, so DR1 to DR4 are expected null.
            Assert.IsNull(termoCalibrator.ResultRSettings.DR2);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR3);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR4);
        }

        //------------------------------------------------------------------------        

        [TestMethod]
        public void WithoutMeasuredValues___Callibrete___AllResults_IsNull()
        {
            //
            // Arrange
            TermoCalibrator termoCalibrator = new TermoCalibrator();
            // Every old setting and etalon value is supplied but nothing is measured, so all six
            // results are expected null.
            termoCalibrator.MarginErrorR0 = 0.015;

            termoCalibrator.OldRSettings.R_op = 200;
            // Old DR values of zero are set here so that the null results can come only from the
            // missing measured side.
            termoCalibrator.OldRSettings.DR1 = 0.00;
            termoCalibrator.OldRSettings.DR2 = 0.00;
            termoCalibrator.OldRSettings.DR3 = 0.00;
            termoCalibrator.OldRSettings.DR4 = 0.00;
            termoCalibrator.OldRSettings.DR5 = 0.00;

            // Etalon values for all six sensors, including the zero references for R2 to R5.
            termoCalibrator.EtalonSensorsValues.R11 = 100;
            termoCalibrator.EtalonSensorsValues.R12 = 180;
            termoCalibrator.EtalonSensorsValues.R2 = 0;
            termoCalibrator.EtalonSensorsValues.R3 = 0;
            termoCalibrator.EtalonSensorsValues.R4 = 0;
            termoCalibrator.EtalonSensorsValues.R5 = 0;
            //
            // Act
            termoCalibrator.Calibrate();
            //
            // Assert
            Assert.IsNull(termoCalibrator.ResultRSettings.R_op);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR1);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR2);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR3);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR4);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR5);
        }

        /// <summary>
        /// The previous test mirrored: old settings and measured readings are given, but no etalon
        /// values, and every result is expected null.
        /// </summary>
        [TestMethod]
        public void WithoutEtalonValues___Callibrete___AllResults_IsNull()
        {
            //
            // Arrange
            TermoCalibrator termoCalibrator = new TermoCalibrator();
            termoCalibrator.MarginErrorR0 = 0.015;

            termoCalibrator.OldRSettings.R_op = 200;
            termoCalibrator.OldRSettings.DR1 = 0.00;
            termoCalibrator.OldRSettings.DR2 = 0.00;
            termoCalibrator.OldRSettings.DR3 = 0.00;
            termoCalibrator.OldRSettings.DR4 = 0.00;
            termoCalibrator.OldRSettings.DR5 = 0.00;

            // Measured values equal the numbers used as etalon elsewhere, so any result could only
            // come from a missing-etalon rule, and the test expects none.
            termoCalibrator.MeasuredSensorsValues.R11 = 100;
            termoCalibrator.MeasuredSensorsValues.R12 = 180;
            termoCalibrator.MeasuredSensorsValues.R2 = 0;
            termoCalibrator.MeasuredSensorsValues.R3 = 0;
            termoCalibrator.MeasuredSensorsValues.R4 = 0;
            termoCalibrator.MeasuredSensorsValues.R5 = 0;
            //
            // Act
            termoCalibrator.Calibrate();
            //
            // Assert
            Assert.IsNull(termoCalibrator.ResultRSettings.R_op);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR1);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR2);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR3);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR4);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR5);
        }

        /// <summary>
        /// Old settings are missing while etalon and measured readings match exactly. The results
        /// are still expected null, so OldRSettings is a required input rather than an optional
        /// starting point.
        /// </summary>
        [TestMethod]
        public void WithoutOldRSettings___Callibrete___AllResults_IsNull()
        {
            //
            // Arrange
            TermoCalibrator termoCalibrator = new TermoCalibrator();
            termoCalibrator.MarginErrorR0 = 0.015;

            // Etalon and measured sets are identical, which would give a factor of 1, yet nothing
            // is expected without the old settings.
            termoCalibrator.EtalonSensorsValues.R11 = 100;
            termoCalibrator.EtalonSensorsValues.R12 = 180;
            termoCalibrator.EtalonSensorsValues.R2 = 0;
            termoCalibrator.EtalonSensorsValues.R3 = 0;
            termoCalibrator.EtalonSensorsValues.R4 = 0;
            termoCalibrator.EtalonSensorsValues.R5 = 0;

            termoCalibrator.MeasuredSensorsValues.R11 = 100;
            termoCalibrator.MeasuredSensorsValues.R12 = 180;
            termoCalibrator.MeasuredSensorsValues.R2 = 0;
            termoCalibrator.MeasuredSensorsValues.R3 = 0;
            termoCalibrator.MeasuredSensorsValues.R4 = 0;
            termoCalibrator.MeasuredSensorsValues.R5 = 0;
            //
            // Act
            termoCalibrator.Calibrate();
            //
            // Assert
            Assert.IsNull(termoCalibrator.ResultRSettings.R_op);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR1);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR2);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR3);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR4);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR5);
        }

        //------------------------------------------------------------------------

        [TestMethod]
        public void Multi___Callibrete__ResultsGraduallyFilled()
        {
            //
            // Arrange
            TermoCalibrator termoCalibrator = new TermoCalibrator();
            // One instance is reused. Each block below adds a single measured value, calls
            // Calibrate again and checks which results are filled, so the expected state depends
            // on the order of these steps.
            termoCalibrator.MarginErrorR0 = 0.015;

            // All old settings and etalon values are set up front, so the measured readings added
            // one at a time decide which results appear.
            termoCalibrator.OldRSettings.R_op = 200;
            termoCalibrator.OldRSettings.DR1 = 0.00;
            termoCalibrator.OldRSettings.DR2 = 0.00;
            termoCalibrator.OldRSettings.DR3 = 0.00;
            termoCalibrator.OldRSettings.DR4 = 0.00;
            termoCalibrator.OldRSettings.DR5 = 0.00;

            termoCalibrator.EtalonSensorsValues.R11 = 100;
            termoCalibrator.EtalonSensorsValues.R12 = 180;
            termoCalibrator.EtalonSensorsValues.R2 = 0;
            termoCalibrator.EtalonSensorsValues.R3 = 0;
            termoCalibrator.EtalonSensorsValues.R4 = 0;
            termoCalibrator.EtalonSensorsValues.R5 = 0;
            //
            // Act
            // Assert
            termoCalibrator.Calibrate();
            // Nothing is measured yet, so all results are expected null.
            Assert.IsNull(termoCalibrator.ResultRSettings.R_op);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR1);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR2);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR3);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR4);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR5);

            // Act
            // Assert
            termoCalibrator.MeasuredSensorsValues.R11 = 100.0085;
            // R11 alone still leaves every result null, because R_op and DR1 both need the second
            // point R12.
            termoCalibrator.Calibrate();
            Assert.IsNull(termoCalibrator.ResultRSettings.R_op);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR1);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR2);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR3);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR4);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR5);

            // Act
            // Assert
            termoCalibrator.MeasuredSensorsValues.R12 = 180.0024;
            // With R12 the two-point data is complete, so R_op and DR1 appear together. The
            // expected 200.0152551 here and 200.015251 in the earlier test agree within the looser
            // 0.00001 delta used in this test.
            termoCalibrator.Calibrate();
            Assert.AreEqual(termoCalibrator.ResultRSettings.R_op.Value, 200.0152551, delta: 0.00001);
            Assert.AreEqual(termoCalibrator.ResultRSettings.DR1.Value, 0.001126, delta: 0.00001);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR2);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR3);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR4);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR5);

            // Act
            // Assert
            termoCalibrator.MeasuredSensorsValues.R2 = 0.15;
            // Adding R2 fills DR2, while R_op and DR1 keep their earlier expected values, so a
            // repeated Calibrate is expected to recompute them to the same numbers.
            termoCalibrator.Calibrate();
            Assert.AreEqual(termoCalibrator.ResultRSettings.R_op.Value, 200.0152551, delta: 0.00001);
            Assert.AreEqual(termoCalibrator.ResultRSettings.DR1.Value, 0.001126, delta: 0.00001);
            Assert.AreEqual(termoCalibrator.ResultRSettings.DR2.Value, 0.135011, delta: 0.00001);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR3);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR4);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR5);

            // Act
            // Assert
            termoCalibrator.MeasuredSensorsValues.R3 = 0.038;
            // Adding R3 fills DR3 with 0.023003, and the results computed earlier keep their
            // expected values.
            termoCalibrator.Calibrate();
            Assert.AreEqual(termoCalibrator.ResultRSettings.R_op.Value, 200.0152551, delta: 0.00001);
            Assert.AreEqual(termoCalibrator.ResultRSettings.DR1.Value, 0.001126, delta: 0.00001);
            Assert.AreEqual(termoCalibrator.ResultRSettings.DR2.Value, 0.135011, delta: 0.00001);
            Assert.AreEqual(termoCalibrator.ResultRSettings.DR3.Value, 0.023003, delta: 0.00001);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR4);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR5);

            // Act
            // Assert
            termoCalibrator.MeasuredSensorsValues.R4 = 0;
            // Measured R4 equals its etalon 0, so DR4 is expected at −0.015, matching 0 ÷
            // 0.99992375 − 0.015, that is, minus MarginErrorR0.
            termoCalibrator.Calibrate();
            Assert.AreEqual(termoCalibrator.ResultRSettings.R_op.Value, 200.0152551, delta: 0.00001);
            Assert.AreEqual(termoCalibrator.ResultRSettings.DR1.Value, 0.001126, delta: 0.00001);
            Assert.AreEqual(termoCalibrator.ResultRSettings.DR2.Value, 0.135011, delta: 0.00001);
            Assert.AreEqual(termoCalibrator.ResultRSettings.DR3.Value, 0.023003, delta: 0.00001);
            Assert.AreEqual(termoCalibrator.ResultRSettings.DR4.Value, -0.015, delta: 0.00001);
            Assert.IsNull(termoCalibrator.ResultRSettings.DR5);

            // Act
            // Assert
            termoCalibrator.MeasuredSensorsValues.R5 = 0;
            // R5 is likewise measured as 0, giving −0.015. With every input now present, all six
            // results are expected to be filled.
            termoCalibrator.Calibrate();
            Assert.AreEqual(termoCalibrator.ResultRSettings.R_op.Value, 200.0152551, delta: 0.00001);
            Assert.AreEqual(termoCalibrator.ResultRSettings.DR1.Value, 0.001126, delta: 0.00001);
            Assert.AreEqual(termoCalibrator.ResultRSettings.DR2.Value, 0.135011, delta: 0.00001);
            Assert.AreEqual(termoCalibrator.ResultRSettings.DR3.Value, 0.023003, delta: 0.00001);
            Assert.AreEqual(termoCalibrator.ResultRSettings.DR4.Value, -0.015, delta: 0.00001);
            Assert.AreEqual(termoCalibrator.ResultRSettings.DR5.Value, -0.015, delta: 0.00001);
        }
    }
}
