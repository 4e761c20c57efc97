using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using Welnolin.Common;

namespace Welnolin.Programs.Tbk.TbkDispatcher
{
    /// <summary>
    /// Start of TbkDispatcher: what .NET Framework did for the program (windows-1251 for the BD
    /// files, the program's config for LogsHelper) and logging of unhandled exceptions; then
    /// MainWindow (StartupUri).
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", Path.Combine(AppContext.BaseDirectory, "TbkDispatcher.dll.config"));
            base.OnStartup(e);
            SetupExceptionHandling();
        }

        private void SetupExceptionHandling()
        {
            AppDomain.CurrentDomain.UnhandledException += (s, e) =>
                LogUnhandledException((Exception)e.ExceptionObject, "AppDomain.CurrentDomain.UnhandledException");

            DispatcherUnhandledException += (s, e) =>
            {
                LogUnhandledException(e.Exception, "Application.Current.DispatcherUnhandledException");
                e.Handled = true;
            };

            TaskScheduler.UnobservedTaskException += (s, e) =>
            {
                LogUnhandledException(e.Exception, "TaskScheduler.UnobservedTaskException");
                e.SetObserved();
            };
        }

        private static void LogUnhandledException(Exception exception, string source)
        {
            AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();
            NLogDebug.WriteLine($"Unhandled exception in {assemblyName.Name} v{assemblyName.Version}, source:{source}. " +
                                exception + Environment.NewLine + exception?.StackTrace);
        }
    }
}
