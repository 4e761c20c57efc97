using System;
using System.Windows;
using Welnolin.WpfCommon.MVVM;

namespace Welnolin.Programs.Tbk.TbkService.WpfTbkCommon.ErrorHandlers
{
    /// <summary>
    /// Shows why an exchange of a project with the device stopped.
    /// </summary>
    public class ExportErrorHandler : IErrorHandler
    {
        public void HandleError(Exception ex)
        {
            MessageBox.Show(ex.Message, "Обмен данными прерван", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }
    }
}
