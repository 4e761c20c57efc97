/*
 * Settings window over a SettingsViewModel. When the view model raises OnSave, the form re-raises
 * OnSettingsSave and closes itself. Two buttons fill the database file path and the configuration
 * folder path through system dialogs. On closing with unsaved changes, it asks whether to save;
 * answering yes runs the save command, and the window stays open only if the form is then invalid.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Welnolin.Base.Dispatcher.ViewModels.ViewModels;
using Welnolin.WpfCommon.MVVM;

namespace Welnolin.Base.Dispatcher.Views
{
    /// <summary>
    /// Interaction logic for SettingsForm.xaml
    /// </summary>
    public partial class SettingsForm : Window
    {
        /// <summary>
        /// Конструктор формы.
        /// </summary>
        /// <param name="settingsViewModel">Объект ViewModel.</param>
        public SettingsForm(SettingsViewModel settingsViewModel)
        {
            InitializeComponent();
            SettingsViewModel = settingsViewModel;
            // The lambda discards the view model's event args and forwards only the sender.
            SettingsViewModel.OnSave += (s, args) => { OnSave(s); };
            DataContext = SettingsViewModel;
        }

        /// <summary>
        /// ViewModel формы.
        /// </summary>
        public SettingsViewModel SettingsViewModel { get; }
        
        /// <summary>
        /// Событие сохранения настроек.
        /// </summary>
        public event EventHandler OnSettingsSave;
        
        /// <summary>
        /// Обработчик события сохранения настроек.
        /// </summary>
        private void OnSave(object sender)
        {
            // Subscribers are notified before the window closes.
            OnSettingsSave?.Invoke(this, new EventArgs());

            // In WPF, calling Close while the window is already closing throws, so if OnSave fires
            // during closing, the exception is swallowed and the ongoing close continues.
            try
            {
                Close();
            }
            catch
            {
                // ignored
            }
        }
        
        private void btnBDTbkPathFolderDialog_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog { Filter = "База данных (*.db)|*.db|Все файлы (*.*)|*.*" };
            if (dialog.ShowDialog(this) == true) SettingsViewModel.BdTbkPath = dialog.FileName;
        }

        private void btnBDTbkConfigurationPathFolderDialog_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.OpenFolderDialog();
            if (dialog.ShowDialog(this) == true) SettingsViewModel.ConfigurationBdTbkPath = dialog.FolderName;
        }

        /// <summary>
        /// Обработчик события закрытия окна.
        /// </summary>
        private void Window_OnClosing(object sender, CancelEventArgs e)
        {
            if (SettingsViewModel == null) return;

            // Moving logical focus to the save button lets a text box that still holds focus give
            // up focus and commit its bound value before IsFormChanged is checked.
            FocusManager.SetFocusedElement(FocusManager.GetFocusScope(gr_BottomGrid), bt_SaveButton);

            if (!SettingsViewModel.IsFormChanged())
            {
                e.Cancel = false;
                return;
            }

            if (MessageBox.Show("Вы хотите сохранить изменения перед закрытием?",
                    "Предупреждение", MessageBoxButton.YesNo, MessageBoxImage.Question) ==
                MessageBoxResult.No)
            {
                e.Cancel = false;
                return;
            }

            // After the save attempt, a valid form lets the close proceed, while an invalid one
            // cancels it so the user can correct the fields.
            SettingsViewModel.ExecuteSaveCommand(null);
            if (SettingsViewModel.IsFormValid)
            {
                e.Cancel = false;
                return;
            }

            e.Cancel = true;
        }
    }
}
