/*
 * Exposes the service's persistent settings as one shared object that raises PropertyChanged,
 * obtained through GetInstance. GetInstance creates it on the first call and then runs a
 * once-per-file-version check that upgrades and saves the settings store. Apart from LogsRequired
 * and AdditionalWindowsNeeded, every property reads from Properties.Settings.Default. Assigning
 * one of them stores the value, saves the whole store at once and then raises PropertyChanged with
 * the property's name. Those two booleans instead parse and rewrite the appSettings section of
 * TbkService.exe.config with LINQ to XML, through GetSettingFromConfig and SaveSetting. The
 * instance caches nothing itself: each read goes back to the settings store or reloads the XML
 * file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Welnolin.Common;
using Welnolin.Common.Enums;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Tool.DeviceContext;
using Welnolin.WpfCommon.Converters;

namespace Welnolin.Programs.Tbk.TbkService.Configuration
{
    /// <summary>
    /// Класс-обертка над объектом Properties.Settings.Default для упрощения создания нового свойства
    /// </summary>
    public class TbkServiceConfiguration : INotifyPropertyChanged, IServiceProgramConfiguration
    {
        /// <summary>
        /// Relative file name, so File.Copy, XDocument.Load and XDocument.Save resolve it against
        /// the process's current directory. That directory is not necessarily the AppDomain base
        /// directory used by CheckFirstRun.
        /// </summary>
        private const string APP_CONFIG_FILE = "TbkService.exe.config";

        /// <summary>
        /// Holds the single shared instance; it stays null until the first GetInstance call and is
        /// never reset afterwards.
        /// </summary>
        private static TbkServiceConfiguration _tbkServiceConfiguration = null;


        /// <summary>
        /// Private, so GetInstance is the only way to get an instance; it does no work because all
        /// values live in the settings store or the config file.
        /// </summary>
        private TbkServiceConfiguration()
        {
        }

        #region COMMON SETTINGS

        /// <summary>
        /// String setting read straight from the settings store on every access, so the getter
        /// returns whatever the store holds, with no check that the path exists.
        /// </summary>
        public string BDTbkPath
        {
            get => Properties.Settings.Default.BDTbkPath;
            set
            {
                Properties.Settings.Default.BDTbkPath = value;
                // Save runs on every assignment, so each property write persists the whole store
                // at once with no batching. There is no comparison with the old value, so
                // assigning the current value still saves and notifies.
                Properties.Settings.Default.Save();
                // Notification comes after Save, so a handler that reads the property back sees
                // the new value and the stored copy already matches it.
                OnPropertyChanged(nameof(BDTbkPath));
            }
        }

        /// <summary>
        /// Kept as plain text; this class neither opens nor validates the file it names.
        /// </summary>
        public string CalibrationIniPath
        {
            get => Properties.Settings.Default.CalibrationIniPath;
            set
            {
                Properties.Settings.Default.CalibrationIniPath = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(CalibrationIniPath));
            }
        }

        /// <summary>
        /// Taken as is with no range check, so a negative or very large digit count is stored and
        /// handed back unchanged.
        /// </summary>
        public int NumberDigitsAfterDecimalPoint
        {
            get => Properties.Settings.Default.NumberDigitsAfterDecimalPoint;
            set
            {
                Properties.Settings.Default.NumberDigitsAfterDecimalPoint = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(NumberDigitsAfterDecimalPoint));
            }
        }

        /// <summary>
        /// Unlike its neighbours, backed by the appSettings section of TbkService.exe.config rather
        /// than Properties.Settings.Default, so reads and writes go through the XML helpers at the
        /// end of the class.
        /// </summary>
        public bool LogsRequired
        {
            // Each read reloads and parses the XML file. Boolean.Parse accepts True or False in
            // any letter case, with surrounding whitespace. Other text throws FormatException, and
            // an absent key yields null and an ArgumentNullException.
            get => GetBooleanSetting(nameof(LogsRequired));
            // bool.ToString writes True or False. SetSetting saves the file and then raises
            // PropertyChanged with the key, which equals the property name, so bindings on
            // LogsRequired refresh.
            set => SetSetting(nameof(LogsRequired), value.ToString());
        }

        /// <summary>
        /// Same XML path as LogsRequired under its own appSettings key; every assignment rewrites
        /// the whole config file, not just this entry.
        /// </summary>
        public bool AdditionalWindowsNeeded
        {
            get => GetBooleanSetting(nameof(AdditionalWindowsNeeded));
            set => SetSetting(nameof(AdditionalWindowsNeeded), value.ToString());
        }

        /// <summary>
        /// Read on demand from the store like the other paths; nothing here checks that the folder
        /// exists.
        /// </summary>
        public string ProjectPath
        {
            get => Properties.Settings.Default.ProjectPath;
            set
            {
                Properties.Settings.Default.ProjectPath = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(ProjectPath));
            }
        }

        #endregion

        #region COMPORT SETTINGS

        // PORT
        public string ComPort
        {
            // The port name is free text; nothing in this class checks that such a port exists
            // before it is saved.
            get => Properties.Settings.Default.ComPort;
            set
            {
                Properties.Settings.Default.ComPort = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(ComPort));
            }
        }

        // TIMEOUT
        public int ComTimeout
        {
            // The integer is returned exactly as saved; no unit conversion or lower bound is
            // applied here.
            get => Properties.Settings.Default.ComTimeout;
            set
            {
                Properties.Settings.Default.ComTimeout = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(ComTimeout));
            }
        }

        // Speed
        public int ComSpeed
        {
            // No list of allowed rates is enforced, so any int, including zero or a negative
            // number, is written to the store.
            get => Properties.Settings.Default.ComSpeed;
            set
            {
                Properties.Settings.Default.ComSpeed = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(ComSpeed));
            }
        }

        /// <summary>
        /// Has its own store entry, separate from ComTimeout, so changing one leaves the other
        /// untouched.
        /// </summary>
        public int CsdComTimeout
        {
            get => Properties.Settings.Default.CsdComTimeout;
            set
            {
                Properties.Settings.Default.CsdComTimeout = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(CsdComTimeout));
            }
        }

        /// <summary>
        /// Stored separately from the serial timeouts; no relation between them is enforced here.
        /// </summary>
        public int TcpTimeout
        {
            get => Properties.Settings.Default.TcpTimeout;
            set
            {
                Properties.Settings.Default.TcpTimeout = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TcpTimeout));
            }
        }

        /// <summary>
        /// Independent of ComSpeed: each has its own key and its own PropertyChanged name.
        /// </summary>
        public int CsdComSpeed
        {
            get => Properties.Settings.Default.CsdComSpeed;
            set
            {
                Properties.Settings.Default.CsdComSpeed = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(CsdComSpeed));
            }
        }

        /// <summary>
        /// Any int is accepted; this class imposes no address range.
        /// </summary>
        public int DeviceAddress
        {
            get => Properties.Settings.Default.DeviceAddress;
            set
            {
                Properties.Settings.Default.DeviceAddress = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(DeviceAddress));
            }
        }

        #endregion

        /// <summary>
        /// A double placed outside any region. Like the other doubles backed by
        /// Properties.Settings.Default, it travels through the typed store, so no text parsing or
        /// CommaCulture formatting applies to it.
        /// </summary>
        public double MarginErrorR0
        {
            get => Properties.Settings.Default.MarginErrorR0;
            set
            {
                Properties.Settings.Default.MarginErrorR0 = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(MarginErrorR0));
            }
        }

        #region RoP DEVICES SETTINGS

        /// <summary>
        /// The key is kept as a string; this class does not check that a device with this key
        /// exists.
        /// </summary>
        public string RopDeviceKey
        {
            get => Properties.Settings.Default.RopDeviceKey;
            set
            {
                Properties.Settings.Default.RopDeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(RopDeviceKey));
            }

        }


        /// <summary>
        /// First of eight keys, DR1 to DR8, each under its own store name and each using the same
        /// store, save and notify steps.
        /// </summary>
        public string DR1DeviceKey
        {
            get => Properties.Settings.Default.DR1DeviceKey;
            set
            {
                Properties.Settings.Default.DR1DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(DR1DeviceKey));
            }
        }

        public string DR2DeviceKey
        {
            get => Properties.Settings.Default.DR2DeviceKey;
            set
            {
                Properties.Settings.Default.DR2DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(DR2DeviceKey));
            }
        }

        public string DR3DeviceKey
        {
            get => Properties.Settings.Default.DR3DeviceKey;
            set
            {
                Properties.Settings.Default.DR3DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(DR3DeviceKey));
            }
        }

        public string DR4DeviceKey
        {
            get => Properties.Settings.Default.DR4DeviceKey;
            set
            {
                Properties.Settings.Default.DR4DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(DR4DeviceKey));
            }
        }

        public string DR5DeviceKey
        {
            get => Properties.Settings.Default.DR5DeviceKey;
            set
            {
                Properties.Settings.Default.DR5DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(DR5DeviceKey));
            }
        }

        public string DR6DeviceKey
        {
            get => Properties.Settings.Default.DR6DeviceKey;
            set
            {
                Properties.Settings.Default.DR6DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(DR6DeviceKey));
            }
        }

        public string DR7DeviceKey
        {
            get => Properties.Settings.Default.DR7DeviceKey;
            set
            {
                Properties.Settings.Default.DR7DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(DR7DeviceKey));
            }
        }

        public string DR8DeviceKey
        {
            get => Properties.Settings.Default.DR8DeviceKey;
            set
            {
                Properties.Settings.Default.DR8DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(DR8DeviceKey));
            }
        }

        /// <summary>
        /// R1 to R8 keys follow. They are distinct entries from the DR keys, so changing one never
        /// changes another.
        /// </summary>
        public string R1DeviceKey
        {
            get => Properties.Settings.Default.R1DeviceKey;
            set
            {
                Properties.Settings.Default.R1DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(R1DeviceKey));
            }
        }

        public string R2DeviceKey
        {
            get => Properties.Settings.Default.R2DeviceKey;
            set
            {
                Properties.Settings.Default.R2DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(R2DeviceKey));
            }
        }

        public string R3DeviceKey
        {
            get => Properties.Settings.Default.R3DeviceKey;
            set
            {
                Properties.Settings.Default.R3DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(R3DeviceKey));
            }
        }

        public string R4DeviceKey
        {
            get => Properties.Settings.Default.R4DeviceKey;
            set
            {
                Properties.Settings.Default.R4DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(R4DeviceKey));
            }
        }

        public string R5DeviceKey
        {
            get => Properties.Settings.Default.R5DeviceKey;
            set
            {
                Properties.Settings.Default.R5DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(R5DeviceKey));
            }
        }

        public string R6DeviceKey
        {
            get => Properties.Settings.Default.R6DeviceKey;
            set
            {
                Properties.Settings.Default.R6DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(R6DeviceKey));
            }
        }

        public string R7DeviceKey
        {
            get => Properties.Settings.Default.R7DeviceKey;
            set
            {
                Properties.Settings.Default.R7DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(R7DeviceKey));
            }
        }

        public string R8DeviceKey
        {
            get => Properties.Settings.Default.R8DeviceKey;
            set
            {
                Properties.Settings.Default.R8DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(R8DeviceKey));
            }
        }

        #endregion

        #region TERMEL/TERMIT MEASUREMENT SETTINGS

        /// <summary>
        /// Four measurement groups follow: Termo, Preassure, AnalogInput and AnalogOutput. Each
        /// holds the same five settings under its own keys: limit time, delay, amount, accept error
        /// and digits after the decimal point.
        /// </summary>
        public int TermoMeasurementsLimitTimeMS
        {
            get => Properties.Settings.Default.TermoMeasurementsLimitTimeMS;
            set
            {
                Properties.Settings.Default.TermoMeasurementsLimitTimeMS = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TermoMeasurementsLimitTimeMS));
            }
        }

        /// <summary>
        /// No relation to the limit time is enforced, so a delay larger than the limit is stored as
        /// given.
        /// </summary>
        public int TermoMeasurementsDelayMS
        {
            get => Properties.Settings.Default.TermoMeasurementsDelayMS;
            set
            {
                Properties.Settings.Default.TermoMeasurementsDelayMS = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TermoMeasurementsDelayMS));
            }
        }

        /// <summary>
        /// Zero or negative amounts are saved unchanged; this class makes no check on them.
        /// </summary>
        public int TermoMeasurementsAmount
        {
            get => Properties.Settings.Default.TermoMeasurementsAmount;
            set
            {
                Properties.Settings.Default.TermoMeasurementsAmount = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TermoMeasurementsAmount));
            }
        }

        /// <summary>
        /// Stored as a double through the typed store, so the value round-trips without any string
        /// formatting.
        /// </summary>
        public double TermoMeasurementsAcceptError
        {
            get => Properties.Settings.Default.TermoMeasurementsAcceptError;
            set
            {
                Properties.Settings.Default.TermoMeasurementsAcceptError = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TermoMeasurementsAcceptError));
            }
        }

        /// <summary>
        /// Separate from the general NumberDigitsAfterDecimalPoint and from the other groups'
        /// counts; changing one does not affect the rest.
        /// </summary>
        public int TermoNumberDigitsAfterDecimalPoint
        {
            get => Properties.Settings.Default.TermoNumberDigitsAfterDecimalPoint;
            set
            {
                Properties.Settings.Default.TermoNumberDigitsAfterDecimalPoint = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TermoNumberDigitsAfterDecimalPoint));
            }
        }

        #endregion

        #region PREASSURE MEASUREMENT SETTINGS

        /// <summary>
        /// The PropertyChanged name comes from nameof, so renaming this property changes what the
        /// event reports. The Settings.Default member it reads keeps its own name.
        /// </summary>
        public int PreassureMeasurementsLimitTimeMS
        {
            get => Properties.Settings.Default.PreassureMeasurementsLimitTimeMS;
            set
            {
                Properties.Settings.Default.PreassureMeasurementsLimitTimeMS = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(PreassureMeasurementsLimitTimeMS));
            }
        }

        public int PreassureMeasurementsDelayMS
        {
            get => Properties.Settings.Default.PreassureMeasurementsDelayMS;
            set
            {
                Properties.Settings.Default.PreassureMeasurementsDelayMS = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(PreassureMeasurementsDelayMS));
            }
        }

        public int PreassureMeasurementsAmount
        {
            get => Properties.Settings.Default.PreassureMeasurementsAmount;
            set
            {
                Properties.Settings.Default.PreassureMeasurementsAmount = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(PreassureMeasurementsAmount));
            }
        }

        public double PreassureMeasurementsAcceptError
        {
            get => Properties.Settings.Default.PreassureMeasurementsAcceptError;
            set
            {
                Properties.Settings.Default.PreassureMeasurementsAcceptError = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(PreassureMeasurementsAcceptError));
            }
        }

        public int PreassureNumberDigitsAfterDecimalPoint
        {
            get => Properties.Settings.Default.PreassureNumberDigitsAfterDecimalPoint;
            set
            {
                Properties.Settings.Default.PreassureNumberDigitsAfterDecimalPoint = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(PreassureNumberDigitsAfterDecimalPoint));
            }
        }

        #endregion

        #region ANALOG INPUT MEASUREMENT  SETTINGS

        /// <summary>
        /// Same five-setting layout as the Termo group, with its own store entries.
        /// </summary>
        public int AnalogInputMeasurementsLimitTimeMS
        {
            get => Properties.Settings.Default.AnalogInputMeasurementsLimitTimeMS;
            set
            {
                Properties.Settings.Default.AnalogInputMeasurementsLimitTimeMS = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(AnalogInputMeasurementsLimitTimeMS));
            }
        }

        public int AnalogInputMeasurementsDelayMS
        {
            get => Properties.Settings.Default.AnalogInputMeasurementsDelayMS;
            set
            {
                Properties.Settings.Default.AnalogInputMeasurementsDelayMS = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(AnalogInputMeasurementsDelayMS));
            }
        }

        public int AnalogInputMeasurementsAmount
        {
            get => Properties.Settings.Default.AnalogInputMeasurementsAmount;
            set
            {
                Properties.Settings.Default.AnalogInputMeasurementsAmount = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(AnalogInputMeasurementsAmount));
            }
        }

        public double AnalogInputMeasurementsAcceptError
        {
            get => Properties.Settings.Default.AnalogInputMeasurementsAcceptError;
            set
            {
                Properties.Settings.Default.AnalogInputMeasurementsAcceptError = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(AnalogInputMeasurementsAcceptError));
            }
        }

        public int AnalogInputNumberDigitsAfterDecimalPoint
        {
            get => Properties.Settings.Default.AnalogInputNumberDigitsAfterDecimalPoint;
            set
            {
                Properties.Settings.Default.AnalogInputNumberDigitsAfterDecimalPoint = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(AnalogInputNumberDigitsAfterDecimalPoint));
            }
        }

        #endregion

        #region ANALOG OUTPUT MEASUREMENT  SETTINGS

        /// <summary>
        /// Same five-setting layout again, independent of the AnalogInput values.
        /// </summary>
        public int AnalogOutputMeasurementsLimitTimeMS
        {
            get => Properties.Settings.Default.AnalogOutputMeasurementsLimitTimeMS;
            set
            {
                Properties.Settings.Default.AnalogOutputMeasurementsLimitTimeMS = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(AnalogOutputMeasurementsLimitTimeMS));
            }
        }

        public int AnalogOutputMeasurementsDelayMS
        {
            get => Properties.Settings.Default.AnalogOutputMeasurementsDelayMS;
            set
            {
                Properties.Settings.Default.AnalogOutputMeasurementsDelayMS = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(AnalogOutputMeasurementsDelayMS));
            }
        }

        public int AnalogOutputMeasurementsAmount
        {
            get => Properties.Settings.Default.AnalogOutputMeasurementsAmount;
            set
            {
                Properties.Settings.Default.AnalogOutputMeasurementsAmount = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(AnalogOutputMeasurementsAmount));
            }
        }

        public double AnalogOutputMeasurementsAcceptError
        {
            get => Properties.Settings.Default.AnalogOutputMeasurementsAcceptError;
            set
            {
                Properties.Settings.Default.AnalogOutputMeasurementsAcceptError = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(AnalogOutputMeasurementsAcceptError));
            }
        }

        public int AnalogOutputNumberDigitsAfterDecimalPoint
        {
            get => Properties.Settings.Default.AnalogOutputNumberDigitsAfterDecimalPoint;
            set
            {
                Properties.Settings.Default.AnalogOutputNumberDigitsAfterDecimalPoint = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(AnalogOutputNumberDigitsAfterDecimalPoint));
            }
        }

        #endregion

        #region  DEFAULT SETTINGS

        /// <summary>
        /// Start of the defaults group. Each value is a double stored as given, with no range or
        /// sign check.
        /// </summary>
        public double RopDefault
        {
            get => Properties.Settings.Default.RopDefault;
            set
            {
                Properties.Settings.Default.RopDefault = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(RopDefault));
            }
        }

        /// <summary>
        /// The DR1 to DR8 defaults share numbering with the DR1 to DR8 device keys, but the two
        /// sets are separate store entries.
        /// </summary>
        public double DR1Default
        {
            get => Properties.Settings.Default.DR1Default;
            set
            {
                Properties.Settings.Default.DR1Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(DR1Default));
            }
        }

        public double DR2Default
        {
            get => Properties.Settings.Default.DR2Default;
            set
            {
                Properties.Settings.Default.DR2Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(DR2Default));
            }
        }

        public double DR3Default
        {
            get => Properties.Settings.Default.DR3Default;
            set
            {
                Properties.Settings.Default.DR3Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(DR3Default));
            }
        }

        public double DR4Default
        {
            get => Properties.Settings.Default.DR4Default;
            set
            {
                Properties.Settings.Default.DR4Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(DR4Default));
            }
        }

        public double DR5Default
        {
            get => Properties.Settings.Default.DR5Default;
            set
            {
                Properties.Settings.Default.DR5Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(DR5Default));
            }
        }

        public double DR6Default
        {
            get => Properties.Settings.Default.DR6Default;
            set
            {
                Properties.Settings.Default.DR6Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(DR6Default));
            }
        }

        public double DR7Default
        {
            get => Properties.Settings.Default.DR7Default;
            set
            {
                Properties.Settings.Default.DR7Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(DR7Default));
            }
        }

        public double DR8Default
        {
            get => Properties.Settings.Default.DR8Default;
            set
            {
                Properties.Settings.Default.DR8Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(DR8Default));
            }
        }

        /// <summary>
        /// Four more families of default doubles follow: OffsetD1 to OffsetD5, InputR1 to InputR5,
        /// OffsetS1 to OffsetS4 and InputK1 to InputK4. That is five, five, four and four entries.
        /// </summary>
        public double OffsetD1Default
        {
            get => Properties.Settings.Default.OffsetD1Default;
            set
            {
                Properties.Settings.Default.OffsetD1Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(OffsetD1Default));
            }
        }

        public double OffsetD2Default
        {
            get => Properties.Settings.Default.OffsetD2Default;
            set
            {
                Properties.Settings.Default.OffsetD2Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(OffsetD2Default));
            }
        }

        public double OffsetD3Default
        {
            get => Properties.Settings.Default.OffsetD3Default;
            set
            {
                Properties.Settings.Default.OffsetD3Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(OffsetD3Default));
            }
        }

        public double OffsetD4Default
        {
            get => Properties.Settings.Default.OffsetD4Default;
            set
            {
                Properties.Settings.Default.OffsetD4Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(OffsetD4Default));
            }
        }

        public double OffsetD5Default
        {
            get => Properties.Settings.Default.OffsetD5Default;
            set
            {
                Properties.Settings.Default.OffsetD5Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(OffsetD5Default));
            }
        }

        /// <summary>
        /// InputR defaults are independent of the InputR device keys further down, even though the
        /// numbering matches.
        /// </summary>
        public double InputR1Default
        {
            get => Properties.Settings.Default.InputR1Default;
            set
            {
                Properties.Settings.Default.InputR1Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(InputR1Default));
            }
        }

        public double InputR2Default
        {
            get => Properties.Settings.Default.InputR2Default;
            set
            {
                Properties.Settings.Default.InputR2Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(InputR2Default));
            }
        }

        public double InputR3Default
        {
            get => Properties.Settings.Default.InputR3Default;
            set
            {
                Properties.Settings.Default.InputR3Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(InputR3Default));
            }
        }

        public double InputR4Default
        {
            get => Properties.Settings.Default.InputR4Default;
            set
            {
                Properties.Settings.Default.InputR4Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(InputR4Default));
            }
        }

        public double InputR5Default
        {
            get => Properties.Settings.Default.InputR5Default;
            set
            {
                Properties.Settings.Default.InputR5Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(InputR5Default));
            }
        }

        /// <summary>
        /// The OffsetS family stops at 4, unlike the OffsetD family, which runs to 5.
        /// </summary>
        public double OffsetS1Default
        {
            get => Properties.Settings.Default.OffsetS1Default;
            set
            {
                Properties.Settings.Default.OffsetS1Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(OffsetS1Default));
            }
        }

        public double OffsetS2Default
        {
            get => Properties.Settings.Default.OffsetS2Default;
            set
            {
                Properties.Settings.Default.OffsetS2Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(OffsetS2Default));
            }
        }

        public double OffsetS3Default
        {
            get => Properties.Settings.Default.OffsetS3Default;
            set
            {
                Properties.Settings.Default.OffsetS3Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(OffsetS3Default));
            }
        }

        public double OffsetS4Default
        {
            get => Properties.Settings.Default.OffsetS4Default;
            set
            {
                Properties.Settings.Default.OffsetS4Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(OffsetS4Default));
            }
        }

        /// <summary>
        /// The InputK family also has four entries; each is saved and notified on its own.
        /// </summary>
        public double InputK1Default
        {
            get => Properties.Settings.Default.InputK1Default;
            set
            {
                Properties.Settings.Default.InputK1Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(InputK1Default));
            }
        }

        public double InputK2Default
        {
            get => Properties.Settings.Default.InputK2Default;
            set
            {
                Properties.Settings.Default.InputK2Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(InputK2Default));
            }
        }

        public double InputK3Default
        {
            get => Properties.Settings.Default.InputK3Default;
            set
            {
                Properties.Settings.Default.InputK3Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(InputK3Default));
            }
        }

        public double InputK4Default
        {
            get => Properties.Settings.Default.InputK4Default;
            set
            {
                Properties.Settings.Default.InputK4Default = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(InputK4Default));
            }
        }

        #endregion

        #region R - ETALONS

        /// <summary>
        /// A single string stored alongside the individual R doubles. This class neither parses it
        /// nor keeps it consistent with R11Etalon and the rest.
        /// </summary>
        public string Etalons
        {
            get => Properties.Settings.Default.Etalons;
            set
            {
                Properties.Settings.Default.Etalons = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(Etalons));
            }
        }

        /// <summary>
        /// R11 and R12 each have a tbr-prefixed partner, as do R2 to R5; R6, R7 and R8 have none.
        /// </summary>
        public double R11Etalon
        {
            get => Properties.Settings.Default.R11Etalon;
            set
            {
                Properties.Settings.Default.R11Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(R11Etalon));
            }
        }

        /// <summary>
        /// The partner value is a separate store entry; assigning R11Etalon does not update it.
        /// </summary>
        public double tbrR11Etalon
        {
            get => Properties.Settings.Default.tbrR11Etalon;
            set
            {
                Properties.Settings.Default.tbrR11Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(tbrR11Etalon));
            }
        }

        public double R12Etalon
        {
            get => Properties.Settings.Default.R12Etalon;
            set
            {
                Properties.Settings.Default.R12Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(R12Etalon));
            }
        }

        public double tbrR12Etalon
        {
            get => Properties.Settings.Default.tbrR12Etalon;
            set
            {
                Properties.Settings.Default.tbrR12Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(tbrR12Etalon));
            }
        }

        public double R2Etalon
        {
            get => Properties.Settings.Default.R2Etalon;
            set
            {
                Properties.Settings.Default.R2Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(R2Etalon));
            }
        }

        public double tbrR2Etalon
        {
            get => Properties.Settings.Default.tbrR2Etalon;
            set
            {
                Properties.Settings.Default.tbrR2Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(tbrR2Etalon));
            }
        }

        public double R3Etalon
        {
            get => Properties.Settings.Default.R3Etalon;
            set
            {
                Properties.Settings.Default.R3Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(R3Etalon));
            }
        }

        public double tbrR3Etalon
        {
            get => Properties.Settings.Default.tbrR3Etalon;
            set
            {
                Properties.Settings.Default.tbrR3Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(tbrR3Etalon));
            }
        }

        public double R4Etalon
        {
            get => Properties.Settings.Default.R4Etalon;
            set
            {
                Properties.Settings.Default.R4Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(R4Etalon));
            }
        }

        public double tbrR4Etalon
        {
            get => Properties.Settings.Default.tbrR4Etalon;
            set
            {
                Properties.Settings.Default.tbrR4Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(tbrR4Etalon));
            }
        }

        public double R5Etalon
        {
            get => Properties.Settings.Default.R5Etalon;
            set
            {
                Properties.Settings.Default.R5Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(R5Etalon));
            }
        }

        public double tbrR5Etalon
        {
            get => Properties.Settings.Default.tbrR5Etalon;
            set
            {
                Properties.Settings.Default.tbrR5Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(tbrR5Etalon));
            }
        }

        /// <summary>
        /// From R6 on there is only the plain value, with no tbr partner.
        /// </summary>
        public double R6Etalon
        {
            get => Properties.Settings.Default.R6Etalon;
            set
            {
                Properties.Settings.Default.R6Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(R6Etalon));
            }
        }

        public double R7Etalon
        {
            get => Properties.Settings.Default.R7Etalon;
            set
            {
                Properties.Settings.Default.R7Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(R7Etalon));
            }
        }

        public double R8Etalon
        {
            get => Properties.Settings.Default.R8Etalon;
            set
            {
                Properties.Settings.Default.R8Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(R8Etalon));
            }
        }

        #endregion


        #region J- ETALONS

        /// <summary>
        /// String for the J group, independent of Etalons and of the J doubles that follow.
        /// </summary>
        public string EtalonsJ
        {
            get => Properties.Settings.Default.EtalonsJ;
            set
            {
                Properties.Settings.Default.EtalonsJ = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(EtalonsJ));
            }
        }


        /// <summary>
        /// J11, J12, J21 and J22 each come with tbr, Tbn and TbnOut partners. J31, J32, J41 and J42
        /// have Tbn and TbnOut only, and J51 and J52 have Tbn only.
        /// </summary>
        public double J11Etalon
        {
            get => Properties.Settings.Default.J11Etalon;
            set
            {
                Properties.Settings.Default.J11Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(J11Etalon));
            }
        }

        public double tbrJ11Etalon
        {
            get => Properties.Settings.Default.tbrJ11Etalon;
            set
            {
                Properties.Settings.Default.tbrJ11Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(tbrJ11Etalon));
            }
        }

        /// <summary>
        /// Each partner is saved and notified on its own, so changing J11Etalon leaves TbnJ11Etalon
        /// and TbnOutJ11Etalon as they were.
        /// </summary>
        public double TbnJ11Etalon
        {
            get => Properties.Settings.Default.TbnJ11Etalon;
            set
            {
                Properties.Settings.Default.TbnJ11Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnJ11Etalon));
            }
        }

        public double TbnOutJ11Etalon
        {
            get => Properties.Settings.Default.TbnOutJ11Etalon;
            set
            {
                Properties.Settings.Default.TbnOutJ11Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnOutJ11Etalon));
            }
        }

        public double J12Etalon
        {
            get => Properties.Settings.Default.J12Etalon;
            set
            {
                Properties.Settings.Default.J12Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(J12Etalon));
            }
        }

        public double tbrJ12Etalon
        {
            get => Properties.Settings.Default.tbrJ12Etalon;
            set
            {
                Properties.Settings.Default.tbrJ12Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(tbrJ12Etalon));
            }
        }

        public double TbnJ12Etalon
        {
            get => Properties.Settings.Default.TbnJ12Etalon;
            set
            {
                Properties.Settings.Default.TbnJ12Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnJ12Etalon));
            }
        }

        public double TbnOutJ12Etalon
        {
            get => Properties.Settings.Default.TbnOutJ12Etalon;
            set
            {
                Properties.Settings.Default.TbnOutJ12Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnOutJ12Etalon));
            }
        }
        
        public double J21Etalon
        {
            get => Properties.Settings.Default.J21Etalon;
            set
            {
                Properties.Settings.Default.J21Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(J21Etalon));
            }
        }

        public double tbrJ21Etalon
        {
            get => Properties.Settings.Default.tbrJ21Etalon;
            set
            {
                Properties.Settings.Default.tbrJ21Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(tbrJ21Etalon));
            }
        }

        public double TbnJ21Etalon
        {
            get => Properties.Settings.Default.TbnJ21Etalon;
            set
            {
                Properties.Settings.Default.TbnJ21Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnJ21Etalon));
            }
        }

        public double TbnOutJ21Etalon
        {
            get => Properties.Settings.Default.TbnOutJ21Etalon;
            set
            {
                Properties.Settings.Default.TbnOutJ21Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnOutJ21Etalon));
            }
        }

        public double J22Etalon
        {
            get => Properties.Settings.Default.J22Etalon;
            set
            {
                Properties.Settings.Default.J22Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(J22Etalon));
            }
        }

        public double tbrJ22Etalon
        {
            get => Properties.Settings.Default.tbrJ22Etalon;
            set
            {
                Properties.Settings.Default.tbrJ22Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(tbrJ22Etalon));
            }
        }

        public double TbnJ22Etalon
        {
            get => Properties.Settings.Default.TbnJ22Etalon;
            set
            {
                Properties.Settings.Default.TbnJ22Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnJ22Etalon));
            }
        }

        public double TbnOutJ22Etalon
        {
            get => Properties.Settings.Default.TbnOutJ22Etalon;
            set
            {
                Properties.Settings.Default.TbnOutJ22Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnOutJ22Etalon));
            }
        }

        /// <summary>
        /// No tbr partner exists from J31 onward.
        /// </summary>
        public double J31Etalon
        {
            get => Properties.Settings.Default.J31Etalon;
            set
            {
                Properties.Settings.Default.J31Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(J31Etalon));
            }
        }
        
        public double TbnJ31Etalon
        {
            get => Properties.Settings.Default.TbnJ31Etalon;
            set
            {
                Properties.Settings.Default.TbnJ31Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnJ31Etalon));
            }
        }

        public double TbnOutJ31Etalon
        {
            get => Properties.Settings.Default.TbnOutJ31Etalon;
            set
            {
                Properties.Settings.Default.TbnOutJ31Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnOutJ31Etalon));
            }
        }

        public double J32Etalon
        {
            get => Properties.Settings.Default.J32Etalon;
            set
            {
                Properties.Settings.Default.J32Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(J32Etalon));
            }
        }
        
        public double TbnJ32Etalon
        {
            get => Properties.Settings.Default.TbnJ32Etalon;
            set
            {
                Properties.Settings.Default.TbnJ32Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnJ32Etalon));
            }
        }

        public double TbnOutJ32Etalon
        {
            get => Properties.Settings.Default.TbnOutJ32Etalon;
            set
            {
                Properties.Settings.Default.TbnOutJ32Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnOutJ32Etalon));
            }
        }
        
        
        public double J41Etalon
        {
            get => Properties.Settings.Default.J41Etalon;
            set
            {
                Properties.Settings.Default.J41Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(J41Etalon));
            }
        }
        
        public double TbnJ41Etalon
        {
            get => Properties.Settings.Default.TbnJ41Etalon;
            set
            {
                Properties.Settings.Default.TbnJ41Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnJ41Etalon));
            }
        }

        public double TbnOutJ41Etalon
        {
            get => Properties.Settings.Default.TbnOutJ41Etalon;
            set
            {
                Properties.Settings.Default.TbnOutJ41Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnOutJ41Etalon));
            }
        }

        public double J42Etalon
        {
            get => Properties.Settings.Default.J42Etalon;
            set
            {
                Properties.Settings.Default.J42Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(J42Etalon));
            }
        }
        
        public double TbnJ42Etalon
        {
            get => Properties.Settings.Default.TbnJ42Etalon;
            set
            {
                Properties.Settings.Default.TbnJ42Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnJ42Etalon));
            }
        }

        public double TbnOutJ42Etalon
        {
            get => Properties.Settings.Default.TbnOutJ42Etalon;
            set
            {
                Properties.Settings.Default.TbnOutJ42Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnOutJ42Etalon));
            }
        }
        
        /// <summary>
        /// J51 and J52 have neither a tbr nor a TbnOut partner.
        /// </summary>
        public double J51Etalon
        {
            get => Properties.Settings.Default.J51Etalon;
            set
            {
                Properties.Settings.Default.J51Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(J51Etalon));
            }
        }
        
        public double TbnJ51Etalon
        {
            get => Properties.Settings.Default.TbnJ51Etalon;
            set
            {
                Properties.Settings.Default.TbnJ51Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnJ51Etalon));
            }
        }

        public double J52Etalon
        {
            get => Properties.Settings.Default.J52Etalon;
            set
            {
                Properties.Settings.Default.J52Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(J52Etalon));
            }
        }
        
        public double TbnJ52Etalon
        {
            get => Properties.Settings.Default.TbnJ52Etalon;
            set
            {
                Properties.Settings.Default.TbnJ52Etalon = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnJ52Etalon));
            }
        }

        /// <summary>
        /// Measured Tbn values exist for J11 to J42 only, eight in all, with no entries for J51 or
        /// J52.
        /// </summary>
        public double TbnMeasuredJ11
        {
            get => Properties.Settings.Default.TbnMeasuredJ11;
            set
            {
                Properties.Settings.Default.TbnMeasuredJ11 = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnMeasuredJ11));
            }
        }

        public double TbnMeasuredJ12
        {
            get => Properties.Settings.Default.TbnMeasuredJ12;
            set
            {
                Properties.Settings.Default.TbnMeasuredJ12 = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnMeasuredJ12));
            }
        }

        public double TbnMeasuredJ21
        {
            get => Properties.Settings.Default.TbnMeasuredJ21;
            set
            {
                Properties.Settings.Default.TbnMeasuredJ21 = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnMeasuredJ21));
            }
        }

        public double TbnMeasuredJ22
        {
            get => Properties.Settings.Default.TbnMeasuredJ22;
            set
            {
                Properties.Settings.Default.TbnMeasuredJ22 = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnMeasuredJ22));
            }
        }

        public double TbnMeasuredJ31
        {
            get => Properties.Settings.Default.TbnMeasuredJ31;
            set
            {
                Properties.Settings.Default.TbnMeasuredJ31 = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnMeasuredJ31));
            }
        }

        public double TbnMeasuredJ32
        {
            get => Properties.Settings.Default.TbnMeasuredJ32;
            set
            {
                Properties.Settings.Default.TbnMeasuredJ32 = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnMeasuredJ32));
            }
        }

        public double TbnMeasuredJ41
        {
            get => Properties.Settings.Default.TbnMeasuredJ41;
            set
            {
                Properties.Settings.Default.TbnMeasuredJ41 = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnMeasuredJ41));
            }
        }

        public double TbnMeasuredJ42
        {
            get => Properties.Settings.Default.TbnMeasuredJ42;
            set
            {
                Properties.Settings.Default.TbnMeasuredJ42 = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TbnMeasuredJ42));
            }
        }

        #endregion



        #region J SETTINGS

        /// <summary>
        /// Five string keys, J1 to J5, stored separately from the InputR and OffsetD device keys
        /// below.
        /// </summary>
        public string J1CurrentDeviceKey
        {
            get => Properties.Settings.Default.J1CurrentDeviceKey;
            set
            {
                Properties.Settings.Default.J1CurrentDeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(J1CurrentDeviceKey));
            }
        }

        public string J2CurrentDeviceKey
        {
            get => Properties.Settings.Default.J2CurrentDeviceKey;
            set
            {
                Properties.Settings.Default.J2CurrentDeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(J2CurrentDeviceKey));
            }
        }

        public string J3CurrentDeviceKey
        {
            get => Properties.Settings.Default.J3CurrentDeviceKey;
            set
            {
                Properties.Settings.Default.J3CurrentDeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(J3CurrentDeviceKey));
            }
        }

        public string J4CurrentDeviceKey
        {
            get => Properties.Settings.Default.J4CurrentDeviceKey;
            set
            {
                Properties.Settings.Default.J4CurrentDeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(J4CurrentDeviceKey));
            }
        }

        public string J5CurrentDeviceKey
        {
            get => Properties.Settings.Default.J5CurrentDeviceKey;
            set
            {
                Properties.Settings.Default.J5CurrentDeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(J5CurrentDeviceKey));
            }
        }

        #endregion

        #region R / J DEVICES SETTINGS

        /// <summary>
        /// InputR1 to InputR5 and OffsetD1 to OffsetD5 keys share numbering with the InputR and
        /// OffsetD defaults above, but keys and defaults are separate store entries.
        /// </summary>
        public string InputR1DeviceKey
        {
            get => Properties.Settings.Default.InputR1DeviceKey;
            set
            {
                Properties.Settings.Default.InputR1DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(InputR1DeviceKey));
            }
        }

        public string InputR2DeviceKey
        {
            get => Properties.Settings.Default.InputR2DeviceKey;
            set
            {
                Properties.Settings.Default.InputR2DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(InputR2DeviceKey));
            }
        }

        public string InputR3DeviceKey
        {
            get => Properties.Settings.Default.InputR3DeviceKey;
            set
            {
                Properties.Settings.Default.InputR3DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(InputR3DeviceKey));
            }
        }

        public string InputR4DeviceKey
        {
            get => Properties.Settings.Default.InputR4DeviceKey;
            set
            {
                Properties.Settings.Default.InputR4DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(InputR4DeviceKey));
            }
        }

        public string InputR5DeviceKey
        {
            get => Properties.Settings.Default.InputR5DeviceKey;
            set
            {
                Properties.Settings.Default.InputR5DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(InputR5DeviceKey));
            }
        }

        /// <summary>
        /// The OffsetD key group mirrors the InputR group in size, five entries each.
        /// </summary>
        public string OffsetD1DeviceKey
        {
            get => Properties.Settings.Default.OffsetD1DeviceKey;
            set
            {
                Properties.Settings.Default.OffsetD1DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(OffsetD1DeviceKey));
            }
        }

        public string OffsetD2DeviceKey
        {
            get => Properties.Settings.Default.OffsetD2DeviceKey;
            set
            {
                Properties.Settings.Default.OffsetD2DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(OffsetD2DeviceKey));
            }
        }

        public string OffsetD3DeviceKey
        {
            get => Properties.Settings.Default.OffsetD3DeviceKey;
            set
            {
                Properties.Settings.Default.OffsetD3DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(OffsetD3DeviceKey));
            }
        }

        public string OffsetD4DeviceKey
        {
            get => Properties.Settings.Default.OffsetD4DeviceKey;
            set
            {
                Properties.Settings.Default.OffsetD4DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(OffsetD4DeviceKey));
            }
        }

        public string OffsetD5DeviceKey
        {
            get => Properties.Settings.Default.OffsetD5DeviceKey;
            set
            {
                Properties.Settings.Default.OffsetD5DeviceKey = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(OffsetD5DeviceKey));
            }
        }

        #endregion

        #region SERVERS AND CONNECTION SETTINGS

        /// <summary>
        /// Stored and returned as a plain string; reading Token does not consult
        /// ExpirationTokenTime.
        /// </summary>
        public string Token
        {
            get => Properties.Settings.Default.Token;
            set
            {
                Properties.Settings.Default.Token = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(Token));
            }
        }

        /// <summary>
        /// A long with no unit or reference point defined in this class; it is only stored and
        /// returned.
        /// </summary>
        public long ExpirationTokenTime
        {
            get => Properties.Settings.Default.ExpirationTokenTime;
            set
            {
                Properties.Settings.Default.ExpirationTokenTime = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(ExpirationTokenTime));
            }
        }

        public string Login
        {
            get => Properties.Settings.Default.Login;
            set
            {
                Properties.Settings.Default.Login = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(Login));
            }
        }

        /// <summary>
        /// Held like any other string setting and saved exactly as assigned.
        /// </summary>
        public string Password
        {
            get => Properties.Settings.Default.Password;
            set
            {
                Properties.Settings.Default.Password = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(Password));
            }
        }

        /// <summary>
        /// Independent of Password; assigning one never changes the other.
        /// </summary>
        public string Password2
        {
            get => Properties.Settings.Default.Password2;
            set
            {
                Properties.Settings.Default.Password2 = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(Password2));
            }
        }

        /// <summary>
        /// No URL validation happens here, so any string, including an empty one, is saved.
        /// </summary>
        public string SecurityServiceURL
        {
            get => Properties.Settings.Default.SecurityServiceURL;
            set
            {
                Properties.Settings.Default.SecurityServiceURL = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(SecurityServiceURL));
            }
        }

        /// <summary>
        /// Integer stored without range checks.
        /// </summary>
        public int UserLevel
        {
            get => Properties.Settings.Default.UserLevel;
            set
            {
                Properties.Settings.Default.UserLevel = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(UserLevel));
            }
        }

        /// <summary>
        /// Separate from Token, with its own expiration in SecurityTokenExpiration; the two pairs
        /// are not cross-checked here.
        /// </summary>
        public string SecurityToken
        {
            get => Properties.Settings.Default.SecurityToken;
            set
            {
                Properties.Settings.Default.SecurityToken = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(SecurityToken));
            }
        }

        public long SecurityTokenExpiration
        {
            get => Properties.Settings.Default.SecurityTokenExpiration;
            set
            {
                Properties.Settings.Default.SecurityTokenExpiration = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(SecurityTokenExpiration));
            }
        }

        #region TCP SETTINGS

        /// <summary>
        /// IP адрес по которому поступают сообщения
        /// </summary>
        public string TcpIpAddress
        {
            // Kept as text and not parsed into an address here, so any string is saved as is.
            get => Properties.Settings.Default.TcpIpAddress;
            set
            {
                Properties.Settings.Default.TcpIpAddress = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TcpIpAddress));
            }
        }

        /// <summary>
        /// Порт по которому поступают сообщения
        /// </summary>
        public int TcpPort
        {
            // No range check, so values outside 0 to 65535 are stored too.
            get => Properties.Settings.Default.TcpPort;
            set
            {
                Properties.Settings.Default.TcpPort = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(TcpPort));
            }

        }

        /// <summary>
        /// Опрашиваемый тип устройства
        /// </summary>
        public DataTransferDeviceModelType DeviceModelType
        {
            // The store keeps an int, and GetDataTransferDeviceModelTypeByValue maps it back to a
            // DataTransferDeviceModelType entry. The stored int and that entry's Value must
            // therefore match for a round trip.
            get => DataTransferDeviceModelType.GetDataTransferDeviceModelTypeByValue(Properties.Settings.Default.DeviceModelType);
            set
            {
                // Casting to EnumIntEntry exposes the Value int, which is what the store keeps;
                // the next read maps that int back through the lookup.
                Properties.Settings.Default.DeviceModelType = ((EnumIntEntry)value).Value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(DeviceModelType));
            }
        }

        /// <summary>
        /// Kept as a raw int; no conversion to a serial stop-bits type is done here.
        /// </summary>
        public int StopBits
        {
            get => Properties.Settings.Default.StopBits;
            set
            {
                Properties.Settings.Default.StopBits = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(StopBits));
            }
        }


        /// <summary>
        /// Also a raw int, saved without checking against any list of valid widths.
        /// </summary>
        public int DataBits
        {
            get => Properties.Settings.Default.DataBits;
            set
            {
                Properties.Settings.Default.DataBits = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(DataBits));
            }
        }


        /// <summary>
        /// Kept as text; this class does not parse it into a parity value.
        /// </summary>
        public string Parity
        {
            get => Properties.Settings.Default.Parity;
            set
            {
                Properties.Settings.Default.Parity = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(Parity));
            }
        }

        #endregion

        #region GSM SETTINGS

        // Номер SIM-карты для связи по GSM
        public string SimNumber1
        {
            // Free text with no format check on the number.
            get => Properties.Settings.Default.SimNumber1;
            set
            {
                Properties.Settings.Default.SimNumber1 = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(SimNumber1));
            }
        }

        #endregion

        #endregion

        #region AUTOMATIC READ VALUES SETTINGS

        /// <summary>
        /// Boolean from the typed store, unlike LogsRequired and AdditionalWindowsNeeded, which go
        /// through the config-file XML path.
        /// </summary>
        public bool AutoReadValues
        {
            get => Properties.Settings.Default.AutoReadValues;
            set
            {
                Properties.Settings.Default.AutoReadValues = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(AutoReadValues));
            }
        }

        /// <summary>
        /// Stored independently of AutoReadValues; no dependency between the two is enforced here.
        /// </summary>
        public bool AutoReadOnlyEmptyParameters
        {
            get => Properties.Settings.Default.AutoReadOnlyEmptyParameters;
            set
            {
                Properties.Settings.Default.AutoReadOnlyEmptyParameters = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged(nameof(AutoReadOnlyEmptyParameters));
            }
        }

        #endregion

        /// <summary>
        /// Raised by OnPropertyChanged after each write. Handlers run synchronously on the thread
        /// doing the assignment, before the setter returns.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Lazily creates the shared instance and, on that first call only, runs the per-version
        /// first-run check before returning it.
        /// </summary>
        public static TbkServiceConfiguration GetInstance()
        {
            // The first call builds the instance; every later call skips this block and returns
            // the same object.
            if (_tbkServiceConfiguration == null)
            {
                _tbkServiceConfiguration = new TbkServiceConfiguration();
                // Runs after the instance exists and before it is returned, so the very first
                // caller already reads upgraded settings.
                CheckFirstRun();
            }

            return _tbkServiceConfiguration;
        }

        /// <summary>
        /// Detects the first launch of the current file version through a marker file under the
        /// base directory's bin folder. On a first launch it upgrades and saves the settings store,
        /// then writes the marker so later launches of the same version skip the upgrade.
        /// </summary>
        private static void CheckFirstRun()
        {
            // Uses the AppDomain base directory, not the current directory used for
            // TbkService.exe.config, so the two locations can differ.
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            string bin = "bin";
            string path1 = System.IO.Path.Combine(baseDirectory, bin);

            // Ensures the bin folder exists, because the marker file is written there.
            if (!System.IO.Directory.Exists(path1))
            {
                System.IO.Directory.CreateDirectory(path1);
            }

            // The entry assembly's file version names the marker, so each build with a different
            // file version gets its own marker and triggers one upgrade.
            string version = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).FileVersion;
            // The marker name is the file version string followed by .version.
            string versionFile = version + ".version";
            bool firstUsing = false;

            string pathVersionFile = System.IO.Path.Combine(path1, versionFile);

            // No marker for this version means this version has not run here before.
            if (!System.IO.File.Exists(pathVersionFile))
            {
                firstUsing = true;
                NLogDebug.WriteLine("TbkServiceConfiguration: IsFirstRun: " + versionFile);
                // ApplicationSettingsBase.Upgrade copies user settings from the previous
                // application version into the current one, and Save persists the result
                // immediately.
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.Save();
            }

            // The marker is written only after Upgrade and Save have run. If either throws, no
            // marker exists and the next start tries again.
            if (firstUsing)
            {
                // AppendAllText creates the file; its content is the local time in the round-trip
                // O format, and only the file's presence is checked later.
                System.IO.File.AppendAllText(pathVersionFile, DateTime.Now.ToString("O") + Environment.NewLine);
            }
        }


        /// <summary>
        /// Thin alias for GetSettingFromConfig; an absent key gives null rather than an exception.
        /// </summary>
        private static string GetSetting(string key)
        {
            return GetSettingFromConfig(key);
        }

        /// <summary>
        /// Int32.Parse uses the current culture. Text 250 gives 250, while null throws
        /// ArgumentNullException, non-numeric text throws FormatException and a value beyond the
        /// Int32 range throws OverflowException.
        /// </summary>
        private static int GetIntSetting(string key)
        {
            return Int32.Parse(GetSettingFromConfig(key));
        }

        /// <summary>
        /// Same rules as GetIntSetting, but with the Int64 range.
        /// </summary>
        private static long GetLongSetting(string key)
        {
            return Int64.Parse(GetSettingFromConfig(key));
        }

        /// <summary>
        /// Parses with CommaCulture.Instance rather than the current culture, the same culture
        /// SetDoubleSetting writes with, so a value saved there parses back here.
        /// </summary>
        private static double GetDoubleSetting(string key)
        {
            return Double.Parse(GetSettingFromConfig(key), CommaCulture.Instance);
        }

        /// <summary>
        /// Finds the value attribute of the first add element in appSettings whose key matches,
        /// reloading TbkService.exe.config from disk on each call.
        /// </summary>
        private static string GetSettingFromConfig(string key)
        {
            // If the configuration or appSettings element is absent, Element returns null and the
            // chained call throws NullReferenceException before any search.
            List<XElement> list = XDocument.Load(APP_CONFIG_FILE).Element("configuration").Element("appSettings").Elements().ToList();

            foreach (var element in list)
            {
                // Only add elements are compared; other children are skipped. Each add element is
                // expected to carry a key attribute, since Attribute returns null otherwise and
                // reading Value then throws.
                if (element.Name == "add" && element.Attribute("key").Value == key)
                {
                    // The first match wins, so if a key appears twice only the earlier value is
                    // read.
                    return element.Attribute("value").Value;
                }
            }

            // Null signals an absent key; the typed parsers above turn it into an
            // ArgumentNullException.
            return null;
        }

        /// <summary>
        /// Formats with CommaCulture.Instance so GetDoubleSetting can parse the text back.
        /// SetSetting already raises PropertyChanged for the key, so subscribers receive the event
        /// twice for one call.
        /// </summary>
        private void SetDoubleSetting(string properyName, double value)
        {
            SetSetting(properyName, value.ToString(CommaCulture.Instance));
            OnPropertyChanged(properyName);
        }

        private static bool GetBooleanSetting(string key)
        {
            return Boolean.Parse(GetSettingFromConfig(key));
        }

        /// <summary>
        /// Writes True or False. As with SetDoubleSetting, PropertyChanged fires twice: once inside
        /// SetSetting and once here.
        /// </summary>
        private void SetBooleanSetting(string properyName, bool value)
        {
            SetSetting(properyName, value.ToString());
            OnPropertyChanged(properyName);
        }

        /// <summary>
        /// Persists first, then notifies with key as the property name; callers pass nameof of the
        /// property, so the key and the event name match.
        /// </summary>
        private void SetSetting(string key, string value)
        {
            SaveSetting(key, value);
            OnPropertyChanged(key);
        }

        /// <summary>
        /// Sets or adds one appSettings entry in TbkService.exe.config and saves the file. While
        /// the edit runs, a temporary copy exists and the AppDomain data entry APP_CONFIG_FILE
        /// points at that copy.
        /// </summary>
        private void SaveSetting(string key, string value)
        {
            // GetTempPath returns a path ending in a separator, so plain concatenation places a
            // GUID-named file, without extension, directly in the temp folder.
            string copyFilePath = System.IO.Path.GetTempPath() + Guid.NewGuid().ToString();

            // Overwrite is allowed. If the config file is absent from the current directory, this
            // throws FileNotFoundException before anything else changes.
            System.IO.File.Copy(APP_CONFIG_FILE, copyFilePath, true);
            // The data key is the literal APP_CONFIG_FILE, and the value is the copy's full path;
            // it is set back to the plain file name after saving.
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", copyFilePath);
            // The edit is made on the original relative file, not on the temporary copy.
            var doc = XDocument.Load(APP_CONFIG_FILE);
            var listXml = doc.Element("configuration").Element("appSettings").Elements().ToList();

            bool existFile = false;

            // Null becomes an empty string because XAttribute and setting Value both reject null;
            // the entry therefore always ends up with a value attribute.
            var val = (value != null) ? value : "";

            // The loop does not stop at the first match, so every add element with this key is
            // updated. GetSettingFromConfig reads the first of them and so still sees the new
            // value.
            foreach (var element in listXml)
            {
                if (element.Name == "add" && element.Attribute("key").Value == key)
                {
                    element.Attribute("value").Value = val;
                    existFile = true;
                }
            }

            // No matching entry found, so a new add element with the key and value is appended at
            // the end of appSettings.
            if (existFile == false)
            {
                var el = new XElement("add");
                el.Add(new XAttribute("key", key));
                el.Add(new XAttribute("value", val));

                doc.Element("configuration").Element("appSettings").Add(el);
            }

            // Writes the whole document back, replacing the file on disk. If this or an earlier
            // step throws, the remaining steps do not run, so the data entry stays on the copy and
            // the copy stays in temp.
            doc.Save(APP_CONFIG_FILE);
            // Restores the data entry to the plain file name now that the file has been saved.
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", APP_CONFIG_FILE);
            // Removes the temporary copy; its GUID name means nothing else refers to it.
            System.IO.File.Delete(copyFilePath);
        }

        /// <summary>
        /// CallerMemberName fills the name only when no argument is given, and every call in this
        /// class passes the name explicitly. With no subscribers the null-conditional call does
        /// nothing.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
