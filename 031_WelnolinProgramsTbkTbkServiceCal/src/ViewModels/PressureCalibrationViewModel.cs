using Welnolin.Base.Tool.DeviceContext;
using Welnolin.M2M.Base.DataTransfers;
using Welnolin.WpfCommon.Converters;
using Welnolin.Programs.Tbk.TbkService.Calibration;
using Welnolin.Programs.Tbk.TbkService.Calibration.Base;
using Welnolin.Programs.Tbk.TbkService.Calibration.Config;
using Welnolin.Programs.Tbk.TbkService.Calibration.Preassure;
using Welnolin.Programs.Tbk.TbkService.Configuration;
using Welnolin.Programs.Tbk.TbkService.CalibrationUI.ViewModels.Base;
using Welnolin.Programs.Tbk.TbkService.Core.Global;
using System;
using System.Collections.Generic;

namespace Welnolin.Programs.Tbk.TbkService.CalibrationUI.ViewModels
{
    /// <summary>
    /// Pressure counterpart of CalibrationControlViewModel. Each input current J1–J5 is measured
    /// at the two reference currents of the stand (Jx1, Jx2); PressureCalibrator turns the old
    /// input factors R1–R5 and offsets D1–D5 into new ones, which are written to the InputR and
    /// OffsetD keys.
    /// </summary>
    public class PressureCalibrationViewModel : CalibrationViewModel
    {
        private static readonly DoubleRoundFormat _doubleRoundFormat = ServiceResolver.GetInstance().PreassureCalibratorDoubleRoundFormat;

        public Measurement MeasurementJ11 { get; set; } = new Measurement("J11", "J11", _doubleRoundFormat);
        public Measurement MeasurementJ12 { get; set; } = new Measurement("J12", "J12", _doubleRoundFormat);
        public Measurement MeasurementJ21 { get; set; } = new Measurement("J21", "J21", _doubleRoundFormat);
        public Measurement MeasurementJ22 { get; set; } = new Measurement("J22", "J22", _doubleRoundFormat);
        public Measurement MeasurementJ31 { get; set; } = new Measurement("J31", "J31", _doubleRoundFormat);
        public Measurement MeasurementJ32 { get; set; } = new Measurement("J32", "J32", _doubleRoundFormat);
        public Measurement MeasurementJ41 { get; set; } = new Measurement("J41", "J41", _doubleRoundFormat);
        public Measurement MeasurementJ42 { get; set; } = new Measurement("J42", "J42", _doubleRoundFormat);
        public Measurement MeasurementJ51 { get; set; } = new Measurement("J51", "J51", _doubleRoundFormat);
        public Measurement MeasurementJ52 { get; set; } = new Measurement("J52", "J52", _doubleRoundFormat);
        /// <summary>
        /// Current and Result objects share the Ids of the PreassureSettings properties ("R1" …
        /// "D5"), which is how values are routed to and from the calibrator.
        /// </summary>
        public SettingResult CurrentR1 { get; set; } = new SettingResult("R1", "R1", _doubleRoundFormat);
        public SettingResult CurrentR2 { get; set; } = new SettingResult("R2", "R2", _doubleRoundFormat);
        public SettingResult CurrentR3 { get; set; } = new SettingResult("R3", "R3", _doubleRoundFormat);
        public SettingResult CurrentR4 { get; set; } = new SettingResult("R4", "R4", _doubleRoundFormat);
        public SettingResult CurrentR5 { get; set; } = new SettingResult("R5", "R5", _doubleRoundFormat);
        public SettingResult CurrentD1 { get; set; } = new SettingResult("D1", "D1", _doubleRoundFormat);
        public SettingResult CurrentD2 { get; set; } = new SettingResult("D2", "D2", _doubleRoundFormat);
        public SettingResult CurrentD3 { get; set; } = new SettingResult("D3", "D3", _doubleRoundFormat);
        public SettingResult CurrentD4 { get; set; } = new SettingResult("D4", "D4", _doubleRoundFormat);
        public SettingResult CurrentD5 { get; set; } = new SettingResult("D5", "D5", _doubleRoundFormat);
        public SettingResult ResultR1 { get; set; } = new SettingResult("R1", "R1", _doubleRoundFormat);
        public SettingResult ResultR2 { get; set; } = new SettingResult("R2", "R2", _doubleRoundFormat);
        public SettingResult ResultR3 { get; set; } = new SettingResult("R3", "R3", _doubleRoundFormat);
        public SettingResult ResultR4 { get; set; } = new SettingResult("R4", "R4", _doubleRoundFormat);
        public SettingResult ResultR5 { get; set; } = new SettingResult("R5", "R5", _doubleRoundFormat);
        public SettingResult ResultD1 { get; set; } = new SettingResult("D1", "D1", _doubleRoundFormat);
        public SettingResult ResultD2 { get; set; } = new SettingResult("D2", "D2", _doubleRoundFormat);
        public SettingResult ResultD3 { get; set; } = new SettingResult("D3", "D3", _doubleRoundFormat);
        public SettingResult ResultD4 { get; set; } = new SettingResult("D4", "D4", _doubleRoundFormat);
        public SettingResult ResultD5 { get; set; } = new SettingResult("D5", "D5", _doubleRoundFormat);

