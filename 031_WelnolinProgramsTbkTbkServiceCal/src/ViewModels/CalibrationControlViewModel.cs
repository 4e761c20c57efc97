/*
 * Runs a calibration screen for one device module. It reads channel values R11 through R8 and the
 * module's current R_op and DR settings from the device, combines them with editable reference
 * values in a TermoCalibrator, and shows the recomputed settings. The base class's Setup hooks
 * wire everything together, and SetupCalibrator has to run before the others because they all
 * dereference TermoCalibrator. Readings flow from the calibration reader into
 * MeasuredSensorsValues, then through Calibrate and the ResultRSettings change event into the
 * Result properties. Meanwhile the init reader fills OldRSettings and the Current properties.
 * Module codes at or above TY1_18X6_T add channels R6–R8 and settings DR6–DR8.
 */
using Welnolin.Base.Tool.DeviceContext;
using Welnolin.Common;
using Welnolin.M2M.Base.DataTransfers;
using Welnolin.WpfCommon.Converters;
using Welnolin.WpfCommon.MVVM;
using Welnolin.Programs.Tbk.TbkService.Calibration;
using Welnolin.Programs.Tbk.TbkService.Calibration.Base;
using Welnolin.Programs.Tbk.TbkService.Calibration.Termo;
using Welnolin.Programs.Tbk.TbkService.CalibrationTests.Emulators;
using Welnolin.Programs.Tbk.TbkService.Calibration.Config;
using Welnolin.Programs.Tbk.TbkService.Configuration;
using Welnolin.Programs.Tbk.TbkService.CalibrationUI.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Threading;
using Welnolin.Programs.Tbk.TbkService.Core.Global;

namespace Welnolin.Programs.Tbk.TbkService.CalibrationUI.ViewModels
{
    /// <summary>
    /// Holds three parallel sets of objects: the measured channels, the settings read from the
    /// device and the settings computed by TermoCalibrator. The module code from
    /// _tbkCalibratorConfig is compared against TY1_18X6_T and TY1_18X6_RD throughout. Those
    /// comparisons decide how many channels are active and which configuration fields hold the
    /// reference values.
    /// </summary>
    public class CalibrationControlViewModel : CalibrationViewModel
    {
        /// <summary>
        /// Resolved once, the first time the class is used, and shared by every instance. Every
        /// Measurement and SettingResult created below uses it, and the text shown for each
        /// measured reading is rounded with it.
        /// </summary>
        private static readonly DoubleRoundFormat _doubleRoundFormat = ServiceResolver.GetInstance().TermoCalibratorDoubleRoundFormat;

        /// <summary>
        /// All nine channel objects are created for every instance. SetupMeasurements gives device
        /// keys to R11 through R5 and adds them to AllMeasurements unconditionally, but does the
        /// same for R6–R8 only when the module code is at or above TY1_18X6_T. Each constructor
        /// receives the same label twice plus the shared rounding format.
        /// </summary>
        public Measurement MeasurementR11 { get; set; } = new Measurement("R11", "R11", _doubleRoundFormat);
        public Measurement MeasurementR12 { get; set; } = new Measurement("R12", "R12", _doubleRoundFormat);
        public Measurement MeasurementR2 { get; set; } = new Measurement("R2", "R2", _doubleRoundFormat);
        public Measurement MeasurementR3 { get; set; } = new Measurement("R3", "R3", _doubleRoundFormat);
        public Measurement MeasurementR4 { get; set; } = new Measurement("R4", "R4", _doubleRoundFormat);
        public Measurement MeasurementR5 { get; set; } = new Measurement("R5", "R5", _doubleRoundFormat);
        public Measurement MeasurementR6 { get; set; } = new Measurement("R6", "R6", _doubleRoundFormat);
        public Measurement MeasurementR7 { get; set; } = new Measurement("R7", "R7", _doubleRoundFormat);
        public Measurement MeasurementR8 { get; set; } = new Measurement("R8", "R8", _doubleRoundFormat);
        /// <summary>
        /// The Current properties show settings read back from the device. The init reader's
        /// handler writes each value into both the matching property here and
        /// TermoCalibrator.OldRSettings. ClearOldSettings resets both sides together, so they start
        /// each read in step.
        /// </summary>
        public SettingResult CurrentRop { get; set; } = new SettingResult("R_op", "R_op", _doubleRoundFormat);
        public SettingResult CurrentDR1 { get; set; } = new SettingResult("DR1", "DR1", _doubleRoundFormat);
        public SettingResult CurrentDR2 { get; set; } = new SettingResult("DR2", "DR2", _doubleRoundFormat);
        public SettingResult CurrentDR3 { get; set; } = new SettingResult("DR3", "DR3", _doubleRoundFormat);
        public SettingResult CurrentDR4 { get; set; } = new SettingResult("DR4", "DR4", _doubleRoundFormat);
        public SettingResult CurrentDR5 { get; set; } = new SettingResult("DR5", "DR5", _doubleRoundFormat);
        public SettingResult CurrentDR6 { get; set; } = new SettingResult("DR6", "DR6", _doubleRoundFormat);
        public SettingResult CurrentDR7 { get; set; } = new SettingResult("DR7", "DR7", _doubleRoundFormat);
        public SettingResult CurrentDR8 { get; set; } = new SettingResult("DR8", "DR8", _doubleRoundFormat);
        /// <summary>
        /// The Result properties show settings computed by TermoCalibrator. The handler added in
        /// SetupResults matches each change in ResultRSettings to one of these by Id and copies the
        /// value. It clears IsWritten when the new value differs, so a changed value is marked as
        /// not written.
        /// </summary>
        public SettingResult ResultRop { get; set; } = new SettingResult("R_op", "R_op", _doubleRoundFormat);
        public SettingResult ResultDR1 { get; set; } = new SettingResult("DR1", "DR1", _doubleRoundFormat);
        public SettingResult ResultDR2 { get; set; } = new SettingResult("DR2", "DR2", _doubleRoundFormat);
        public SettingResult ResultDR3 { get; set; } = new SettingResult("DR3", "DR3", _doubleRoundFormat);
        public SettingResult ResultDR4 { get; set; } = new SettingResult("DR4", "DR4", _doubleRoundFormat);
        public SettingResult ResultDR5 { get; set; } = new SettingResult("DR5", "DR5", _doubleRoundFormat);
        public SettingResult ResultDR6 { get; set; } = new SettingResult("DR6", "DR6", _doubleRoundFormat);
        public SettingResult ResultDR7 { get; set; } = new SettingResult("DR7", "DR7", _doubleRoundFormat);
        public SettingResult ResultDR8 { get; set; } = new SettingResult("DR8", "DR8", _doubleRoundFormat);
        /// <summary>
        /// Keeps no state beyond the base class. TermoCalibrator, the etalons, the result routing
        /// and both readers are wired by the overridden Setup methods below.
        /// </summary>
        public CalibrationControlViewModel(DeviceContext deviceContext,
                                   IDataTransfer dataTransfer,
                                   TbkCalibratorConfig tbkCalibratorConfig) : base(deviceContext, dataTransfer, tbkCalibratorConfig)
        {
        }
        /// <summary>
        /// Null until SetupCalibrator runs. The MarginErrorR0 setter, the etalon handlers, the
        /// result routing and both reader handlers all dereference it, so it must be created before
        /// any of them is used.
        /// </summary>
        public TermoCalibrator TermoCalibrator { get; set; }
        /// <summary>
        /// Editable reference values. SetupEtalons creates each one from configuration and
        /// subscribes to its PropertyChanged, so an edit is copied into
        /// TermoCalibrator.EtalonSensorsValues and triggers a recalculation. They stay null until
        /// SetupEtalons runs. The save methods cast their Value to double when comparing and
        /// storing them.
        /// </summary>
        public MeasurementEtalon R11Etalon { get; set; }
        public MeasurementEtalon R12Etalon { get; set; }
        public MeasurementEtalon R2Etalon { get; set; }
        public MeasurementEtalon R3Etalon { get; set; }
        public MeasurementEtalon R4Etalon { get; set; }
        public MeasurementEtalon R5Etalon { get; set; }
        public MeasurementEtalon R6Etalon { get; set; }
        public MeasurementEtalon R7Etalon { get; set; }
        public MeasurementEtalon R8Etalon { get; set; }

