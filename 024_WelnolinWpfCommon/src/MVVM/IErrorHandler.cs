using System;

namespace Welnolin.WpfCommon.MVVM
{
    /// <summary>
    /// Receives the exceptions of commands that run without being awaited.
    /// </summary>
    public interface IErrorHandler
    {
        void HandleError(Exception ex);
    }
}