        public PressureCalibrationViewModel(DeviceContext deviceContext,
                                   IDataTransfer dataTransfer,
                                   TbkCalibratorConfig tbkCalibratorConfig) : base(deviceContext, dataTransfer, tbkCalibratorConfig)
        {
        }

        public PressureCalibrator PressureCalibrator { get; set; }
        public MeasurementEtalon J11Etalon { get; set; }
        public MeasurementEtalon J12Etalon { get; set; }
        public MeasurementEtalon J21Etalon { get; set; }
        public MeasurementEtalon J22Etalon { get; set; }
        public MeasurementEtalon J31Etalon { get; set; }
        public MeasurementEtalon J32Etalon { get; set; }
        public MeasurementEtalon J41Etalon { get; set; }
        public MeasurementEtalon J42Etalon { get; set; }
        public MeasurementEtalon J51Etalon { get; set; }
        public MeasurementEtalon J52Etalon { get; set; }

        private List<SettingResult> _allCurrents;

        /// <summary>
        /// Modules from TY1_18X6_T below TY1_18X6_RD keep their J1 and J2 references in the
        /// tbr-prefixed fields, as the thermo references do; loading and saving use this one test.
        /// </summary>
        private bool IsTbrModule => _tbkCalibratorConfig.TypeModul >= (int)TModulDisplayCode.TY1_18X6_T && _tbkCalibratorConfig.TypeModul < (int)TModulDisplayCode.TY1_18X6_RD;

        protected override void SetupCalibrator()
        {
            PressureCalibrator = new PressureCalibrator();
        }

        protected override void SetupMeasurements()
        {
            MeasurementJ11.DeviceKey = _tbkCalibratorConfig.J1CurrentDeviceKey;
            MeasurementJ12.DeviceKey = _tbkCalibratorConfig.J1CurrentDeviceKey;
            MeasurementJ21.DeviceKey = _tbkCalibratorConfig.J2CurrentDeviceKey;
            MeasurementJ22.DeviceKey = _tbkCalibratorConfig.J2CurrentDeviceKey;
            MeasurementJ31.DeviceKey = _tbkCalibratorConfig.J3CurrentDeviceKey;
            MeasurementJ32.DeviceKey = _tbkCalibratorConfig.J3CurrentDeviceKey;
            MeasurementJ41.DeviceKey = _tbkCalibratorConfig.J4CurrentDeviceKey;
            MeasurementJ42.DeviceKey = _tbkCalibratorConfig.J4CurrentDeviceKey;
            MeasurementJ51.DeviceKey = _tbkCalibratorConfig.J5CurrentDeviceKey;
            MeasurementJ52.DeviceKey = _tbkCalibratorConfig.J5CurrentDeviceKey;

            AllMeasurements = new List<Measurement>
            {
                MeasurementJ11, MeasurementJ12, MeasurementJ21, MeasurementJ22, MeasurementJ31,
                MeasurementJ32, MeasurementJ41, MeasurementJ42, MeasurementJ51, MeasurementJ52
            };
        }

