using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Welnolin.Base.Dispatcher.Configuration;
using Welnolin.Programs.Tbk.TbkDispatcher.DB;
using Welnolin.WpfCommon.MVVM;
using Welnolin.WpfCommon.Tools;

namespace Welnolin.Base.Dispatcher.ViewModels.ViewModels
{
    /// <summary>
    /// Edits the database path and the module-configuration (BD) path of TbkDispatcherConfiguration.
    /// A new database that needs migrating is migrated after the user agrees; the migration starts
    /// a new instance of the program, and OnRequestClose asks this one to close.
    /// </summary>
    public class SettingsViewModel : INotifyPropertyChanged
    {
        private readonly TbkDispatcherConfiguration _configuration = new TbkDispatcherConfiguration();
        private string _bdTbkPath;
        private string _configurationBdTbkPath;

        public SettingsViewModel()
        {
            _bdTbkPath = _configuration.BdTbkPath;
            _configurationBdTbkPath = _configuration.ConfigurationBdTbkPath;
            SaveCommand = new RelayCommand(ExecuteSaveCommand);
        }

        public event EventHandler OnSave;

        public event EventHandler OnRequestClose;

        public event PropertyChangedEventHandler PropertyChanged;

        public RelayCommand SaveCommand { get; }

        public bool IsFormValid { get; private set; } = true;

        public string BdTbkPath
        {
            get => _bdTbkPath;
            set
            {
                _bdTbkPath = value;
                OnPropertyChanged(nameof(BdTbkPath));
            }
        }

        public string ConfigurationBdTbkPath
        {
            get => _configurationBdTbkPath;
            set
            {
                _configurationBdTbkPath = value;
                OnPropertyChanged(nameof(ConfigurationBdTbkPath));
            }
        }

        public bool IsFormChanged()
        {
            return BdTbkPath != _configuration.BdTbkPath || ConfigurationBdTbkPath != _configuration.ConfigurationBdTbkPath;
        }

        /// <summary>
        /// An empty path means the default one (the database file and the "bd-tbk" folder next to
        /// the program); a path that is set must exist.
        /// </summary>
        public void ExecuteSaveCommand(object obj)
        {
            IsFormValid = (string.IsNullOrEmpty(BdTbkPath) || File.Exists(BdTbkPath)) &&
                          (string.IsNullOrEmpty(ConfigurationBdTbkPath) || Directory.Exists(ConfigurationBdTbkPath));
            if (!IsFormValid)
            {
                ShowInvalidPaths();
                return;
            }

            bool isMigrationNeeded = BdTbkPath != _configuration.BdTbkPath && !string.IsNullOrEmpty(BdTbkPath) &&
                                     new TbkDispatcherContextFactory().CreateInstance(BdTbkPath).Database.GetPendingMigrations().Any();
            if (isMigrationNeeded && !TbkDispatcherDBChecker.CheckMigrationsOnSettingsChange(BdTbkPath))
            {
                IsFormValid = false;
                return;
            }

            // The paths are stored before migrating, so the instance the migration starts uses them.
            _configuration.BdTbkPath = BdTbkPath;
            _configuration.ConfigurationBdTbkPath = ConfigurationBdTbkPath;
            OnSave?.Invoke(this, EventArgs.Empty);

            if (isMigrationNeeded && !TbkDispatcherDBChecker.CheckDatabaseOnSettingsChange(BdTbkPath))
            {
                OnRequestClose?.Invoke(this, EventArgs.Empty);
            }
        }

        private static void ShowInvalidPaths()
        {
            DialogShower.ShowError("Указанный путь не найден.");
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
