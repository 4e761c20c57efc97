/*
 * Computes new pressure-register coefficients from preset values and two pairs of readings per
 * register, one pair taken from reference data and one read from the device. Calibrate walks
 * registers one to five, computing each R first and then each D. It stores results in
 * ResultSettings, while OldSettings and both reading sets are only read. A register is calculated
 * only when every value its formula needs is non-null; otherwise its result property keeps
 * whatever it held before, including a value from an earlier call. Callers fill the four
 * properties before calling Calibrate and read ResultSettings afterwards.
 */
using System;

namespace Welnolin.Programs.Tbk.TbkService.Calibration.Preassure
{
    // Расчет для одного входа
    public class PressureCalibrator
    {
        /// <summary>
        /// Предустановки
        /// </summary>
        public PreassureSettings OldSettings { get; set; } = new PreassureSettings();
        /// <summary>
        /// Результат расчетов
        /// </summary>
        public PreassureSettings ResultSettings { get; set; } = new PreassureSettings();
        /// <summary>
        /// Эталонные даные с групп срд
        /// </summary>
        public PreassureMeasurableValues EtalonSensorsValues { get; set; } = new PreassureMeasurableValues();

        /// <summary>
        /// Прочитанные с устройства значения датчиков
        /// </summary>
        public PreassureMeasurableValues MeasuredSensorsValues { get; set; } = new PreassureMeasurableValues();