        protected override void SetupEtalons()
        {
            J11Etalon = SetupEtalon(IsTbrModule ? _tbkCalibratorConfig.tbrJ11Etalon : _tbkCalibratorConfig.J11Etalon, v => PressureCalibrator.EtalonSensorsValues.J11 = v);
            J12Etalon = SetupEtalon(IsTbrModule ? _tbkCalibratorConfig.tbrJ12Etalon : _tbkCalibratorConfig.J12Etalon, v => PressureCalibrator.EtalonSensorsValues.J12 = v);
            J21Etalon = SetupEtalon(IsTbrModule ? _tbkCalibratorConfig.tbrJ21Etalon : _tbkCalibratorConfig.J21Etalon, v => PressureCalibrator.EtalonSensorsValues.J21 = v);
            J22Etalon = SetupEtalon(IsTbrModule ? _tbkCalibratorConfig.tbrJ22Etalon : _tbkCalibratorConfig.J22Etalon, v => PressureCalibrator.EtalonSensorsValues.J22 = v);
            J31Etalon = SetupEtalon(_tbkCalibratorConfig.J31Etalon, v => PressureCalibrator.EtalonSensorsValues.J31 = v);
            J32Etalon = SetupEtalon(_tbkCalibratorConfig.J32Etalon, v => PressureCalibrator.EtalonSensorsValues.J32 = v);
            J41Etalon = SetupEtalon(_tbkCalibratorConfig.J41Etalon, v => PressureCalibrator.EtalonSensorsValues.J41 = v);
            J42Etalon = SetupEtalon(_tbkCalibratorConfig.J42Etalon, v => PressureCalibrator.EtalonSensorsValues.J42 = v);
            J51Etalon = SetupEtalon(_tbkCalibratorConfig.J51Etalon, v => PressureCalibrator.EtalonSensorsValues.J51 = v);
            J52Etalon = SetupEtalon(_tbkCalibratorConfig.J52Etalon, v => PressureCalibrator.EtalonSensorsValues.J52 = v);
        }

        /// <summary>
        /// The reference value goes into the calibrator at once and again on every change, which
        /// recalculates and refreshes whether saving is allowed.
        /// </summary>
        private MeasurementEtalon SetupEtalon(double value, Action<double?> setCalibratorEtalon)
        {
            var etalon = new MeasurementEtalon(value);
            setCalibratorEtalon(etalon.Value);
            etalon.PropertyChanged += (sender, e) =>
            {
                setCalibratorEtalon(etalon.Value);
                PressureCalibrator.Calibrate();
                SaveConfigCommand.RaiseCanExecuteChanged();
            };
            return etalon;
        }

        protected override void SetupResults()
        {
            ResultR1.DeviceKey = _tbkCalibratorConfig.InputR1DeviceKey;
            ResultR2.DeviceKey = _tbkCalibratorConfig.InputR2DeviceKey;
            ResultR3.DeviceKey = _tbkCalibratorConfig.InputR3DeviceKey;
            ResultR4.DeviceKey = _tbkCalibratorConfig.InputR4DeviceKey;
            ResultR5.DeviceKey = _tbkCalibratorConfig.InputR5DeviceKey;
            ResultD1.DeviceKey = _tbkCalibratorConfig.OffsetD1DeviceKey;
            ResultD2.DeviceKey = _tbkCalibratorConfig.OffsetD2DeviceKey;
            ResultD3.DeviceKey = _tbkCalibratorConfig.OffsetD3DeviceKey;
            ResultD4.DeviceKey = _tbkCalibratorConfig.OffsetD4DeviceKey;
            ResultD5.DeviceKey = _tbkCalibratorConfig.OffsetD5DeviceKey;

            AllResults = new List<SettingResult>
            {
                ResultR1, ResultR2, ResultR3, ResultR4, ResultR5, ResultD1, ResultD2, ResultD3, ResultD4, ResultD5
            };
            _allCurrents = new List<SettingResult>
            {
                CurrentR1, CurrentR2, CurrentR3, CurrentR4, CurrentR5, CurrentD1, CurrentD2, CurrentD3, CurrentD4, CurrentD5
            };

            // As in the thermo screen, a null result is dropped and IsWritten is reset only when
            // the value really changes.
            PressureCalibrator.ResultSettings.PropertyChanged += (sender, e) =>
            {
                SettingResult settingResult = AllResults.Find(result => result.Id == e.PropertyName);
                double? value = settingResult == null ? null : GetSetting(PressureCalibrator.ResultSettings, settingResult.Id);
                if (settingResult != null && value != null)
                {
                    if (settingResult.Value != value)
                    {
                        settingResult.IsWritten = false;
                    }
                    settingResult.Value = value;
                }
            };
        }

