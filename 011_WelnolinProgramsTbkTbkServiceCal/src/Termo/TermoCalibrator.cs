/*
 * Recomputes thermal-sensor coefficients from presets, reference resistances and resistances read
 * from the device. Calibrate first derives a new R_op from the ratio of the reference and measured
 * R11−R12 differences. It then uses the ratio new R_op / preset R_op to rescale each of DR1–DR8
 * and subtracts the reference value plus MarginErrorR0. Results go to ResultRSettings, and a
 * coefficient whose inputs contain a null keeps its previous result value.
 */
namespace Welnolin.Programs.Tbk.TbkService.Calibration.Termo
{
    // Расчет для одного входа
    public class TermoCalibrator
    {

        /// <summary>
        /// Предустановки
        /// </summary>
        public RSettings OldRSettings { get; set; } = new RSettings();

        /// <summary>
        /// Результат расчетов
        /// </summary>
        public RSettings ResultRSettings { get; set; } = new RSettings();

        /// <summary>
        /// Эталонные даные с групп срд
        /// </summary>
        public RSensorsValues EtalonSensorsValues { get; set; } = new RSensorsValues();

        /// <summary>
        /// Прочитанные с устройства значения датчиков
        /// </summary>
        public RSensorsValues MeasuredSensorsValues { get; set; } = new RSensorsValues();

