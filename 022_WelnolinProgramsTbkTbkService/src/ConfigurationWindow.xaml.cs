/*
 * Lets a user edit the shared service configuration in a window whose XAML bindings read and write
 * that object directly. Three buttons open folder pickers that overwrite a path setting only when
 * the user confirms. Numeric text boxes block any typed character that is not a digit.
 */
using Welnolin.Common;
using Welnolin.Programs.Tbk.TbkService.Configuration;
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;

namespace Welnolin.Programs.Tbk.TbkService
{
    public partial class ConfigurationWindow : Window
    {
        /// <summary>
        /// The one shared configuration instance, so every change made here is visible to any other
        /// code holding it; this class never saves or copies it.
        /// </summary>
        readonly TbkServiceConfiguration tbkServiceConfiguration = TbkServiceConfiguration.GetInstance();
        public ConfigurationWindow()
        {
            InitializeComponent();
            DataContext = tbkServiceConfiguration;
        }

        private void btnBDTbkPathFolderDialog_Click(object sender, RoutedEventArgs e)
        {
            CommonOpenFileDialog folderDialog = new CommonOpenFileDialog();
            folderDialog.IsFolderPicker = true;

            // Starts from the raw configured value, so if GetFullPath throws, the dialog still
            // opens there and the failure is only logged when LogsRequired is set.
            string dir = tbkServiceConfiguration.BDTbkPath;
            try
            {
                dir = System.IO.Path.GetFullPath(tbkServiceConfiguration.BDTbkPath);
                if (tbkServiceConfiguration.LogsRequired) NLogDebug.Write($"Absolute path to bdTbk: {dir}");
            }
            catch (Exception x)
            {
                if (tbkServiceConfiguration.LogsRequired) NLogDebug.Write($"{x.Message}");
                if (tbkServiceConfiguration.LogsRequired) NLogDebug.Write($"{x.StackTrace}");
            }

            folderDialog.InitialDirectory = dir;
            folderDialog.AllowNonFileSystemItems = true;
            // Cancelling the dialog leaves the stored path unchanged.
            if (folderDialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                tbkServiceConfiguration.BDTbkPath = folderDialog.FileName;
            }
        }

        private void btnCalibrationIniPathFolderDialog_Click(object sender, RoutedEventArgs e)
        {
            CommonOpenFileDialog folderDialog = new CommonOpenFileDialog();
            folderDialog.IsFolderPicker = true;

            // Unlike the database path, this one is passed to the dialog as stored, without
            // resolving a relative path first.
            folderDialog.InitialDirectory = tbkServiceConfiguration.CalibrationIniPath;
            if (folderDialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                tbkServiceConfiguration.CalibrationIniPath = folderDialog.FileName;
            }
        }

        private void btnProjectPathFolderDialog_Click(object sender, RoutedEventArgs e)
        {
            CommonOpenFileDialog folderDialog = new CommonOpenFileDialog();
            folderDialog.IsFolderPicker = true;

            folderDialog.InitialDirectory = tbkServiceConfiguration.ProjectPath;
            if (folderDialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                tbkServiceConfiguration.ProjectPath = folderDialog.FileName;
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // Any non-digit character matches, which marks the input handled and drops it: "7" is
            // accepted, while "7a" or "-" is blocked.
            Regex regex = new Regex("[^0-9]+"); //regex that matches disallowed text
            e.Handled = regex.IsMatch(e.Text);
        }
    }
}
