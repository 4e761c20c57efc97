using System;
using System.Windows;
using Welnolin.Base.Tool.DeviceContext.Exceptions;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.WpfCommon.MVVM;

namespace Welnolin.Programs.Tbk.TbkService.WpfTbkCommon.ErrorHandlers
{
    /// <summary>
    /// Shows why reading or writing parameters stopped; for a refused write, the parameter and
    /// the access levels.
    /// </summary>
    public class ParamWriteErrorHandler : IErrorHandler
    {
        public void HandleError(Exception ex)
        {
            string message = ex.Message;
            if (ex is ParamWriteException paramWriteException)
            {
                message = $"Нет доступа для записи параметра '{paramWriteException.ParamName}'(адрес {paramWriteException.ParamAddress}). " +
                          $"Требуется доступ: {paramWriteException.ParamWriteAccessType.GetName()}, текущий доступ: {paramWriteException.CurrentUserAccessType.GetName()}";
            }
            MessageBox.Show(message, "Ошибка обмена данными", MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }
}
