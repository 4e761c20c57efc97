// STAND-IN for Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog (package not served):
// the members 034 ProjectManager calls, handed on to WPF's Microsoft.Win32.OpenFileDialog.
namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None, Ok, Cancel
    }

    public class CommonOpenFileDialog
    {
        public string InitialDirectory { get; set; }

        public string FileName { get; set; }

        public CommonFileDialogResult ShowDialog()
        {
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
