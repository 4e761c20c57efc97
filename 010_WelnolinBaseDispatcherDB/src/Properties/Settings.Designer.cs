using System.Configuration;

namespace Welnolin.Base.Dispatcher.DB.Properties {
    
    
    /// <summary>
    /// Класс параметров со строгой типизацией.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.5.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BdTbkPath {
            get {
                return ((string)(this["BdTbkPath"]));
            }
            set {
                this["BdTbkPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ConfigurationBdTbkPath {
            get {
                return ((string)(this["ConfigurationBdTbkPath"]));
            }
            set {
                this["ConfigurationBdTbkPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DataExchangeSettings {
            get {
                return ((string)(this["DataExchangeSettings"]));
            }
            set {
                this["DataExchangeSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IsHourValueRequired {
            get {
                return ((string)(this["IsHourValueRequired"]));
            }
            set {
                this["IsHourValueRequired"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IsDayValueRequired {
            get {
                return ((string)(this["IsDayValueRequired"]));
            }
            set {
                this["IsDayValueRequired"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IsMonthValueRequired {
            get {
                return ((string)(this["IsMonthValueRequired"]));
            }
            set {
                this["IsMonthValueRequired"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IsIntervalValueRequired {
            get {
                return ((string)(this["IsIntervalValueRequired"]));
            }
            set {
                this["IsIntervalValueRequired"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string StartHourForHourArchive {
            get {
                return ((string)(this["StartHourForHourArchive"]));
            }
            set {
                this["StartHourForHourArchive"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string StartHourForDayArchive {
            get {
                return ((string)(this["StartHourForDayArchive"]));
            }
            set {
                this["StartHourForDayArchive"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string StartHourForMonthArchive {
            get {
                return ((string)(this["StartHourForMonthArchive"]));
            }
            set {
                this["StartHourForMonthArchive"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string StartHourForIntervalArchive {
            get {
                return ((string)(this["StartHourForIntervalArchive"]));
            }
            set {
                this["StartHourForIntervalArchive"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string StartDayForDayArchive {
            get {
                return ((string)(this["StartDayForDayArchive"]));
            }
            set {
                this["StartDayForDayArchive"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string StartDayForMonthArchive {
            get {
                return ((string)(this["StartDayForMonthArchive"]));
            }
            set {
                this["StartDayForMonthArchive"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string StartMinuteForIntervalArchive {
            get {
                return ((string)(this["StartMinuteForIntervalArchive"]));
            }
            set {
                this["StartMinuteForIntervalArchive"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string HourPeriodType {
            get {
                return ((string)(this["HourPeriodType"]));
            }
            set {
                this["HourPeriodType"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DayPeriodType {
            get {
                return ((string)(this["DayPeriodType"]));
            }
            set {
                this["DayPeriodType"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MonthPeriodType {
            get {
                return ((string)(this["MonthPeriodType"]));
            }
            set {
                this["MonthPeriodType"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IntervalPeriodType {
            get {
                return ((string)(this["IntervalPeriodType"]));
            }
            set {
                this["IntervalPeriodType"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IsRestrictionNotNeeded {
            get {
                return ((string)(this["IsRestrictionNotNeeded"]));
            }
            set {
                this["IsRestrictionNotNeeded"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public string WinterMonth {
            get {
                return ((string)(this["WinterMonth"]));
            }
            set {
                this["WinterMonth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public string SummerMonth {
            get {
                return ((string)(this["SummerMonth"]));
            }
            set {
                this["SummerMonth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public string WinterDay {
            get {
                return ((string)(this["WinterDay"]));
            }
            set {
                this["WinterDay"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public string SummerDay {
            get {
                return ((string)(this["SummerDay"]));
            }
            set {
                this["SummerDay"] = value;
            }
        }
    }
}