        private static double? GetSetting(PreassureSettings settings, string id)
        {
            return (double?)typeof(PreassureSettings).GetProperty(id).GetValue(settings);
        }

        private static void SetSetting(PreassureSettings settings, string id, double? value)
        {
            typeof(PreassureSettings).GetProperty(id).SetValue(settings, value);
        }

        /// <summary>
        /// One stable reading of each current setting, as in the thermo screen; the value becomes
        /// the calibrator's old setting and the shown current one.
        /// </summary>
        protected override void SetupInitReader()
        {
            _initReader = new StableReader(_tbkDevice);
            _initReader.Config = new StableReaderConfig()
            {
                AcceptableOffsetBetweenMeasurementValues = 0,
                MillisecondsAllocatedTimeForMeasurements = 10000,
                MillisecondsDelayBetweenMeasurements = 0,
                NumberOfMeasurementsRequired = 1
            };
            _initReader.ParameterReaded += (object sender, EventArgs e) =>
            {
                DeviceParameterReadedEventArgs v = (DeviceParameterReadedEventArgs)e;
                SettingResult settingResult = AllResults.Find(result => result.DeviceKey == v.DeviceParameter.Key);
                if (settingResult != null)
                {
                    SetSetting(PressureCalibrator.OldSettings, settingResult.Id, v.Value);
                    _allCurrents.Find(current => current.Id == settingResult.Id).Value = v.Value;
                }
            };
        }

        /// <summary>
        /// A stable reading is shown on its measurement and handed to the calibrator under the
        /// measurement's Id; intermediate readings only update the text.
        /// </summary>
        protected override void SetupCalibrationReader()
        {
            base.SetupCalibrationReader();
            _calibrationReader.ParameterReaded += (object sender, EventArgs e) =>
            {
                DeviceParameterReadedEventArgs v = (DeviceParameterReadedEventArgs)e;
                FindByDeviceParameter(v.DeviceParameter).SetupValue(v.Value);
                typeof(PreassureMeasurableValues).GetProperty(v.DeviceParameter.Id).SetValue(PressureCalibrator.MeasuredSensorsValues, v.Value);
                PressureCalibrator.Calibrate();
            };
            _calibrationReader.ParameterMeasured += (object sender, EventArgs e) =>
            {
                DeviceParameterMeasuredEventArgs v = (DeviceParameterMeasuredEventArgs)e;
                FindByDeviceParameter(v.DeviceParameter).TextValue = _doubleRoundFormat.Round(v.Value);
            };
        }

        private double[] EtalonValues => new[]
        {
            (double)J11Etalon.Value, (double)J12Etalon.Value, (double)J21Etalon.Value, (double)J22Etalon.Value,
            (double)J31Etalon.Value, (double)J32Etalon.Value, (double)J41Etalon.Value, (double)J42Etalon.Value,
            (double)J51Etalon.Value, (double)J52Etalon.Value
        };

        private double[] ConfigEtalonValues => new[]
        {
            IsTbrModule ? _tbkServiceConfiguration.tbrJ11Etalon : _tbkServiceConfiguration.J11Etalon,
            IsTbrModule ? _tbkServiceConfiguration.tbrJ12Etalon : _tbkServiceConfiguration.J12Etalon,
            IsTbrModule ? _tbkServiceConfiguration.tbrJ21Etalon : _tbkServiceConfiguration.J21Etalon,
            IsTbrModule ? _tbkServiceConfiguration.tbrJ22Etalon : _tbkServiceConfiguration.J22Etalon,
            _tbkServiceConfiguration.J31Etalon, _tbkServiceConfiguration.J32Etalon, _tbkServiceConfiguration.J41Etalon,
            _tbkServiceConfiguration.J42Etalon, _tbkServiceConfiguration.J51Etalon, _tbkServiceConfiguration.J52Etalon
        };