        /// <summary>
        /// Every R step runs before any D step. Each D guard checks ResultSettings.R, which the R
        /// step sets from exactly the same inputs. Moving the D blocks above the R blocks would
        /// make them see a stale or null result.
        /// </summary>
        public void Calibrate()
        {
            // Register one: the five nested checks together ensure that CalcR never calls Value on
            // a null, which would throw InvalidOperationException.
            if (OldSettings.R1 != null)
            {
                if (EtalonSensorsValues.J11 != null)
                {
                    if (EtalonSensorsValues.J12 != null)
                    {
                        if (MeasuredSensorsValues.J11 != null)
                        {
                            if (MeasuredSensorsValues.J12 != null)
                            {
                                // Example: preset R1 = 10, device readings 4 and 24, and reference
                                // readings 4 and 20 give 10 * (4 - 24) / (4 - 20) = 10 * -20 / -16
                                // = 12.5.
                                ResultSettings.R1 = CalcR(OldSettingsR: OldSettings.R1, EtalonSensorsValueJX1: EtalonSensorsValues.J11, EtalonSensorsValueJX2: EtalonSensorsValues.J12, MeasuredSensorsValueJX1: MeasuredSensorsValues.J11, MeasuredSensorsValueJX2: MeasuredSensorsValues.J12);
                            }
                        }
                    }
                }
            }

            // Registers two to five repeat the same pattern, each reading only its own JX1/JX2
            // pair, so an incomplete register does not stop the others from being calibrated.
            if (OldSettings.R2 != null)
            {
                if (EtalonSensorsValues.J21 != null)
                {
                    if (EtalonSensorsValues.J22 != null)
                    {
                        if (MeasuredSensorsValues.J21 != null)
                        {
                            if (MeasuredSensorsValues.J22 != null)
                            {
                                ResultSettings.R2 = CalcR(OldSettingsR: OldSettings.R2, EtalonSensorsValueJX1: EtalonSensorsValues.J21, EtalonSensorsValueJX2: EtalonSensorsValues.J22, MeasuredSensorsValueJX1: MeasuredSensorsValues.J21, MeasuredSensorsValueJX2: MeasuredSensorsValues.J22);
                            }
                        }
                    }
                }
            }

            if (OldSettings.R3 != null)
            {
                if (EtalonSensorsValues.J31 != null)
                {
                    if (EtalonSensorsValues.J32 != null)
                    {
                        if (MeasuredSensorsValues.J31 != null)
                        {
                            if (MeasuredSensorsValues.J32 != null)
                            {
                                ResultSettings.R3 = CalcR(OldSettingsR: OldSettings.R3, EtalonSensorsValueJX1: EtalonSensorsValues.J31, EtalonSensorsValueJX2: EtalonSensorsValues.J32, MeasuredSensorsValueJX1: MeasuredSensorsValues.J31, MeasuredSensorsValueJX2: MeasuredSensorsValues.J32);
                            }
                        }
                    }
                }
            }

            if (OldSettings.R4 != null)
            {
                if (EtalonSensorsValues.J41 != null)
                {
                    if (EtalonSensorsValues.J42 != null)
                    {
                        if (MeasuredSensorsValues.J41 != null)
                        {
                            if (MeasuredSensorsValues.J42 != null)
                            {
                                ResultSettings.R4 = CalcR(OldSettingsR: OldSettings.R4, EtalonSensorsValueJX1: EtalonSensorsValues.J41, EtalonSensorsValueJX2: EtalonSensorsValues.J42, MeasuredSensorsValueJX1: MeasuredSensorsValues.J41, MeasuredSensorsValueJX2: MeasuredSensorsValues.J42);
                            }
                        }
                    }
                }
            }

            if (OldSettings.R5 != null)
            {
                if (EtalonSensorsValues.J51 != null)
                {
                    if (EtalonSensorsValues.J52 != null)
                    {
                        if (MeasuredSensorsValues.J51 != null)
                        {
                            if (MeasuredSensorsValues.J52 != null)
                            {
                                ResultSettings.R5 = CalcR(OldSettingsR: OldSettings.R5, EtalonSensorsValueJX1: EtalonSensorsValues.J51, EtalonSensorsValueJX2: EtalonSensorsValues.J52, MeasuredSensorsValueJX1: MeasuredSensorsValues.J51, MeasuredSensorsValueJX2: MeasuredSensorsValues.J52);
                            }
                        }
                    }
                }
            }

            // D1 is only written when R1 could also be computed in this call, because the guard
            // includes every input the R1 step needed plus the preset D1.
            if (OldSettings.D1 != null)
            {
                if (OldSettings.R1 != null)
                {
                    if (MeasuredSensorsValues.J11 != null)
                    {
                        if (EtalonSensorsValues.J11 != null)
                        {
                            if (ResultSettings.R1 != null && MeasuredSensorsValues.J12 != null && EtalonSensorsValues.J12 != null)
                            {
                                // The formula passes the preset R1, not the newly computed one, so
                                // the new D1 depends on ResultSettings.R1 only through the null
                                // check.
                                ResultSettings.D1 =  CalcD(OldSettingsD: OldSettings.D1, OldSettingsR: OldSettings.R1, 
                                    MeasuredSensorsValueJX1: MeasuredSensorsValues.J11, MeasuredSensorsValueJX2: MeasuredSensorsValues.J12,
                                    EtalonSensorsValueJX1: EtalonSensorsValues.J11, EtalonSensorsValueJX2: EtalonSensorsValues.J12);                            
                            }
                        }
                    }
                }
            }

            // Registers two to five follow the register-one D pattern, using their own presets and
            // reading pairs.
            if (OldSettings.D2 != null)
            {
                if (OldSettings.R2 != null)
                {
                    if (MeasuredSensorsValues.J21 != null)
                    {
                        if (EtalonSensorsValues.J21 != null)
                        {
                            if (ResultSettings.R2 != null && MeasuredSensorsValues.J22 != null && EtalonSensorsValues.J22 != null)
                            {
                                ResultSettings.D2 = CalcD(OldSettingsD: OldSettings.D2, OldSettingsR: OldSettings.R2,
                                    MeasuredSensorsValueJX1: MeasuredSensorsValues.J21, MeasuredSensorsValueJX2: MeasuredSensorsValues.J22,
                                    EtalonSensorsValueJX1: EtalonSensorsValues.J21, EtalonSensorsValueJX2: EtalonSensorsValues.J22);
                            }
                        }
                    }
                }
            }

            if (OldSettings.D3 != null)
            {
                if (OldSettings.R3 != null)
                {
                    if (MeasuredSensorsValues.J31 != null)
                    {
                        if (EtalonSensorsValues.J31 != null)
                        {
                            if (ResultSettings.R3 != null && MeasuredSensorsValues.J32 != null && EtalonSensorsValues.J32 != null)
                            {
                                ResultSettings.D3 = CalcD(OldSettingsD: OldSettings.D3, OldSettingsR: OldSettings.R3,
                                    MeasuredSensorsValueJX1: MeasuredSensorsValues.J31, MeasuredSensorsValueJX2: MeasuredSensorsValues.J32,
                                    EtalonSensorsValueJX1: EtalonSensorsValues.J31, EtalonSensorsValueJX2: EtalonSensorsValues.J32);
                            }
                        }
                    }
                }
            }

            if (OldSettings.D4 != null)
            {
                if (OldSettings.R4 != null)
                {
                    if (MeasuredSensorsValues.J41 != null)
                    {
                        if (EtalonSensorsValues.J41 != null)
                        {
                            if (ResultSettings.R4 != null && MeasuredSensorsValues.J42 != null && EtalonSensorsValues.J42 != null)
                            {
                                ResultSettings.D4 = CalcD(OldSettingsD: OldSettings.D4, OldSettingsR: OldSettings.R4,
                                    MeasuredSensorsValueJX1: MeasuredSensorsValues.J41, MeasuredSensorsValueJX2: MeasuredSensorsValues.J42,
                                    EtalonSensorsValueJX1: EtalonSensorsValues.J41, EtalonSensorsValueJX2: EtalonSensorsValues.J42);
                            }
                        }
                    }
                }
            }

            if (OldSettings.D5 != null)
            {
                if (OldSettings.R5 != null)
                {
                    if (MeasuredSensorsValues.J51 != null)
                    {
                        if (EtalonSensorsValues.J51 != null)
                        {
                            if (ResultSettings.R5 != null && MeasuredSensorsValues.J52 != null && EtalonSensorsValues.J52 != null)
                            {
                                ResultSettings.D5 = CalcD(OldSettingsD: OldSettings.D5, OldSettingsR: OldSettings.R5,
                                    MeasuredSensorsValueJX1: MeasuredSensorsValues.J51, MeasuredSensorsValueJX2: MeasuredSensorsValues.J52,
                                    EtalonSensorsValueJX1: EtalonSensorsValues.J51, EtalonSensorsValueJX2: EtalonSensorsValues.J52);
                            }
                        }
                    }
                }
            }
        }

