using System;
using System.Threading.Tasks;

namespace Welnolin.WpfCommon.MVVM
{
    public static class TaskUtilities
    {
        /// <summary>
        /// Awaits the task without blocking the caller; an exception goes to the handler, if any.
        /// </summary>
        public static async void FireAndForgetSafeAsync(this Task task, IErrorHandler handler = null)
        {
            try
            {
                await task;
            }
            catch (Exception ex)
            {
                handler?.HandleError(ex);
            }
        }
    }
}