        protected override void ExecuteSaveConfigCommandAsync()
        {
            IsSaveConfigNotRunning = false;
            if (IsTbrModule)
            {
                _tbkServiceConfiguration.tbrJ11Etalon = (double)J11Etalon.Value;
                _tbkServiceConfiguration.tbrJ12Etalon = (double)J12Etalon.Value;
                _tbkServiceConfiguration.tbrJ21Etalon = (double)J21Etalon.Value;
                _tbkServiceConfiguration.tbrJ22Etalon = (double)J22Etalon.Value;
            }
            else
            {
                _tbkServiceConfiguration.J11Etalon = (double)J11Etalon.Value;
                _tbkServiceConfiguration.J12Etalon = (double)J12Etalon.Value;
                _tbkServiceConfiguration.J21Etalon = (double)J21Etalon.Value;
                _tbkServiceConfiguration.J22Etalon = (double)J22Etalon.Value;
            }
            _tbkServiceConfiguration.J31Etalon = (double)J31Etalon.Value;
            _tbkServiceConfiguration.J32Etalon = (double)J32Etalon.Value;
            _tbkServiceConfiguration.J41Etalon = (double)J41Etalon.Value;
            _tbkServiceConfiguration.J42Etalon = (double)J42Etalon.Value;
            _tbkServiceConfiguration.J51Etalon = (double)J51Etalon.Value;
            _tbkServiceConfiguration.J52Etalon = (double)J52Etalon.Value;
            IsSaveConfigNotRunning = true;
        }

        /// <summary>
        /// Saving is enabled while a reference differs from the stored one it would be saved to.
        /// </summary>
        protected override bool CanExecuteSaveConfig()
        {
            double[] etalonValues = EtalonValues;
            double[] configEtalonValues = ConfigEtalonValues;
            for (int i = 0; i < etalonValues.Length; i++)
            {
                if (etalonValues[i] != configEtalonValues[i])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The defaults are shown first and then given to the calibrator, so the change handler
        /// finds equal values and leaves IsWritten alone, as in the thermo screen.
        /// </summary>
        protected override void ExecuteLoadResultsFromConfigCommand()
        {
            double[] defaults =
            {
                _tbkServiceConfiguration.InputR1Default, _tbkServiceConfiguration.InputR2Default,
                _tbkServiceConfiguration.InputR3Default, _tbkServiceConfiguration.InputR4Default,
                _tbkServiceConfiguration.InputR5Default, _tbkServiceConfiguration.OffsetD1Default,
                _tbkServiceConfiguration.OffsetD2Default, _tbkServiceConfiguration.OffsetD3Default,
                _tbkServiceConfiguration.OffsetD4Default, _tbkServiceConfiguration.OffsetD5Default
            };
            for (int i = 0; i < AllResults.Count; i++)
            {
                AllResults[i].Value = defaults[i];
                SetSetting(PressureCalibrator.ResultSettings, AllResults[i].Id, defaults[i]);
            }
        }

        protected override bool CanExecuteLoadResultsFromConfigCommand()
        {
            return true;
        }

        protected override string GetConfigTitleInPrepositionalCase()
        {
            return "настройках калибровки давления";
        }

        /// <summary>
        /// Old settings are cleared before they are read again; Calibrate then runs once on what
        /// was read.
        /// </summary>
        public override void ExecuteReadOldSettingsCommandAsync()
        {
            ClearOldSettings();
            base.ExecuteReadOldSettingsCommandAsync();
            PressureCalibrator.Calibrate();
        }

        protected override void ClearOldSettings()
        {
            foreach (var current in _allCurrents)
            {
                current.Value = default;
                SetSetting(PressureCalibrator.OldSettings, current.Id, default);
            }
        }
    }
}