        /*
        Формула в MS Excel
        =IF(I13<>0;Precalibration!C13*((D13-E13)/(I13-J13));"НЕТ ДАТЧИКА")
        I13 - J13=>измерет(JX1-JX2)
        C13 - предустановки R
        D13 - эталонные даные с групп срд J11 = 4
        E13 - эталонные даные с групп срд J12 = 20
        */
        private Double CalcR(Double? OldSettingsR, Double? EtalonSensorsValueJX1, Double? EtalonSensorsValueJX2, Double? MeasuredSensorsValueJX1, Double? MeasuredSensorsValueJX2)
        {
            // New R = preset R times (measured JX1 - measured JX2) divided by (reference JX1 -
            // reference JX2). When the measured difference equals the reference difference, the
            // preset is returned unchanged. Equal reference readings make the denominator zero;
            // double division then yields infinity or NaN instead of throwing, and that value is
            // stored as a non-null result.
            return OldSettingsR.Value * (MeasuredSensorsValueJX1.Value - MeasuredSensorsValueJX2.Value) / (EtalonSensorsValueJX1.Value - EtalonSensorsValueJX2.Value);
        }

        /* 
        =IF(I13<>0;C11+Precalibration!C13*(D13-D13*(I13-J13)/(D13-E13));"НЕТ ДАТЧИКА") D11
        D11 - предустановки D1
        C13 - предустановки R
        D13 - эталонные даные с групп срд J11 = 4
        E13 - эталонные даные с групп срд J12 = 20
        I13 - J13=>измерет(JX1-JX2)
        */
        private Double? CalcD(Double? OldSettingsD, Double? OldSettingsR, Double? MeasuredSensorsValueJX1, Double? MeasuredSensorsValueJX2, Double? EtalonSensorsValueJX1, Double? EtalonSensorsValueJX2)
        {
            // New D = preset D + preset R * (measured JX1 - reference JX1 * measuredDiff /
            // referenceDiff). Example: preset D = 1, preset R = 10, device readings 4 and 24, and
            // reference readings 4 and 20 give measuredDiff = -20 and referenceDiff = -16. That
            // makes the bracket 4 - 4 * 1.25 = -1, so the result is 1 + 10 * -1 = -9. When the two
            // differences are equal and measured JX1 equals reference JX1, the correction is zero
            // and the preset D is returned unchanged.
            return OldSettingsD.Value + OldSettingsR.Value * (MeasuredSensorsValueJX1.Value - EtalonSensorsValueJX1.Value * (MeasuredSensorsValueJX1.Value - MeasuredSensorsValueJX2.Value) / (EtalonSensorsValueJX1.Value - EtalonSensorsValueJX2.Value));
        }
    }
}