        /// <summary>
        /// Backing field for MarginErrorR0. TermoCalibrator keeps its own copy, which the property
        /// setter updates.
        /// </summary>
        private double _marginErrorR0;

        /// <summary>
        /// Every assignment, even of an unchanged value, does three things. It pushes the margin
        /// into TermoCalibrator, recalculates the results, and re-evaluates SaveConfigCommand,
        /// because CanExecuteSaveConfig compares this value with the stored configuration. The
        /// setter dereferences TermoCalibrator, so assigning before SetupCalibrator has created it
        /// would throw.
        /// </summary>
        public double MarginErrorR0 
        {
            get { return _marginErrorR0; }
            set
            {
                _marginErrorR0 = value;
                // The calibrator copy is updated before Calibrate runs, so the recalculation
                // already uses the new margin.
                TermoCalibrator.MarginErrorR0 = value;
                TermoCalibrator.Calibrate();
                OnPropertyChanged(nameof(MarginErrorR0));
                // Refreshing the command here lets a Save button enable as soon as the margin
                // differs from the configuration.
                SaveConfigCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Set to true when ExecuteReadAllMeasurementsCommandAsync starts and to false in its
        /// finally block.
        /// </summary>
        public bool IsAllMeasurementsBusy
        {
            get
            {
                return _isAllMeasurementsBusy;
            }
            // Raises notifications for both this property and IsNotAllMeasurementsBusy. The
            // inverse property has no field or notification of its own, so bindings to it refresh
            // only through this setter.
            set
            {
                _isAllMeasurementsBusy = value;
                OnPropertyChanged(nameof(IsAllMeasurementsBusy));
                OnPropertyChanged(nameof(IsNotAllMeasurementsBusy));
            }
        }
        /// <summary>
        /// Pure inverse of IsAllMeasurementsBusy, for bindings that need the negated flag.
        /// Assigning it stores the opposite value through that property, which raises both
        /// notifications.
        /// </summary>
        public bool IsNotAllMeasurementsBusy
        {
            get
            {
                return !IsAllMeasurementsBusy;
            }
            set
            {
                IsAllMeasurementsBusy = !value;
            }
        }
        /// <summary>
        /// The getter re-reads the module code on each call and no change notification is ever
        /// raised for this property. A binding therefore sees a different value only when it reads
        /// the property again.
        /// </summary>
        public bool IsVisibleCalibr
        {
            get
            {
                // True at or above TY1_18X6_T, the same threshold that adds channels R6–R8 in
                // SetupMeasurements, SetupResults and the read command.
                return _tbkCalibratorConfig.TypeModul >= (int)TModulDisplayCode.TY1_18X6_T
                    ? true
                    : false;
            }
            set
            {

            }
        }
        /// <summary>
        /// Assigned in SetupCalibrationReader, so it is null until that method has run.
        /// </summary>
        public IAsyncCommand ReadAllMeasurementsCommand { get; private set; }

        /// <summary>
        /// Creates the calibrator first and then loads the stored margin through
        /// SetupMarginErrorR0. That order is required because the MarginErrorR0 setter calls into
        /// TermoCalibrator.
        /// </summary>
        protected override void SetupCalibrator()
        {
            TermoCalibrator = new TermoCalibrator();

            SetupMarginErrorR0();
        }

        /// <summary>
        /// Binds each channel to its device key and rebuilds AllMeasurements in a fixed order: R11,
        /// R12, R2–R5, then R6–R8 for module codes at or above TY1_18X6_T. For example, a module
        /// below that code ends with six entries and R6–R8 keep no device key. A fresh list
        /// replaces any earlier one on each call.
        /// </summary>
        protected override void SetupMeasurements()
        {
            MeasurementR11.DeviceKey = _tbkCalibratorConfig.R11DeviceKey;
            MeasurementR12.DeviceKey = _tbkCalibratorConfig.R11DeviceKey;
            MeasurementR2.DeviceKey = _tbkCalibratorConfig.R2DeviceKey;
            MeasurementR3.DeviceKey = _tbkCalibratorConfig.R3DeviceKey;
            MeasurementR4.DeviceKey = _tbkCalibratorConfig.R4DeviceKey;
            MeasurementR5.DeviceKey = _tbkCalibratorConfig.R5DeviceKey;

            // AllMeasurements is what the read command's finally block walks to clear IsBusy, so
            // only channels added here are reset there.
            AllMeasurements = new List<Measurement>();
            AllMeasurements.Add(MeasurementR11);
            AllMeasurements.Add(MeasurementR12);
            AllMeasurements.Add(MeasurementR2);
            AllMeasurements.Add(MeasurementR3);
            AllMeasurements.Add(MeasurementR4);
            AllMeasurements.Add(MeasurementR5);

            // Higher module codes get the three extra channels, giving nine entries instead of
            // six.
            if (_tbkCalibratorConfig.TypeModul >= (int)TModulDisplayCode.TY1_18X6_T)
            {
                MeasurementR6.DeviceKey = _tbkCalibratorConfig.R6DeviceKey;
                MeasurementR7.DeviceKey = _tbkCalibratorConfig.R7DeviceKey;
                MeasurementR8.DeviceKey = _tbkCalibratorConfig.R8DeviceKey;
                AllMeasurements.Add(MeasurementR6);
                AllMeasurements.Add(MeasurementR7);
                AllMeasurements.Add(MeasurementR8);
            }

        }
        /// <summary>
        /// Assigns through the property rather than the field, so loading the configured margin
        /// also runs a recalculation and refreshes SaveConfigCommand once at setup.
        /// </summary>
        void SetupMarginErrorR0()
        {
            MarginErrorR0 = _tbkCalibratorConfig.MarginErrorR0;
            TermoCalibrator.MarginErrorR0 = MarginErrorR0;
        }
        /// <summary>
        /// Named handler for R11 that is subscribed in both SetupEtalons branches. It copies the
        /// edited value into the calibrator and recalculates. It then re-raises the change under
        /// the R11Etalon property name and lets SaveConfigCommand re-check whether the value now
        /// differs from the configuration.
        /// </summary>
        private void R11Etalon_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            TermoCalibrator.EtalonSensorsValues.R11 = R11Etalon.Value;
            TermoCalibrator.Calibrate();
            OnPropertyChanged("R11Etalon");
            SaveConfigCommand.RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Module codes from TY1_18X6_T up to, but not including, TY1_18X6_RD take R11–R5 from the
        /// tbr-prefixed configuration fields. Every other code, below or above that range, takes
        /// them from the plain fields. R6–R8 are created for every module code. Each etalon is
        /// seeded into EtalonSensorsValues immediately, so Calibrate has reference values before
        /// any edit is made.
        /// </summary>
        protected override void SetupEtalons()
        {
            // For example, a code equal to TY1_18X6_RD fails the second comparison and falls to
            // the else branch with the plain fields, yet it still counts as a nine-channel module
            // elsewhere.
            if (_tbkCalibratorConfig.TypeModul >= (int)TModulDisplayCode.TY1_18X6_T && _tbkCalibratorConfig.TypeModul < (int)TModulDisplayCode.TY1_18X6_RD)
            {
                // Each etalon in this branch follows the same steps. It is built from its tbr
                // field, its value is seeded into the calibrator, and then a handler is subscribed
                // that copies, recalculates, notifies and refreshes the save command.
                R11Etalon = new MeasurementEtalon(_tbkCalibratorConfig.tbrR11Etalon);
                TermoCalibrator.EtalonSensorsValues.R11 = R11Etalon.Value;
                R11Etalon.PropertyChanged += R11Etalon_PropertyChanged;
                R11Etalon.PropertyChanged += (object sender, System.ComponentModel.PropertyChangedEventArgs e) =>
                {
                    TermoCalibrator.EtalonSensorsValues.R11 = R11Etalon.Value;
                    TermoCalibrator.Calibrate();
                    OnPropertyChanged(nameof(R11Etalon));
                    SaveConfigCommand.RaiseCanExecuteChanged();
                };

                // The calibrator value is seeded here rather than waiting for the first
                // PropertyChanged, which fires only after an edit.
                R12Etalon = new MeasurementEtalon(_tbkCalibratorConfig.tbrR12Etalon);
                TermoCalibrator.EtalonSensorsValues.R12 = R12Etalon.Value ;
                R12Etalon.PropertyChanged += (object e, System.ComponentModel.PropertyChangedEventArgs v) =>
                {
                    TermoCalibrator.EtalonSensorsValues.R12 = R12Etalon.Value;
                    TermoCalibrator.Calibrate();
                    OnPropertyChanged(nameof(R12Etalon));
                    SaveConfigCommand.RaiseCanExecuteChanged();
                };

                R2Etalon = new MeasurementEtalon(_tbkCalibratorConfig.tbrR2Etalon);
                TermoCalibrator.EtalonSensorsValues.R2 = R2Etalon.Value;
                R2Etalon.PropertyChanged += (object e, System.ComponentModel.PropertyChangedEventArgs v) =>
                {
                    TermoCalibrator.EtalonSensorsValues.R2 = R2Etalon.Value;
                    TermoCalibrator.Calibrate();
                    OnPropertyChanged(nameof(R2Etalon));
                    SaveConfigCommand.RaiseCanExecuteChanged();
                };

                R3Etalon = new MeasurementEtalon(_tbkCalibratorConfig.tbrR3Etalon);
                TermoCalibrator.EtalonSensorsValues.R3 = R3Etalon.Value;
                R3Etalon.PropertyChanged += (object e, System.ComponentModel.PropertyChangedEventArgs v) =>
                {
                    TermoCalibrator.EtalonSensorsValues.R3 = R3Etalon.Value;
                    TermoCalibrator.Calibrate();
                    OnPropertyChanged(nameof(R3Etalon));
                    SaveConfigCommand.RaiseCanExecuteChanged();
                };

                R4Etalon = new MeasurementEtalon(_tbkCalibratorConfig.tbrR4Etalon);
                TermoCalibrator.EtalonSensorsValues.R4 = R4Etalon.Value;
                R4Etalon.PropertyChanged += (object e, System.ComponentModel.PropertyChangedEventArgs v) =>
                {
                    TermoCalibrator.EtalonSensorsValues.R4 = R4Etalon.Value;
                    TermoCalibrator.Calibrate();
                    OnPropertyChanged(nameof(R4Etalon));
                    SaveConfigCommand.RaiseCanExecuteChanged();
                };

                R5Etalon = new MeasurementEtalon(_tbkCalibratorConfig.tbrR5Etalon);
                TermoCalibrator.EtalonSensorsValues.R5 = R5Etalon.Value;
                R5Etalon.PropertyChanged += (object e, System.ComponentModel.PropertyChangedEventArgs v) =>
                {
                    TermoCalibrator.EtalonSensorsValues.R5 = R5Etalon.Value;
                    TermoCalibrator.Calibrate();
                    OnPropertyChanged(nameof(R5Etalon));
                    SaveConfigCommand.RaiseCanExecuteChanged();
                };
            }
            else
            {

                // Same pattern as the branch above, but reading the plain configuration fields.
                // ExecuteSaveConfigCommandAsync writes those same fields for these module codes.
                R11Etalon = new MeasurementEtalon(_tbkCalibratorConfig.R11Etalon);
                TermoCalibrator.EtalonSensorsValues.R11 = R11Etalon.Value;
                R11Etalon.PropertyChanged += R11Etalon_PropertyChanged;

                R12Etalon = new MeasurementEtalon(_tbkCalibratorConfig.R12Etalon);
                TermoCalibrator.EtalonSensorsValues.R12 = R12Etalon.Value;
                R12Etalon.PropertyChanged += (object e, System.ComponentModel.PropertyChangedEventArgs v) =>
                {
                    TermoCalibrator.EtalonSensorsValues.R12 = R12Etalon.Value;
                    TermoCalibrator.Calibrate();
                    OnPropertyChanged(nameof(R12Etalon));
                    SaveConfigCommand.RaiseCanExecuteChanged();
                };

                R2Etalon = new MeasurementEtalon(_tbkCalibratorConfig.R2Etalon);
                TermoCalibrator.EtalonSensorsValues.R2 = R2Etalon.Value;
                R2Etalon.PropertyChanged += (object e, System.ComponentModel.PropertyChangedEventArgs v) =>
                {
                    TermoCalibrator.EtalonSensorsValues.R2 = R2Etalon.Value;
                    TermoCalibrator.Calibrate();
                    OnPropertyChanged(nameof(R2Etalon));
                    SaveConfigCommand.RaiseCanExecuteChanged();
                };

                R3Etalon = new MeasurementEtalon(_tbkCalibratorConfig.R3Etalon);
                TermoCalibrator.EtalonSensorsValues.R3 = R3Etalon.Value;
                R3Etalon.PropertyChanged += (object e, System.ComponentModel.PropertyChangedEventArgs v) =>
                {
                    TermoCalibrator.EtalonSensorsValues.R3 = R3Etalon.Value;
                    TermoCalibrator.Calibrate();
                    OnPropertyChanged(nameof(R3Etalon));
                    SaveConfigCommand.RaiseCanExecuteChanged();
                };

                R4Etalon = new MeasurementEtalon(_tbkCalibratorConfig.R4Etalon);
                TermoCalibrator.EtalonSensorsValues.R4 = R4Etalon.Value;
                R4Etalon.PropertyChanged += (object e, System.ComponentModel.PropertyChangedEventArgs v) =>
                {
                    TermoCalibrator.EtalonSensorsValues.R4 = R4Etalon.Value;
                    TermoCalibrator.Calibrate();
                    OnPropertyChanged(nameof(R4Etalon));
                    SaveConfigCommand.RaiseCanExecuteChanged();
                };

                R5Etalon = new MeasurementEtalon(_tbkCalibratorConfig.R5Etalon);
                TermoCalibrator.EtalonSensorsValues.R5 = R5Etalon.Value;
                R5Etalon.PropertyChanged += (object e, System.ComponentModel.PropertyChangedEventArgs v) =>
                {
                    TermoCalibrator.EtalonSensorsValues.R5 = R5Etalon.Value;
                    TermoCalibrator.Calibrate();
                    OnPropertyChanged(nameof(R5Etalon));
                    SaveConfigCommand.RaiseCanExecuteChanged();
                };
            }

            // Outside both branches, so R6–R8 exist for every module.
            // ExecuteSaveConfigCommandAsync and CanExecuteSaveConfig read their Value only for
            // module codes at or above TY1_18X6_T.
            R6Etalon = new MeasurementEtalon(_tbkCalibratorConfig.R6Etalon);
            TermoCalibrator.EtalonSensorsValues.R6 = R6Etalon.Value ;
            R6Etalon.PropertyChanged += (object e, System.ComponentModel.PropertyChangedEventArgs v) =>
            {
                TermoCalibrator.EtalonSensorsValues.R6 = R6Etalon.Value;
                TermoCalibrator.Calibrate();
                OnPropertyChanged(nameof(R6Etalon));
                SaveConfigCommand.RaiseCanExecuteChanged();
            };

            R7Etalon = new MeasurementEtalon(_tbkCalibratorConfig.R7Etalon);
            TermoCalibrator.EtalonSensorsValues.R7 = R7Etalon.Value;
            R7Etalon.PropertyChanged += (object e, System.ComponentModel.PropertyChangedEventArgs v) =>
            {
                TermoCalibrator.EtalonSensorsValues.R7 = R7Etalon.Value;
                TermoCalibrator.Calibrate();
                OnPropertyChanged(nameof(R7Etalon));
                SaveConfigCommand.RaiseCanExecuteChanged();
            };

            R8Etalon = new MeasurementEtalon(_tbkCalibratorConfig.R8Etalon);
            TermoCalibrator.EtalonSensorsValues.R8 = R8Etalon.Value ;
            R8Etalon.PropertyChanged += (object e, System.ComponentModel.PropertyChangedEventArgs v) =>
            {
                TermoCalibrator.EtalonSensorsValues.R8 = R8Etalon.Value;
                TermoCalibrator.Calibrate();
                OnPropertyChanged(nameof(R8Etalon));
                SaveConfigCommand.RaiseCanExecuteChanged();
            };
        }

        /// <summary>
        /// Binds the computed settings to device keys and builds AllResults the same way
        /// SetupMeasurements builds its list. R_op and DR1–DR5 are always included, and DR6–DR8 are
        /// added only at or above TY1_18X6_T, giving six or nine entries.
        /// </summary>
        protected override void SetupResults()
        {
            ResultRop.DeviceKey = _tbkCalibratorConfig.RopDeviceKey;
            ResultDR1.DeviceKey = _tbkCalibratorConfig.DR1DeviceKey;
            ResultDR2.DeviceKey = _tbkCalibratorConfig.DR2DeviceKey;
            ResultDR3.DeviceKey = _tbkCalibratorConfig.DR3DeviceKey;
            ResultDR4.DeviceKey = _tbkCalibratorConfig.DR4DeviceKey;
            ResultDR5.DeviceKey = _tbkCalibratorConfig.DR5DeviceKey;

            // A fresh list replaces any earlier one, so calling this again does not duplicate
            // entries in AllResults.
            AllResults = new List<SettingResult>();
            AllResults.Add(ResultRop);
            AllResults.Add(ResultDR1);
            AllResults.Add(ResultDR2);
            AllResults.Add(ResultDR3);
            AllResults.Add(ResultDR4);
            AllResults.Add(ResultDR5);

            if (_tbkCalibratorConfig.TypeModul >= (int)TModulDisplayCode.TY1_18X6_T)
            {

                ResultDR6.DeviceKey = _tbkCalibratorConfig.DR6DeviceKey;
                ResultDR7.DeviceKey = _tbkCalibratorConfig.DR7DeviceKey;
                ResultDR8.DeviceKey = _tbkCalibratorConfig.DR8DeviceKey;
                AllResults.Add(ResultDR6);
                AllResults.Add(ResultDR7);
                AllResults.Add(ResultDR8);

            }

            // Routes each change notification from the computed settings to its SettingResult by
            // comparing the property name with every result's Id. The checks are independent ifs,
            // so if two Ids were equal the last match would win. A name that matches none leaves
            // settingResult null and nothing changes.
            TermoCalibrator.ResultRSettings.PropertyChanged += (object sender, System.ComponentModel.PropertyChangedEventArgs e) =>
            {
                // Both start as null so the guard below can tell that no match was found or that
                // the calculator produced no value.
                SettingResult settingResult = null;
                double? value = null;
                if (e.PropertyName == ResultRop.Id)
                {
                    settingResult = ResultRop;
                    value = TermoCalibrator.ResultRSettings.R_op;
                }
                if (e.PropertyName == ResultDR1.Id)
                {
                    settingResult = ResultDR1;
                    value = TermoCalibrator.ResultRSettings.DR1;
                }
                if (e.PropertyName == ResultDR2.Id)
                {
                    settingResult = ResultDR2;
                    value = TermoCalibrator.ResultRSettings.DR2;
                }
                if (e.PropertyName == ResultDR3.Id)
                {
                    settingResult = ResultDR3;
                    value = TermoCalibrator.ResultRSettings.DR3;
                }
                if (e.PropertyName == ResultDR4.Id)
                {
                    settingResult = ResultDR4;
                    value = TermoCalibrator.ResultRSettings.DR4;
                }
                if (e.PropertyName == ResultDR5.Id)
                {
                    settingResult = ResultDR5;
                    value = TermoCalibrator.ResultRSettings.DR5;
                }
                if (e.PropertyName == ResultDR6.Id)
                {
                    settingResult = ResultDR6;
                    value = TermoCalibrator.ResultRSettings.DR6;
                }
                if (e.PropertyName == ResultDR7.Id)
                {
                    settingResult = ResultDR7;
                    value = TermoCalibrator.ResultRSettings.DR7;
                }
                if (e.PropertyName == ResultDR8.Id)
                {
                    settingResult = ResultDR8;
                    value = TermoCalibrator.ResultRSettings.DR8;
                }
                // A null computed value is skipped, so an earlier result stays on screen instead
                // of being blanked.
                if (settingResult != null && value != null)
                {
                    // Worked case: ResultDR1 shows 0.5 and the calculation yields 0.7, so
                    // IsWritten becomes false and Value becomes 0.7. If the calculation yields 0.5
                    // again, IsWritten keeps whatever it was. The comparison must come before the
                    // assignment, because afterwards the two would always be equal.
                    if (settingResult.Value !=
                        value)
                    {
                        settingResult.IsWritten = false;
                    }
                    settingResult.Value = value;
                }
            };
        }

        /// <summary>
        /// Reads the device's current settings for display and for OldRSettings. The reader
        /// requires one measurement per parameter, with no delay between reads and a 10000 ms time
        /// allowance.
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
            // Each value read from the device is stored twice: as the calibrator's old setting and
            // in the matching Current property for display. Keys are compared with the configured
            // device keys, not with parameter Ids.
            _initReader.ParameterReaded += (object sender, EventArgs e) =>
            {
                // The cast assumes the reader always passes DeviceParameterReadedEventArgs. Any
                // other EventArgs type would throw InvalidCastException inside the event.
                DeviceParameterReadedEventArgs v = (DeviceParameterReadedEventArgs)e;
                var value = v.Value;
                if (v.DeviceParameter.Key == _tbkCalibratorConfig.RopDeviceKey)
                {
                    TermoCalibrator.OldRSettings.R_op = value;
                    CurrentRop.Value = value;
                }
                else if (v.DeviceParameter.Key == _tbkCalibratorConfig.DR1DeviceKey)
                {
                    TermoCalibrator.OldRSettings.DR1 = value;
                    CurrentDR1.Value = value;
                }
                else if (v.DeviceParameter.Key == _tbkCalibratorConfig.DR2DeviceKey)
                {
                    TermoCalibrator.OldRSettings.DR2 = value;
                    CurrentDR2.Value = value;
                }
                else if (v.DeviceParameter.Key == _tbkCalibratorConfig.DR3DeviceKey)
                {
                    TermoCalibrator.OldRSettings.DR3 = value;
                    CurrentDR3.Value = value;
                }
                else if (v.DeviceParameter.Key == _tbkCalibratorConfig.DR4DeviceKey)
                {
                    TermoCalibrator.OldRSettings.DR4 = value;
                    CurrentDR4.Value = value;
                }
                else if (v.DeviceParameter.Key == _tbkCalibratorConfig.DR5DeviceKey)
                {
                    TermoCalibrator.OldRSettings.DR5 = value;
                    CurrentDR5.Value = value;
                }

                // A separate if chain starts here, so a key is checked against DR6–DR8 even after
                // it matched R_op or one of DR1–DR5. With distinct device keys, at most one branch
                // runs in total.
                if (v.DeviceParameter.Key == _tbkCalibratorConfig.DR6DeviceKey)
                {
                    TermoCalibrator.OldRSettings.DR6 = value;
                    CurrentDR6.Value = value;
                }
                else if (v.DeviceParameter.Key == _tbkCalibratorConfig.DR7DeviceKey)
                {
                    TermoCalibrator.OldRSettings.DR7 = value;
                    CurrentDR7.Value = value;
                }
                else if (v.DeviceParameter.Key == _tbkCalibratorConfig.DR8DeviceKey)
                {
                    TermoCalibrator.OldRSettings.DR8 = value;
                    CurrentDR8.Value = value;
                }
            };
        }

        /// <summary>
        /// Lets the base class set up the calibration reader first, because every following line
        /// dereferences _calibrationReader.
        /// </summary>
        protected override void SetupCalibrationReader()
        {
            base.SetupCalibrationReader();
            // Keeps the reader's timing and acceptance settings in step with the service
            // configuration. Each of the four watched properties is copied into
            // _calibrationReader.Config when that property changes. Changes to other properties
            // are ignored, and values already present at subscription time are not copied by this
            // handler.
            ServiceResolver.GetInstance().TbkServiceConfiguration.PropertyChanged += (object sender, System.ComponentModel.PropertyChangedEventArgs e) =>
            {
                if (e.PropertyName == nameof(TbkServiceConfiguration.TermoMeasurementsLimitTimeMS))
                {
                    // Only the changed property's value is copied, so the other three reader
                    // settings keep their current values.
                    _calibrationReader.Config.MillisecondsAllocatedTimeForMeasurements =
                            ServiceResolver.GetInstance().TbkServiceConfiguration.TermoMeasurementsLimitTimeMS;
                }
                if (e.PropertyName == nameof(TbkServiceConfiguration.TermoMeasurementsDelayMS))
                {
                    _calibrationReader.Config.MillisecondsDelayBetweenMeasurements =
                            ServiceResolver.GetInstance().TbkServiceConfiguration.TermoMeasurementsDelayMS;
                }
                if (e.PropertyName == nameof(TbkServiceConfiguration.TermoMeasurementsAcceptError))
                {
                    _calibrationReader.Config.AcceptableOffsetBetweenMeasurementValues =
                            ServiceResolver.GetInstance().TbkServiceConfiguration.TermoMeasurementsAcceptError;
                }
                if (e.PropertyName == nameof(TbkServiceConfiguration.TermoMeasurementsAmount))
                {
                    _calibrationReader.Config.NumberOfMeasurementsRequired =
                            ServiceResolver.GetInstance().TbkServiceConfiguration.TermoMeasurementsAmount;
                }

            };
            // For every parameter read, the value goes to the matching Measurement through
            // FindByDeviceParameter. Comparing the parameter Id with each channel's Id also routes
            // it into MeasuredSensorsValues. A reading whose Id matches no channel still triggers
            // a recalculation.
            _calibrationReader.ParameterReaded += (object sender, EventArgs e) =>
            {
                // As in the init reader, the cast assumes the event always carries
                // DeviceParameterReadedEventArgs.
                DeviceParameterReadedEventArgs v = (DeviceParameterReadedEventArgs)e;
                var value = v.Value;
                FindByDeviceParameter(v.DeviceParameter).SetupValue(value);

                if (v.DeviceParameter.Id == MeasurementR11.Id)
                {
                    TermoCalibrator.MeasuredSensorsValues.R11 = value;
                }
                if (v.DeviceParameter.Id == MeasurementR12.Id)
                {
                    TermoCalibrator.MeasuredSensorsValues.R12 = value;
                }
                if (v.DeviceParameter.Id == MeasurementR2.Id)
                {
                    TermoCalibrator.MeasuredSensorsValues.R2 = value;
                }
                if (v.DeviceParameter.Id == MeasurementR3.Id)
                {
                    TermoCalibrator.MeasuredSensorsValues.R3 = value;
                }
                if (v.DeviceParameter.Id == MeasurementR4.Id)
                {
                    TermoCalibrator.MeasuredSensorsValues.R4 = value;
                }
                if (v.DeviceParameter.Id == MeasurementR5.Id)
                {
                    TermoCalibrator.MeasuredSensorsValues.R5 = value;
                }
                if (v.DeviceParameter.Id == MeasurementR6.Id)
                {
                    TermoCalibrator.MeasuredSensorsValues.R6 = value;
                }
                if (v.DeviceParameter.Id == MeasurementR7.Id)
                {
                    TermoCalibrator.MeasuredSensorsValues.R7 = value;
                }
                if (v.DeviceParameter.Id == MeasurementR8.Id)
                {
                    TermoCalibrator.MeasuredSensorsValues.R8 = value;
                }
                // Calibrate runs after every single reading, so results update channel by channel
                // while the read is still in progress rather than once at the end.
                TermoCalibrator.Calibrate();
            };
            // ParameterMeasured only updates the matching channel's text, rounded with the shared
            // format. It never touches the calibrator, so these values do not change any computed
            // settings.
            _calibrationReader.ParameterMeasured += (object sender, EventArgs e) =>
            {
                DeviceParameterMeasuredEventArgs v = (DeviceParameterMeasuredEventArgs)e;
                Measurement measurement = FindByDeviceParameter(v.DeviceParameter);
                double? value = v.Value;
                string textValue = _doubleRoundFormat.Round(value);
                measurement.TextValue = textValue;
            };
            _calibrationReader.ParametersReadingFinished += (object e, EventArgs v) =>
            {
            };
            // The command is created here, after the reader exists, because its execute method
            // uses _calibrationReader.
            ReadAllMeasurementsCommand = new AsyncCommand(ExecuteReadAllMeasurementsCommandAsync, CanExecuteRead, null, CheckFactoryLevel);
        }

        /// <summary>
        /// Marks the device and the measurement screen busy, lists the channels to read, puts the
        /// listed channels into reading state, and hands the list to the calibration reader with a
        /// fresh cancellation token. Cancellation and other exceptions are logged only when
        /// LogsRequired is set, and are never rethrown. The finally block clears the busy flags
        /// once Read returns or throws.
        /// </summary>
        void ExecuteReadAllMeasurementsCommandAsync()
        {
            try
            {
                // Both flags are set before anything else, and the finally block undoes them even
                // if building the list or starting a read throws.
                IsFreeDevice = false;
                IsAllMeasurementsBusy = true;
                var listDeviceParameters = new List<DeviceParameter>();
                // Each entry pairs a configured device key with the Id of the Measurement it
                // belongs to. The reader's ParameterReaded handler later matches the reading back
                // to a channel by that Id.
                listDeviceParameters.Add(new DeviceParameter(_tbkCalibratorConfig.R11DeviceKey, MeasurementR12.Id));
                listDeviceParameters.Add(new DeviceParameter(_tbkCalibratorConfig.R2DeviceKey, MeasurementR2.Id));
                listDeviceParameters.Add(new DeviceParameter(_tbkCalibratorConfig.R3DeviceKey, MeasurementR3.Id));
                listDeviceParameters.Add(new DeviceParameter(_tbkCalibratorConfig.R4DeviceKey, MeasurementR4.Id));
                listDeviceParameters.Add(new DeviceParameter(_tbkCalibratorConfig.R5DeviceKey, MeasurementR5.Id));

                // Lower module codes send five entries; codes at or above TY1_18X6_T add R6–R8 for
                // eight.
                if (_tbkCalibratorConfig.TypeModul >= (int)TModulDisplayCode.TY1_18X6_T)
                {
                    listDeviceParameters.Add(new DeviceParameter(_tbkCalibratorConfig.R6DeviceKey, MeasurementR6.Id));
                    listDeviceParameters.Add(new DeviceParameter(_tbkCalibratorConfig.R7DeviceKey, MeasurementR7.Id));
                    listDeviceParameters.Add(new DeviceParameter(_tbkCalibratorConfig.R8DeviceKey, MeasurementR8.Id));
                }
                // Each listed channel enters reading state before Read starts, so the view can
                // show which channels are in progress.
                MeasurementR12.StartRead();
                MeasurementR2.StartRead();
                MeasurementR3.StartRead();
                MeasurementR4.StartRead();
                MeasurementR5.StartRead();

                if (_tbkCalibratorConfig.TypeModul >= (int)TModulDisplayCode.TY1_18X6_T)
                {
                    MeasurementR6.StartRead();
                    MeasurementR7.StartRead();
                    MeasurementR8.StartRead();
                }

                // The new token source replaces whatever _stopReadOldSettings held before, so
                // anything that cancels through that field stops only this read.
                _stopReadOldSettings = new CancellationTokenSource();
                _calibrationReader.Read(listDeviceParameters, _stopReadOldSettings.Token);
            }
            catch (System.OperationCanceledException)
            {
                // Cancellation ends the command quietly. The log line is written only when logging
                // is enabled in the service configuration.
                if (TbkServiceConfiguration.GetInstance().LogsRequired)
                {
                    NLogDebug.WriteLine("OperationCanceledException  ExecuteReadAllMeasurementsCommandAsync ");
                }
            }
            catch (Exception exp)
            {
                // Every other exception is swallowed too, so the command itself reports no
                // failure; only the optional log records the message.
                if (TbkServiceConfiguration.GetInstance().LogsRequired)
                {
                    NLogDebug.WriteLine("Exception  ExecuteReadAllMeasurementsCommandAsync " + exp.Message);
                }
            }
            finally
            {
                // Runs on success, cancellation and error alike, returning the device and the
                // screen to idle.
                IsFreeDevice = true;
                IsAllMeasurementsBusy = false;
                // Clears IsBusy on every entry of AllMeasurements, whatever happened during Read,
                // so no channel stays marked busy after an exception.
                foreach (var measurent in AllMeasurements)
                {
                    measurent.IsBusy = false;
                }
            }
        }
        /// <summary>
        /// Adds no condition of its own and always lets the read command run.
        /// </summary>
        bool CanExecuteRead()
        {
            return true;
        }

        /// <summary>
        /// R11–R5 are written to the fields SetupEtalons loads them from: the tbr-prefixed ones
        /// for modules from TY1_18X6_T below TY1_18X6_RD, the plain ones otherwise. R6–R8 go to
        /// the plain fields on modules at or above TY1_18X6_T. The margin is saved for every
        /// module type.
        /// </summary>
        protected override void ExecuteSaveConfigCommandAsync()
        {
            // The not-running flag is cleared for the duration of the writes and set back at the
            // end.
            IsSaveConfigNotRunning = false;
            // R6–R8 are written only for module codes at or above TY1_18X6_T. Lower codes leave
            // the stored values untouched.
            if (_tbkCalibratorConfig.TypeModul >= (int)TModulDisplayCode.TY1_18X6_T)
            {
                _tbkServiceConfiguration.R6Etalon = (double)R6Etalon.Value;
                _tbkServiceConfiguration.R7Etalon = (double)R7Etalon.Value;
                _tbkServiceConfiguration.R8Etalon = (double)R8Etalon.Value;
            }
            // The same range test as SetupEtalons, so values are saved to the fields they will be
            // loaded from next time.
            if (_tbkCalibratorConfig.TypeModul >= (int)TModulDisplayCode.TY1_18X6_T && _tbkCalibratorConfig.TypeModul < (int)TModulDisplayCode.TY1_18X6_RD)
            {
                _tbkServiceConfiguration.tbrR11Etalon = (double)R11Etalon.Value;
                _tbkServiceConfiguration.tbrR12Etalon = (double)R12Etalon.Value;
                _tbkServiceConfiguration.tbrR2Etalon = (double)R2Etalon.Value;
                _tbkServiceConfiguration.tbrR3Etalon = (double)R3Etalon.Value;
                _tbkServiceConfiguration.tbrR4Etalon = (double)R4Etalon.Value;
                _tbkServiceConfiguration.tbrR5Etalon = (double)R5Etalon.Value;
            }
            else
            {
                _tbkServiceConfiguration.R11Etalon = (double)R11Etalon.Value;
                _tbkServiceConfiguration.R12Etalon = (double)R12Etalon.Value;
                _tbkServiceConfiguration.R2Etalon = (double)R2Etalon.Value;
                _tbkServiceConfiguration.R3Etalon = (double)R3Etalon.Value;
                _tbkServiceConfiguration.R4Etalon = (double)R4Etalon.Value;
                _tbkServiceConfiguration.R5Etalon = (double)R5Etalon.Value;
            }
            // The margin is stored for every module code, after the etalons.
            _tbkServiceConfiguration.MarginErrorR0 = (double)MarginErrorR0;
            IsSaveConfigNotRunning = true;
        }

        /// <summary>
        /// Enables saving only when something differs from the stored configuration. For module
        /// codes at or above TY1_18X6_T, a changed R6, R7 or R8 enables it at once. Otherwise
        /// R11–R5 are compared in the same field set SetupEtalons read them from, together with the
        /// margin. All comparisons use exact double equality, so any edit that changes a value
        /// counts.
        /// </summary>
        protected override bool CanExecuteSaveConfig()
        {
            // Example: a module in the tbr range with R6–R8 unchanged but a new margin fails this
            // test, falls through to the second check and returns true there.
            if (_tbkCalibratorConfig.TypeModul >= (int)TModulDisplayCode.TY1_18X6_T &&
                (_tbkServiceConfiguration.R6Etalon != (double)R6Etalon.Value ||
                 _tbkServiceConfiguration.R7Etalon != (double)R7Etalon.Value ||
                 _tbkServiceConfiguration.R8Etalon != (double)R8Etalon.Value))
            {
                return true;
            }
            // Same range as in SetupEtalons and the save method, so the comparison uses the fields
            // these module codes save to.
            if (_tbkCalibratorConfig.TypeModul >= (int)TModulDisplayCode.TY1_18X6_T && _tbkCalibratorConfig.TypeModul < (int)TModulDisplayCode.TY1_18X6_RD)
            {
                return _tbkServiceConfiguration.tbrR11Etalon != (double)R11Etalon.Value ||
                       _tbkServiceConfiguration.tbrR12Etalon != (double)R12Etalon.Value ||
                       _tbkServiceConfiguration.tbrR2Etalon != (double)R2Etalon.Value ||
                       _tbkServiceConfiguration.tbrR3Etalon != (double)R3Etalon.Value ||
                       _tbkServiceConfiguration.tbrR4Etalon != (double)R4Etalon.Value ||
                       _tbkServiceConfiguration.tbrR5Etalon != (double)R5Etalon.Value ||
                       _tbkServiceConfiguration.MarginErrorR0 != (double)MarginErrorR0;
            }
           // Module codes below TY1_18X6_T, or at and above TY1_18X6_RD, are compared against the
           // plain fields.
           return _tbkServiceConfiguration.R11Etalon != (double)R11Etalon.Value ||
            _tbkServiceConfiguration.R12Etalon != (double)R12Etalon.Value ||
            _tbkServiceConfiguration.R2Etalon != (double)R2Etalon.Value ||
            _tbkServiceConfiguration.R3Etalon != (double)R3Etalon.Value ||
            _tbkServiceConfiguration.R4Etalon != (double)R4Etalon.Value ||
            _tbkServiceConfiguration.R5Etalon != (double)R5Etalon.Value ||
            _tbkServiceConfiguration.MarginErrorR0 != (double)MarginErrorR0;
        }

        /// <summary>
        /// Loads the stored default settings into both the shown result and the calculator, with
        /// DR6–DR8 only at or above TY1_18X6_T. The view value is set before the calculator value.
        /// If ResultRSettings then raises its change notification, the SetupResults handler finds
        /// equal values and leaves IsWritten unchanged.
        /// </summary>
        protected override void ExecuteLoadResultsFromConfigCommand()
        {
            ResultRop.Value = _tbkServiceConfiguration.RopDefault;
            TermoCalibrator.ResultRSettings.R_op = _tbkServiceConfiguration.RopDefault;
            ResultDR1.Value = _tbkServiceConfiguration.DR1Default;
            TermoCalibrator.ResultRSettings.DR1 = _tbkServiceConfiguration.DR1Default;
            ResultDR2.Value = _tbkServiceConfiguration.DR2Default;
            TermoCalibrator.ResultRSettings.DR2 = _tbkServiceConfiguration.DR2Default;
            ResultDR3.Value = _tbkServiceConfiguration.DR3Default;
            TermoCalibrator.ResultRSettings.DR3 = _tbkServiceConfiguration.DR3Default;
            ResultDR4.Value = _tbkServiceConfiguration.DR4Default;
            TermoCalibrator.ResultRSettings.DR4 = _tbkServiceConfiguration.DR4Default;
            ResultDR5.Value = _tbkServiceConfiguration.DR5Default;
            TermoCalibrator.ResultRSettings.DR5 = _tbkServiceConfiguration.DR5Default;

            // Lower module codes keep whatever DR6–DR8 values were already present, since those
            // channels are not in AllResults for them.
            if (_tbkCalibratorConfig.TypeModul >= (int)TModulDisplayCode.TY1_18X6_T)
            {
                ResultDR6.Value = _tbkServiceConfiguration.DR6Default;
                TermoCalibrator.ResultRSettings.DR6 = _tbkServiceConfiguration.DR6Default;
                ResultDR7.Value = _tbkServiceConfiguration.DR7Default;
                TermoCalibrator.ResultRSettings.DR7 = _tbkServiceConfiguration.DR7Default;
                ResultDR8.Value = _tbkServiceConfiguration.DR8Default;
                TermoCalibrator.ResultRSettings.DR8 = _tbkServiceConfiguration.DR8Default;
            }
        }

        /// <summary>
        /// Loading the defaults is always allowed.
        /// </summary>
        protected override bool CanExecuteLoadResultsFromConfigCommand()
        {
            return true;
        }

        protected override void InitDevice()
        {
            base.InitDevice();

            var paramValuesEmulatorSeries = new List<ParamValuesEmulatorSeria>();
            var paramValuesEmulatorSeriaRop = new ParamValuesEmulatorSeria(_tbkCalibratorConfig.RopDeviceKey,
                                                      new double[] { 200, 200, 200 });
            var paramValuesEmulatorSeriaDR1 = new ParamValuesEmulatorSeria(_tbkCalibratorConfig.DR1DeviceKey,
                                                      new double[] { 0, 0, 0 });
            var paramValuesEmulatorSeriaDR2 = new ParamValuesEmulatorSeria(_tbkCalibratorConfig.DR2DeviceKey,
                                                      new double[] { 0, 0, 0 });
            var paramValuesEmulatorSeriaDR3 = new ParamValuesEmulatorSeria(_tbkCalibratorConfig.DR3DeviceKey,
                                                      new double[] { 0, 0, 0 });
            var paramValuesEmulatorSeriaDR5 = new ParamValuesEmulatorSeria(_tbkCalibratorConfig.DR5DeviceKey,
                                                      new double[] { 0, 0, 0 });
            var paramValuesEmulatorSeriaDR61 = new ParamValuesEmulatorSeria(_tbkCalibratorConfig.DR5DeviceKey,
                                                      new double[] { 0, 0, 0 });
            var paramValuesEmulatorSeriaDR6 = new ParamValuesEmulatorSeria(_tbkCalibratorConfig.DR6DeviceKey,
                          new double[] { 0, 0, 0 });
            var paramValuesEmulatorSeriaDR7 = new ParamValuesEmulatorSeria(_tbkCalibratorConfig.DR7DeviceKey,
                          new double[] { 0, 0, 0 });
            var paramValuesEmulatorSeriaDR8 = new ParamValuesEmulatorSeria(_tbkCalibratorConfig.DR8DeviceKey,
                          new double[] { 0, 0, 0 });
            var paramValuesEmulatorSeriaEtalonR1 = new ParamValuesEmulatorSeria(_tbkCalibratorConfig.R11DeviceKey,
                                                         new double[] { 100.1,
                        100.15,
                        100.18,
                        100.185,
                        100.186,
                        100.187,
                        180.185,
                        180.15,
                        180.18,
                        180.185,
                        100.186,
                        100.187,
                        100.185,
                        100.15,
                        180.18,
                        180.185,
                        180.186,
                        180.187,
                        100.185,
                        100.15,
                        100.18,
                        100.185,
                        180.186,
                        180.187,
                        180.185,
                        180.15,
                        100.18,
                        100.185,
                        100.186,
                        100.187,
                        100.185,
                        100.15,
                        100.18,
                        100.185,
                        100.186,
                        100.187,
                        100.185,
                        100.15,
                        100.18,
                        100.185,
                        100.186,
                        100.187,
                        100.185,
                        100.15,
                        100.18,
                        100.185,
                        100.186,
                        100.187,
                        100.185});
            var paramValuesEmulatorSeriaR2Meas = new ParamValuesEmulatorSeria(_tbkCalibratorConfig.R2DeviceKey,
                                                  new double[] { 0.21,
                        0.215,
                        0.2175,
                        0.217,
                        0.21,
                        0.218,
                        0.217,
                        0.215,
                        0.2175,
                        0.217,
                        0.21,
                        0.218,
                        0.217,
                        0.215,
                        0.2175,
                        0.217,
                        0.21,
                        0.218,
                        0.217,
                        0.215,
                        0.2175,
                        0.217,
                        0.21,
                        0.218,
                        0.217,
                        0.215,
                        0.2175,
                        0.217,
                        0.21,
                        0.218,
                        0.217,
                        0.215,
                        0.2175,
                        0.217,
                        0.21,
                        0.218,
                        0.217,
                        0.215,
                        0.2175,
                        0.217,
                        0.21,
                        0.218,
                        0.217});
            var paramValuesEmulatorSeriaR3Meas = new ParamValuesEmulatorSeria(_tbkCalibratorConfig.R3DeviceKey,
                                              new double[] { 0.317,
                        0.31,
                        0.318,
                        0.317,
                        0.31,
                        0.315,
                        0.3175,
                        0.31,
                        0.318,
                        0.317,
                        0.31,
                        0.315,
                        0.3175,
                        0.31,
                        0.318,
                        0.317,
                        0.31,
                        0.315,
                        0.3175,
                        0.31,
                        0.318,
                        0.317,
                        0.31,
                        0.315,
                        0.3175,
                        0.31,
                        0.318,
                        0.317,
                        0.31,
                        0.315,
                        0.3175,
                        0.31,
                        0.318,
                        0.317,
                        0.31,
                        0.315,
                        0.3175,
                        0.31,
                        0.318,
                        0.317,
                        0.31,
                        0.315,
                        0.3175,
                        0.31,
                        0.318,
                        0.317,
                        0.31,
                        0.315,
                        0.3175,
                        0.31,
                        0.318,
                        0.317,
                        0.31,
                        0.315,
                        0.3175});
            var paramValuesEmulatorSeriaR4Meas = new ParamValuesEmulatorSeria(_tbkCalibratorConfig.R4DeviceKey,
                                                    new double[] { 0.417,
                        0.41,
                        0.415,
                        0.4175,
                        0.417,
                        0.41,
                        0.418,
                        0.41,
                        0.415,
                        0.4175,
                        0.417,
                        0.41,
                        0.418,
                        0.41,
                        0.415,
                        0.4175,
                        0.417,
                        0.41,
                        0.418,
                        0.41,
                        0.415,
                        0.4175,
                        0.417,
                        0.41,
                        0.418,
                        0.41,
                        0.415,
                        0.4175,
                        0.417,
                        0.41,
                        0.418,
                        0.41,
                        0.415,
                        0.4175,
                        0.417,
                        0.41,
                        0.418,
                        0.41,
                        0.415,
                        0.4175,
                        0.417,
                        0.41,
                        0.418,
                        0.41,
                        0.415,
                        0.4175,
                        0.417,
                        0.41,
                        0.418,
                        0.41,
                        0.415,
                        0.4175,
                        0.417,
                        0.41,
                        0.418,
                        0.41,
                        0.415,
                        0.4175,
                        0.417,
                        0.41,
                        0.418,
                        0.41,
                        0.415,
                        0.4175,
                        0.417,
                        0.41,
                        0.418});
            var paramValuesEmulatorSeriaR5Meas = new ParamValuesEmulatorSeria(_tbkCalibratorConfig.R5DeviceKey,
                                                    new double[] { 0.517,
                        0.51,
                        0.515,
                        0.5175,
                        0.517,
                        0.51,
                        0.518,
                        0.51,
                        0.515,
                        0.5175,
                        0.517,
                        0.51,
                        0.518,
                        0.51,
                        0.515,
                        0.5175,
                        0.517,
                        0.51,
                        0.518,
                        0.51,
                        0.515,
                        0.5175,
                        0.517,
                        0.51,
                        0.518,
                        0.51,
                        0.515,
                        0.5175,
                        0.517,
                        0.51,
                        0.518,
                        0.51,
                        0.515,
                        0.5175,
                        0.517,
                        0.51,
                        0.518,
                        0.51,
                        0.515,
                        0.5175,
                        0.517,
                        0.51,
                        0.518,
                        0.51,
                        0.515,
                        0.5175,
                        0.517,
                        0.51,
                        0.518,
                        0.51,
                        0.515,
                        0.5175,
                        0.517,
                        0.51,
                        0.518,
                        0.51,
                        0.515,
                        0.5175,
                        0.517,
                        0.51,
                        0.518,
                        0.51,
                        0.515,
                        0.5175,
                        0.517,
                        0.51,
                        0.518});
            var paramValuesEmulatorSeriaR6Meas = new ParamValuesEmulatorSeria(_tbkCalibratorConfig.R6DeviceKey,
                                                    new double[] { 0.617,
                        0.61,
                        0.615,
                        0.6175,
                        0.617,
                        0.61,
                        0.618,
                        0.61,
                        0.615,
                        0.6175,
                        0.617,
                        0.61,
                        0.618,
                        0.61,
                        0.615,
                        0.6175,
                        0.617,
                        0.61,
                        0.618,
                        0.61,
                        0.615,
                        0.6175,
                        0.617,
                        0.61,
                        0.618,
                        0.61,
                        0.615,
                        0.6175,
                        0.617,
                        0.61,
                        0.618,
                        0.61,
                        0.615,
                        0.6175,
                        0.617,
                        0.61,
                        0.618,
                        0.61,
                        0.615,
                        0.6175,
                        0.617,
                        0.61,
                        0.618,
                        0.61,
                        0.615,
                        0.6175,
                        0.617,
                        0.61,
                        0.618,
                        0.61,
                        0.615,
                        0.6175,
                        0.617,
                        0.61,
                        0.618,
                        0.61,
                        0.615,
                        0.6175,
                        0.617,
                        0.61,
                        0.618,
                        0.61,
                        0.615,
                        0.6175,
                        0.617,
                        0.61,
                        0.618});
            var paramValuesEmulatorSeriaR7Meas = new ParamValuesEmulatorSeria(_tbkCalibratorConfig.R7DeviceKey,
                                                    new double[] { 0.717,
                        0.71,
                        0.715,
                        0.7175,
                        0.717,
                        0.71,
                        0.718,
                        0.71,
                        0.715,
                        0.7175,
                        0.717,
                        0.71,
                        0.718,
                        0.71,
                        0.715,
                        0.7175,
                        0.717,
                        0.71,
                        0.718,
                        0.71,
                        0.715,
                        0.7175,
                        0.717,
                        0.71,
                        0.718,
                        0.71,
                        0.715,
                        0.7175,
                        0.717,
                        0.71,
                        0.718,
                        0.71,
                        0.715,
                        0.7175,
                        0.717,
                        0.71,
                        0.718,
                        0.71,
                        0.715,
                        0.7175,
                        0.717,
                        0.71,
                        0.718,
                        0.71,
                        0.715,
                        0.7175,
                        0.717,
                        0.71,
                        0.718,
                        0.71,
                        0.715,
                        0.7175,
                        0.717,
                        0.71,
                        0.718,
                        0.71,
                        0.715,
                        0.7175,
                        0.717,
                        0.71,
                        0.718,
                        0.71,
                        0.715,
                        0.7175,
                        0.717,
                        0.71,
                        0.718});
            var paramValuesEmulatorSeriaR8Meas = new ParamValuesEmulatorSeria(_tbkCalibratorConfig.R8DeviceKey,
                                                    new double[] { 0.817,
                        0.81,
                        0.815,
                        0.8175,
                        0.817,
                        0.81,
                        0.818,
                        0.81,
                        0.815,
                        0.8175,
                        0.817,
                        0.81,
                        0.818,
                        0.81,
                        0.815,
                        0.8175,
                        0.817,
                        0.81,
                        0.818,
                        0.81,
                        0.815,
                        0.8175,
                        0.817,
                        0.81,
                        0.818,
                        0.81,
                        0.815,
                        0.8175,
                        0.817,
                        0.81,
                        0.818,
                        0.81,
                        0.815,
                        0.8175,
                        0.817,
                        0.81,
                        0.818,
                        0.81,
                        0.815,
                        0.8175,
                        0.817,
                        0.81,
                        0.818,
                        0.81,
                        0.815,
                        0.8175,
                        0.817,
                        0.81,
                        0.818,
                        0.81,
                        0.815,
                        0.8175,
                        0.817,
                        0.81,
                        0.818,
                        0.81,
                        0.815,
                        0.8175,
                        0.817,
                        0.81,
                        0.818,
                        0.81,
                        0.815,
                        0.8175,
                        0.817,
                        0.81,
                        0.818});
            paramValuesEmulatorSeries.Add(paramValuesEmulatorSeriaRop);
            paramValuesEmulatorSeries.Add(paramValuesEmulatorSeriaDR1);
            paramValuesEmulatorSeries.Add(paramValuesEmulatorSeriaDR2);
            paramValuesEmulatorSeries.Add(paramValuesEmulatorSeriaDR3);
            paramValuesEmulatorSeries.Add(paramValuesEmulatorSeriaDR5);
            paramValuesEmulatorSeries.Add(paramValuesEmulatorSeriaDR61);
            paramValuesEmulatorSeries.Add(paramValuesEmulatorSeriaEtalonR1);
            paramValuesEmulatorSeries.Add(paramValuesEmulatorSeriaR2Meas);
            paramValuesEmulatorSeries.Add(paramValuesEmulatorSeriaR3Meas);
            paramValuesEmulatorSeries.Add(paramValuesEmulatorSeriaR4Meas);
            paramValuesEmulatorSeries.Add(paramValuesEmulatorSeriaR5Meas);
            paramValuesEmulatorSeries.Add(paramValuesEmulatorSeriaDR6);
            paramValuesEmulatorSeries.Add(paramValuesEmulatorSeriaDR7);
            paramValuesEmulatorSeries.Add(paramValuesEmulatorSeriaDR8);
            paramValuesEmulatorSeries.Add(paramValuesEmulatorSeriaR6Meas);
            paramValuesEmulatorSeries.Add(paramValuesEmulatorSeriaR7Meas);
            paramValuesEmulatorSeries.Add(paramValuesEmulatorSeriaR8Meas);
        }
        protected override string GetConfigTitleInPrepositionalCase()
        {
            return "настройках калибровки температуры";
        }

        /// <summary>
        /// Clears the stored old settings before the base read. A setting that the read does not
        /// return is therefore left at its default rather than keeping a value from an earlier run.
        /// Calibrate runs after the base call returns, so the results reflect whatever old settings
        /// are present at that point.
        /// </summary>
        public override void ExecuteReadOldSettingsCommandAsync()
        {
            ClearOldSettings();
            base.ExecuteReadOldSettingsCommandAsync();
            TermoCalibrator.Calibrate();
        }

        /// <summary>
        /// Resets all nine shown settings and the matching calibrator fields to their type default,
        /// regardless of module code. DR6–DR8 are therefore cleared even on modules where they are
        /// never read.
        /// </summary>
        protected override void ClearOldSettings()
        {
            CurrentRop.Value = default;
            CurrentDR1.Value = default;
            CurrentDR2.Value = default;
            CurrentDR3.Value = default;
            CurrentDR4.Value = default;
            CurrentDR5.Value = default;

            // The calibrator fields are reset along with the shown values, so the two never
            // disagree after a clear.
            TermoCalibrator.OldRSettings.R_op = default;
            TermoCalibrator.OldRSettings.DR1 = default;
            TermoCalibrator.OldRSettings.DR2 = default;
            TermoCalibrator.OldRSettings.DR3 = default;
            TermoCalibrator.OldRSettings.DR4 = default;
            TermoCalibrator.OldRSettings.DR5 = default;

            CurrentDR6.Value = default;
            CurrentDR7.Value = default;
            CurrentDR8.Value = default;

            TermoCalibrator.OldRSettings.DR6 = default;
            TermoCalibrator.OldRSettings.DR7 = default;
            TermoCalibrator.OldRSettings.DR8 = default;
        }
    }
}