        /// <summary>
        /// Amount added to each reference resistance before it is subtracted in CalcDR; it defaults
        /// to 0, which leaves the reference value unchanged.
        /// </summary>
        public double MarginErrorR0 { get; set; }
        /*
        В MS Excel формуле 
        =IF(H139<>0;ABS(ROUND((E139+$C$39)*C4/$F$4-(D139+$C$38);1));"НЕТ ДАТЧИКА")
        H139 - E139=>измерет(R11-R12) a(R11avg-R12avg)
        C4 - базовое значение сопротивления сенсора , пресетов - PresetParameters.Sensor.NominalOhms
        F4 - базовое значение добавочного сопротивления DR пресетов - PresetParameters.Sensor.Parameter2 
        D139 - эталонное значение DR8 со стенда
        C39 - эталонное значение R0
        C38 - эталонное значение RED0
        */
        public void Calibrate()
        {
            // New R_op = preset R_op * (reference R11 - reference R12) / (measured R11 - measured
            // R12). Example: preset 100, reference 110 and 100, and measured 108 and 100 give 100
            // * 10 / 8 = 125. Equal measured values make the divisor zero, which yields infinity
            // or NaN rather than null or an exception.
            if (OldRSettings.R_op != null)
            {
                if (EtalonSensorsValues.R11 != null)
                {
                    if (EtalonSensorsValues.R12 != null)
                    {
                        if (MeasuredSensorsValues.R11 != null)
                        {
                            if (MeasuredSensorsValues.R12 != null)
                            {
                                // R_op
                                ResultRSettings.R_op = OldRSettings.R_op * (EtalonSensorsValues.R11 - EtalonSensorsValues.R12) / (MeasuredSensorsValues.R11 - MeasuredSensorsValues.R12);
                            }
                        }

                    }
                }

            }
            // The DR steps need both R_op values. When the R_op step above was skipped,
            // ResultRSettings.R_op may still hold a value from an earlier Calibrate call, and that
            // value is used.
            if (OldRSettings.R_op != null && ResultRSettings.R_op != null)
            {
                if (OldRSettings.DR1 != null)
                {
                    if (EtalonSensorsValues.R11 != null)
                    {
                        if (MeasuredSensorsValues.R11 != null)
                        {
                            // DR1 uses R11 on its own, not the R11 − R12 difference; DR2 to DR8
                            // below each use the sensor value with the same number.
                            ResultRSettings.DR1 = CalcDR(oldRSettingDR: OldRSettings.DR1.Value, measuredSensorR: MeasuredSensorsValues.R11.Value, etalonSensorR: EtalonSensorsValues.R11.Value);
                        }
                    }
                }

                if (OldRSettings.DR2 != null)
                {
                    if (EtalonSensorsValues.R2 != null)
                    {
                        if (MeasuredSensorsValues.R2 != null)
                        {
                            ResultRSettings.DR2 = CalcDR(oldRSettingDR: OldRSettings.DR2.Value, measuredSensorR: MeasuredSensorsValues.R2.Value, etalonSensorR: EtalonSensorsValues.R2.Value);
                        }
                    }
                }

                if (OldRSettings.DR3 != null)
                {
                    if (EtalonSensorsValues.R3 != null)
                    {
                        if (MeasuredSensorsValues.R3 != null)
                        {
                            ResultRSettings.DR3 = CalcDR(oldRSettingDR: OldRSettings.DR3.Value, measuredSensorR: MeasuredSensorsValues.R3.Value, etalonSensorR: EtalonSensorsValues.R3.Value);
                        }
                    }
                }

                if (OldRSettings.DR4 != null)
                {
                    if (EtalonSensorsValues.R4 != null)
                    {
                        if (MeasuredSensorsValues.R4 != null)
                        {
                            ResultRSettings.DR4 = CalcDR(oldRSettingDR: OldRSettings.DR4.Value, measuredSensorR: MeasuredSensorsValues.R4.Value, etalonSensorR: EtalonSensorsValues.R4.Value);
                        }
                    }
                }

                if (OldRSettings.DR5 != null)
                {
                    if (EtalonSensorsValues.R5 != null)
                    {
                        if (MeasuredSensorsValues.R5 != null)
                        {
                            ResultRSettings.DR5 = CalcDR(oldRSettingDR: OldRSettings.DR5.Value, measuredSensorR: MeasuredSensorsValues.R5.Value, etalonSensorR: EtalonSensorsValues.R5.Value);
                        }
                    }
                }

                if (OldRSettings.DR6 != null)
                {
                    if (EtalonSensorsValues.R6 != null)
                    {
                        if (MeasuredSensorsValues.R6 != null)
                        {
                            ResultRSettings.DR6 = CalcDR(oldRSettingDR: OldRSettings.DR6.Value, measuredSensorR: MeasuredSensorsValues.R6.Value, etalonSensorR: EtalonSensorsValues.R6.Value);
                        }
                    }
                }

                if (OldRSettings.DR7 != null)
                {
                    if (EtalonSensorsValues.R7 != null)
                    {
                        if (MeasuredSensorsValues.R7 != null)
                        {
                            ResultRSettings.DR7 = CalcDR(oldRSettingDR: OldRSettings.DR7.Value, measuredSensorR: MeasuredSensorsValues.R7.Value, etalonSensorR: EtalonSensorsValues.R7.Value);
                        }
                    }
                }

                if (OldRSettings.DR8 != null)
                {
                    if (EtalonSensorsValues.R8 != null)
                    {
                        if (MeasuredSensorsValues.R8 != null)
                        {
                            ResultRSettings.DR8 = CalcDR(oldRSettingDR: OldRSettings.DR8.Value, measuredSensorR: MeasuredSensorsValues.R8.Value, etalonSensorR: EtalonSensorsValues.R8.Value);
                        }
                    }
                }
            }
        }

        private double CalcDR(double oldRSettingDR, double measuredSensorR, double etalonSensorR)
        {
            // DR = (preset DR + measured R) * new R_op / preset R_op - (reference R +
            // MarginErrorR0). Continuing the example with ratio 1.25: preset DR 2, measured 98,
            // reference 120 and margin 0.5 give 100 * 1.25 - 120.5 = 4.5. The result is signed and
            // unrounded, and a zero preset R_op gives infinity or NaN.
            return ((oldRSettingDR + measuredSensorR) * ResultRSettings.R_op.Value / OldRSettings.R_op.Value) - (etalonSensorR + MarginErrorR0);
        }
    }

}
