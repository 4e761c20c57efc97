// Stand-in for Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog (package not served):
// the members 034 ProjectManager and 022 ConfigurationWindow call, handed on to WPF's
// Microsoft.Win32.OpenFileDialog, or OpenFolderDialog for a folder picker.
namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        Ok, Cancel
    }

    public class CommonOpenFileDialog
    {
        public string InitialDirectory { get; set; }

        public string FileName { get; set; }

        public bool IsFolderPicker { get; set; }

        public bool AllowNonFileSystemItems { get; set; }

        public CommonFileDialogResult ShowDialog()
        {
            if (IsFolderPicker)
            {
                var folderDialog = new Microsoft.Win32.OpenFolderDialog { InitialDirectory = InitialDirectory };
                if (folderDialog.ShowDialog() == true)
                {
                    FileName = folderDialog.FolderName;
                    return CommonFileDialogResult.Ok;
                }
                return CommonFileDialogResult.Cancel;
            }
            var dialog = new Microsoft.Win32.OpenFileDialog
            {
                InitialDirectory = InitialDirectory,
                FileName = FileName
            };
            if (dialog.ShowDialog() == true)
            {
                FileName = dialog.FileName;
                return CommonFileDialogResult.Ok;
            }
            return CommonFileDialogResult.Cancel;
        }
    }
}
