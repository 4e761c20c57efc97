/*
 * Holds the application's top-level state: the project tree, the serial connection, the two
 * calibration view models and the flags the UI binds to. The device's access level comes from the
 * TbkDeviceAccessManager singleton, and its changes are forwarded as property notifications. The
 * parameter filter level is kept separately in ParamAccessType; it is read from
 * TbkServiceConfiguration at construction and written back by SetFilterLevel. Module-name checks
 * on the current project and the Factory device level together decide whether calibration is
 * permitted. SetCalibration builds the calibration view models from configuration values, and
 * Close asks each part in turn whether it may close.
 */
using Welnolin.Base.Tool.DeviceContext;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
using Welnolin.Base.Tool.ProjectTree.ViewModels;
using Welnolin.Common;
using Welnolin.M2M.Base.ComStatus.ViewModels;
using Welnolin.M2M.Base.DataTransfers;
using Welnolin.Programs.Tbk.TbkService.Calibration.Config;
using Welnolin.Programs.Tbk.TbkService.CalibrationUI.ViewModels;
using Welnolin.Programs.Tbk.TbkService.CalibrationUI.ViewModels.Base;
using Welnolin.Programs.Tbk.TbkService.Configuration;
using Welnolin.Programs.Tbk.TbkService.TbkProject.DTO;
using Welnolin.Programs.Tbk.TbkService.TbkProjectIO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Welnolin.Programs.Tbk.TbkService
{
    public class ApplicationViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The device context is stored and the filter level is read from configuration first. Then
        /// an empty project is saved as the project manager's initial project and wrapped in a new
        /// tree view model. Finally, device access changes are subscribed to.
        /// </summary>
        public ApplicationViewModel(TbkSerialConfigurationViewModel tbkSerialConfigurationViewModel, DeviceContext deviceContext, IDataTransfer dataTransfer)
        {
            _deviceContext = deviceContext;
            // This runs while PropertyChanged has no subscribers and before ProjectTreeViewModel
            // is set, so the notifications it raises invoke no getters that would read the
            // still-null tree.
            InitUserFilterLevel();

            TbkSerialConfigurationViewModel = tbkSerialConfigurationViewModel;
            Uart = tbkSerialConfigurationViewModel.SerialUart;

            // The empty project has no groups and an empty module name, so ProjectExist,
            // ApropriateModuleType and IsGraduirPermit stay false until a project with a module
            // name is present.
            Project project = new Project(new List<IParamGroup>(), "");
            IProjectManager projectManager = deviceContext.GetProjectManager();
            projectManager.SaveInitialProject(project);
            ProjectTreeViewModel = new ProjectTreeViewModel(project, deviceContext, projectManager);

            // Every property computed from CurrentAccessType is raised again when the access level
            // changes, so the menu check marks and the Graduir permission follow the device. The
            // filter flags are raised too.
            _tbkDeviceAccessManager.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(_tbkDeviceAccessManager.CurrentAccessType))
                {
                    OnPropertyChanged(nameof(MenuAccessUserLevelTitle));
                    OnPropertyChanged(nameof(MenuAccessDebugLevelTitle));
                    OnPropertyChanged(nameof(MenuAccessFactoryLevelTitle));
                    OnPropertyChanged(nameof(IsDeviceUserLevel));
                    OnPropertyChanged(nameof(IsDeviceDebugLevel));
                    OnPropertyChanged(nameof(IsDeviceFactoryLevel));
                    OnPropertyChanged(nameof(IsFilterUserLevel));
                    OnPropertyChanged(nameof(IsFilterDebugLevel));
                    OnPropertyChanged(nameof(IsFilterFactoryLevel));
                    OnPropertyChanged(nameof(IsGraduirPermit));
                }
            };
        }


        /// <summary>
        /// Builds a tree over an empty project with no device context. It neither reads the filter
        /// level nor subscribes to access changes, so ParamAccessType keeps its default value and
        /// the access-level bindings do not update.
        /// </summary>
        public ApplicationViewModel()
        {
            ProjectTreeViewModel = new ProjectTreeViewModel(new Project(new List<IParamGroup>(), ""), null, new ProjectManager());
        }

        public IBaseConnection Uart { get; set; }
        public CalibrationControlViewModel CalibrationControlViewModel { get; set; }
        public PressureCalibrationViewModel PressureCalibrationViewModel { get; set; }
        public TbkSerialConfigurationViewModel TbkSerialConfigurationViewModel { get; set; }
        public ProjectTreeViewModel ProjectTreeViewModel
        {
            get { return _projectTreeViewModel; }
            set
            {
                // ProjectExist, ApropriateModuleType and IsGraduirPermit are computed from the
                // project, so they are raised with every tree replacement.
                _projectTreeViewModel = value;
                OnPropertyChanged(nameof(ProjectTreeViewModel));
                OnPropertyChanged(nameof(ProjectExist));
                OnPropertyChanged(nameof(ApropriateModuleType));
                OnPropertyChanged(nameof(IsGraduirPermit));
            }
        }


        public bool IsStateRefresh
        {
            get { return _isStateRefresh; }
            set { _isStateRefresh = value; OnPropertyChanged(nameof(IsStateRefresh)); }
        }


        /// <summary>
        /// The three IsDevice flags compare the device's current access type, not the filter level.
        /// </summary>
        public bool IsDeviceUserLevel
        {
            get => _tbkDeviceAccessManager.CurrentAccessType == Base.Tool.ProjectInterfaces.Enums.ParamAccessType.User;
        }
        public bool IsDeviceDebugLevel
        {
            get => _tbkDeviceAccessManager.CurrentAccessType == Base.Tool.ProjectInterfaces.Enums.ParamAccessType.Debug;
        }
        public bool IsDeviceFactoryLevel
        {
            get => _tbkDeviceAccessManager.CurrentAccessType == Base.Tool.ProjectInterfaces.Enums.ParamAccessType.Factory;
        }
        /// <summary>
        /// Calibration is permitted only when the device is at Factory level and the loaded module
        /// name matches one of the accepted patterns.
        /// </summary>
        public bool IsGraduirPermit
        {
            get => IsDeviceFactoryLevel && ApropriateModuleType;
        }

        /// <summary>
        /// The IsFilter flags read ParamAccessType, the level chosen for filtering parameters,
        /// which can differ from the device's access level.
        /// </summary>
        public bool IsFilterUserLevel
        {
            get
            {
                if (ParamAccessType == Base.Tool.ProjectInterfaces.Enums.ParamAccessType.User)
                {
                    return true;
                }
                return false;
            }
        }
        public bool IsFilterDebugLevel
        {
            get
            {
                if (ParamAccessType == Base.Tool.ProjectInterfaces.Enums.ParamAccessType.Debug)
                {
                    return true;
                }
                return false;
            }
        }
        public bool IsFilterFactoryLevel
        {
            get
            {
                if (ParamAccessType == Base.Tool.ProjectInterfaces.Enums.ParamAccessType.Factory)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Each title gets a check mark when the device is at that level. With the device at Debug,
        /// the Debug item reads "✔ Наладчик" and the others keep only their leading space, as in "
        /// Пользователь".
        /// </summary>
        public string MenuAccessUserLevelTitle
        {
            get => (_tbkDeviceAccessManager.CurrentAccessType == Base.Tool.ProjectInterfaces.Enums.ParamAccessType.User ? "✔" : "") + " Пользователь";
        }
        public string MenuAccessDebugLevelTitle
        {
            get => (_tbkDeviceAccessManager.CurrentAccessType == Base.Tool.ProjectInterfaces.Enums.ParamAccessType.Debug ? "✔" : "") + " Наладчик";
        }
        public string MenuAccessFactoryLevelTitle
        {
            get => (_tbkDeviceAccessManager.CurrentAccessType == Base.Tool.ProjectInterfaces.Enums.ParamAccessType.Factory ? "✔" : "") + " Завод";
        }

        /// <summary>
        /// True when the tree returns a project whose ModuleName is non-empty.
        /// </summary>
        public bool ProjectExist
        {
            get => ProjectTreeViewModel.GetProject() != null && !string.IsNullOrEmpty((ProjectTreeViewModel.GetProject() as Project).ModuleName);
        }
        /// <summary>
        /// The patterns are not anchored, so the name only needs to contain 90, 80 or 81 followed
        /// by two word characters. "8012" and "90AB" match, and so does "X8012", since the run may
        /// sit anywhere. "8201" contains none of the prefixes and fails.
        /// </summary>
        public bool ApropriateModuleType
        {
            get => ProjectTreeViewModel.GetProject() != null && !string.IsNullOrEmpty((ProjectTreeViewModel.GetProject() as Project).ModuleName)
                                                             && (new Regex("90\\w\\w").IsMatch((ProjectTreeViewModel.GetProject() as Project).ModuleName)
                                                                  || new Regex("80\\w\\w").IsMatch((ProjectTreeViewModel.GetProject() as Project).ModuleName)
                                                                  || new Regex("81\\w\\w").IsMatch((ProjectTreeViewModel.GetProject() as Project).ModuleName));
                
        }
        /// <summary>
        /// The parameter filter level. Its setter raises nothing, so InitUserFilterLevel and
        /// SetFilterLevel call OnFilterLevelChanged after setting it.
        /// </summary>
        public Base.Tool.ProjectInterfaces.Enums.ParamAccessType ParamAccessType { get; set; }

        /// <summary>
        /// True only when the configured login and password both equal the fixed string compared
        /// here.
        /// </summary>
        public bool IsDebug
        {
            get => _tbkServiceConfiguration.Login == "debug" && _tbkServiceConfiguration.Password == "debug";
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Reads the saved UserLevel from configuration. Level 3 is kept only when
        /// TbkDeviceAccessManager.CheckUser approves; otherwise the filter drops to User. Any other
        /// number is cast to the enum as is, and C# does not check that the cast value names a
        /// member.
        /// </summary>
        private void InitUserFilterLevel()
        {
            if (TbkServiceConfiguration.GetInstance().UserLevel == 3)
            {
                if (ServiceResolver.GetInstance().TbkDeviceAccessManager.CheckUser())
                {
                    ParamAccessType = (Base.Tool.ProjectInterfaces.Enums.ParamAccessType)TbkServiceConfiguration.GetInstance().UserLevel;
                }
                else
                {
                    ParamAccessType = Base.Tool.ProjectInterfaces.Enums.ParamAccessType.User;
                }
            }
            else
            {
                ParamAccessType = (Base.Tool.ProjectInterfaces.Enums.ParamAccessType)TbkServiceConfiguration.GetInstance().UserLevel;
            }
            this.OnFilterLevelChanged();
        }

        /// <summary>
        /// The chosen level is stored on the view model, on the current project's ParamAccessFilter
        /// and in configuration, so the next start reads it back in InitUserFilterLevel. The
        /// parameter list is then refreshed and the tree filter reapplied to the given control,
        /// after the project already holds the new filter. The tree must hold a Project.
        /// </summary>
        public void SetFilterLevel(Base.Tool.ProjectInterfaces.Enums.ParamAccessType paramAccessType, System.Windows.Controls.TreeView projectTreeControl)
        {
            ParamAccessType = paramAccessType;
            (ProjectTreeViewModel.GetProject() as Project).ParamAccessFilter = paramAccessType;
            TbkServiceConfiguration.GetInstance().UserLevel = (int)paramAccessType;
            ProjectTreeViewModel.ParamsDetailsViewModel.RefreshParams();
            ProjectTreeViewModel.SetupFilter(projectTreeControl);
            OnFilterLevelChanged();
        }

        /// <summary>
        /// Raises the filter-derived flags and IsGraduirPermit so the bindings refresh.
        /// </summary>
        private void OnFilterLevelChanged()
        {
            OnPropertyChanged(nameof(IsFilterUserLevel));
            OnPropertyChanged(nameof(IsFilterDebugLevel));
            OnPropertyChanged(nameof(IsFilterFactoryLevel));
            OnPropertyChanged(nameof(IsGraduirPermit));
        }

        /// <summary>
        /// Asks each existing calibration view model to re-read its saved settings, skipping any
        /// that is still null. SetCalibration runs this on a thread-pool thread.
        /// </summary>
        private void LoadCalibrationSettings()
        {
            if (CalibrationControlViewModel != null)
            {
                CalibrationControlViewModel.ExecuteReadOldSettingsCommandAsync();
            }
            if (PressureCalibrationViewModel != null)
            {
                PressureCalibrationViewModel.ExecuteReadOldSettingsCommandAsync();
            }
        }

        /// <summary>
        /// Starts from the shared calibration config and overwrites its measurement tolerance, time
        /// limit, delay between measurements, required count and decimal digits with the Termo
        /// settings.
        /// </summary>
        private TbkCalibratorConfig GetTermoCalibrationConfig(int TypeModul)
        {
            TbkCalibratorConfig tbkCalibratorConfig = GetCalibrationConfig(TypeModul);
            tbkCalibratorConfig.AcceptableOffsetBetweenTermoMeasurementValues = _tbkServiceConfiguration.TermoMeasurementsAcceptError;
            tbkCalibratorConfig.MillisecondsAllocatedTimeForMeasurements = _tbkServiceConfiguration.TermoMeasurementsLimitTimeMS;
            tbkCalibratorConfig.MillisecondsDelayBetweenMeasurements = _tbkServiceConfiguration.TermoMeasurementsDelayMS;
            tbkCalibratorConfig.NumberOfTermoMeasurementsRequired = _tbkServiceConfiguration.TermoMeasurementsAmount;
            tbkCalibratorConfig.NumberDigitsAfterDecimalPoint = _tbkServiceConfiguration.TermoNumberDigitsAfterDecimalPoint;

            return tbkCalibratorConfig;
        }

        /// <summary>
        /// Same shape as the Termo variant, but fills the same Termo-named fields with the
        /// Preassure settings. GetCalibrationConfig returns a new object on each call, so the two
        /// results do not overwrite each other's values.
        /// </summary>
        private TbkCalibratorConfig GetPressureCalibrationConfig(int TypeModul)
        {
            TbkCalibratorConfig tbkCalibratorConfig = GetCalibrationConfig(TypeModul);
            tbkCalibratorConfig.AcceptableOffsetBetweenTermoMeasurementValues = _tbkServiceConfiguration.PreassureMeasurementsAcceptError;
            tbkCalibratorConfig.MillisecondsAllocatedTimeForMeasurements = _tbkServiceConfiguration.PreassureMeasurementsLimitTimeMS;
            tbkCalibratorConfig.MillisecondsDelayBetweenMeasurements = _tbkServiceConfiguration.PreassureMeasurementsDelayMS;
            tbkCalibratorConfig.NumberOfTermoMeasurementsRequired = _tbkServiceConfiguration.PreassureMeasurementsAmount;
            tbkCalibratorConfig.NumberDigitsAfterDecimalPoint = _tbkServiceConfiguration.PreassureNumberDigitsAfterDecimalPoint;

            return tbkCalibratorConfig;
        }

        /// <summary>
        /// Copies the device keys, etalon values and defaults from configuration into a new config
        /// tagged with the module type. The names mostly map one to one, but R11DeviceKey takes the
        /// configuration's R1DeviceKey.
        /// </summary>
        private TbkCalibratorConfig GetCalibrationConfig(int TypeModul)
        {
            return new TbkCalibratorConfig
            {
                TypeModul = TypeModul,

                DR1DeviceKey = _tbkServiceConfiguration.DR1DeviceKey,
                DR2DeviceKey = _tbkServiceConfiguration.DR2DeviceKey,
                DR3DeviceKey = _tbkServiceConfiguration.DR3DeviceKey,
                DR4DeviceKey = _tbkServiceConfiguration.DR4DeviceKey,
                DR5DeviceKey = _tbkServiceConfiguration.DR5DeviceKey,
                DR6DeviceKey = _tbkServiceConfiguration.DR6DeviceKey,
                DR7DeviceKey = _tbkServiceConfiguration.DR7DeviceKey,
                DR8DeviceKey = _tbkServiceConfiguration.DR8DeviceKey,
                MarginErrorR0 = _tbkServiceConfiguration.MarginErrorR0,
                R11DeviceKey = _tbkServiceConfiguration.R1DeviceKey,
                R2DeviceKey = _tbkServiceConfiguration.R2DeviceKey,
                R3DeviceKey = _tbkServiceConfiguration.R3DeviceKey,
                R4DeviceKey = _tbkServiceConfiguration.R4DeviceKey,
                R5DeviceKey = _tbkServiceConfiguration.R5DeviceKey,
                R6DeviceKey = _tbkServiceConfiguration.R6DeviceKey,
                R7DeviceKey = _tbkServiceConfiguration.R7DeviceKey,
                R8DeviceKey = _tbkServiceConfiguration.R8DeviceKey,
                RopDeviceKey = _tbkServiceConfiguration.RopDeviceKey,

                Etalons = _tbkServiceConfiguration.Etalons,
                R11Etalon = _tbkServiceConfiguration.R11Etalon,
                tbrR11Etalon = _tbkServiceConfiguration.tbrR11Etalon,
                tbrR12Etalon = _tbkServiceConfiguration.tbrR12Etalon,
                tbrR2Etalon = _tbkServiceConfiguration.tbrR2Etalon,
                tbrR3Etalon = _tbkServiceConfiguration.tbrR3Etalon,
                tbrR4Etalon = _tbkServiceConfiguration.tbrR4Etalon,
                tbrR5Etalon = _tbkServiceConfiguration.tbrR5Etalon,
                R12Etalon = _tbkServiceConfiguration.R12Etalon,
                R2Etalon = _tbkServiceConfiguration.R2Etalon,
                R3Etalon = _tbkServiceConfiguration.R3Etalon,
                R4Etalon = _tbkServiceConfiguration.R4Etalon,
                R5Etalon = _tbkServiceConfiguration.R5Etalon,
                R6Etalon = _tbkServiceConfiguration.R6Etalon,
                R7Etalon = _tbkServiceConfiguration.R7Etalon,
                R8Etalon = _tbkServiceConfiguration.R8Etalon,


                RopDefault = _tbkServiceConfiguration.RopDefault,
                DR1Default = _tbkServiceConfiguration.DR1Default,
                DR2Default = _tbkServiceConfiguration.DR2Default,
                DR3Default = _tbkServiceConfiguration.DR3Default,
                DR4Default = _tbkServiceConfiguration.DR4Default,
                DR5Default = _tbkServiceConfiguration.DR5Default,
                DR6Default = _tbkServiceConfiguration.DR6Default,
                DR7Default = _tbkServiceConfiguration.DR7Default,
                DR8Default = _tbkServiceConfiguration.DR8Default,

                InputR1DeviceKey = _tbkServiceConfiguration.InputR1DeviceKey,
                InputR2DeviceKey = _tbkServiceConfiguration.InputR2DeviceKey,
                InputR3DeviceKey = _tbkServiceConfiguration.InputR3DeviceKey,
                InputR4DeviceKey = _tbkServiceConfiguration.InputR4DeviceKey,
                InputR5DeviceKey = _tbkServiceConfiguration.InputR5DeviceKey,
                J1CurrentDeviceKey = _tbkServiceConfiguration.J1CurrentDeviceKey,
                J2CurrentDeviceKey = _tbkServiceConfiguration.J2CurrentDeviceKey,
                J3CurrentDeviceKey = _tbkServiceConfiguration.J3CurrentDeviceKey,
                J4CurrentDeviceKey = _tbkServiceConfiguration.J4CurrentDeviceKey,
                J5CurrentDeviceKey = _tbkServiceConfiguration.J5CurrentDeviceKey,

                OffsetD1DeviceKey = _tbkServiceConfiguration.OffsetD1DeviceKey,
                OffsetD2DeviceKey = _tbkServiceConfiguration.OffsetD2DeviceKey,
                OffsetD3DeviceKey = _tbkServiceConfiguration.OffsetD3DeviceKey,
                OffsetD4DeviceKey = _tbkServiceConfiguration.OffsetD4DeviceKey,
                OffsetD5DeviceKey = _tbkServiceConfiguration.OffsetD5DeviceKey,

                J11Etalon = _tbkServiceConfiguration.J11Etalon,
                J12Etalon = _tbkServiceConfiguration.J12Etalon,
                J21Etalon = _tbkServiceConfiguration.J21Etalon,
                J22Etalon = _tbkServiceConfiguration.J22Etalon,
                tbrJ11Etalon = _tbkServiceConfiguration.tbrJ11Etalon,
                tbrJ12Etalon = _tbkServiceConfiguration.tbrJ12Etalon,
                tbrJ21Etalon = _tbkServiceConfiguration.tbrJ21Etalon,
                tbrJ22Etalon = _tbkServiceConfiguration.tbrJ22Etalon,

                J31Etalon = _tbkServiceConfiguration.J31Etalon,
                J32Etalon = _tbkServiceConfiguration.J32Etalon,
                J41Etalon = _tbkServiceConfiguration.J41Etalon,
                J42Etalon = _tbkServiceConfiguration.J42Etalon,
                J51Etalon = _tbkServiceConfiguration.J51Etalon,
                J52Etalon = _tbkServiceConfiguration.J52Etalon,
                EtalonsJ = _tbkServiceConfiguration.EtalonsJ,
            };
        }

        /// <summary>
        /// Asks the termo calibration, then the pressure calibration, then the project tree whether
        /// each can close. The first one that refuses stops the sequence with false, and the later
        /// ones are not asked. A null calibration view model counts as closable, but the tree must
        /// be set.
        /// </summary>
        internal bool Close()
        {
            if (CalibrationControlViewModel != null && !CalibrationControlViewModel.Close())
            {
                return false;
            }
            if (PressureCalibrationViewModel != null && !PressureCalibrationViewModel.Close())
            {
                return false;
            }
            if (!ProjectTreeViewModel.Close())
            {
                return false;
            }
            return true;
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Both singletons are fetched as field initializers, so they exist before any constructor
        /// body runs, including InitUserFilterLevel and the access-change subscription.
        /// </summary>
        private readonly TbkDeviceAccessManager _tbkDeviceAccessManager = TbkDeviceAccessManager.GetInstance();
        private readonly TbkServiceConfiguration _tbkServiceConfiguration = TbkServiceConfiguration.GetInstance();
        private readonly DeviceContext _deviceContext;

        private ProjectTreeViewModel _projectTreeViewModel;

        private bool _isStateRefresh;

        /// <summary>
        /// Clears whichever calibration view models exist; they stay assigned afterwards.
        /// </summary>
        internal void ClearCallibration()
        {
            if (CalibrationControlViewModel != null)
            {
                CalibrationControlViewModel.Clear();
            }
            if (PressureCalibrationViewModel != null)
            {
                PressureCalibrationViewModel.Clear();
            }
        }

        /// <summary>
        /// The module name is read as a hexadecimal number: "8012" gives 0x8012 = 32786 and "90AB"
        /// gives 37035. A non-hex or empty name raises FormatException and falls back to 0x8001 =
        /// 32769. A null name, or one too large for an int, throws other exceptions that are not
        /// caught here.
        /// </summary>
        public void SetCalibration(DeviceContext deviceContext, IDataTransfer dataTransfer, string ModulName)
        {
            int ModuleIdentifier;
            try
            {
                ModuleIdentifier = int.Parse(ModulName, NumberStyles.HexNumber);
            }
            catch (FormatException)
            {
                ModuleIdentifier = 0x8001;
            }

            // Each call replaces both view models with new ones built on fresh configs, then
            // raises their change notifications so the bindings pick them up.
            CalibrationControlViewModel = new CalibrationControlViewModel(deviceContext, dataTransfer, GetTermoCalibrationConfig(ModuleIdentifier));
            PressureCalibrationViewModel = new PressureCalibrationViewModel(deviceContext, dataTransfer, GetPressureCalibrationConfig(ModuleIdentifier));
            OnPropertyChanged(nameof(CalibrationControlViewModel));
            OnPropertyChanged(nameof(PressureCalibrationViewModel));
            // Task.Run keeps the settings read off the UI thread; it runs once the calibration
            // view models exist.
            if (TbkDeviceAccessManager.GetInstance().CurrentAccessType == Base.Tool.ProjectInterfaces.Enums.ParamAccessType.Factory)
            {
                // Saved settings are loaded only when the device is at Factory level; at other
                // levels LoadCalibrationSettings is not called.
                Task.Run(LoadCalibrationSettings);
            }
        }
    }
}
