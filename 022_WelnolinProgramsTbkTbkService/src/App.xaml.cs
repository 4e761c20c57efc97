/*
 * Sets up the WPF application at startup and routes each unhandled exception it hooks to
 * NLogDebug. OnStartup registers code-page encodings and the config path before base startup, then
 * hooks four exception sources. Each handler passes the exception and a source label to
 * LogUnhandledException, which builds the message and writes it.
 */
using Welnolin.Common;
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows;

namespace Welnolin.Programs.Tbk.TbkService
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // What .NET Framework gave the program on its own: windows-1251 for the BD files, and
            // the program's config (shipped beside it as TbkService.exe.config) for LogsHelper.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", Path.Combine(AppContext.BaseDirectory, "TbkService.exe.config"));
            base.OnStartup(e);
            // Handlers are hooked after base.OnStartup, so anything thrown before this point does
            // not go through them.
            this.SetupExceptionHandling();
        }

        private void SetupExceptionHandling()
        {
            AppDomain.CurrentDomain.UnhandledException += (s, e) =>
                LogUnhandledException((Exception)e.ExceptionObject, "AppDomain.CurrentDomain.UnhandledException");

            this.Dispatcher.UnhandledException += (s, e) =>
            {
                LogUnhandledException(e.Exception, "Dispatcher.UnhandledException");
                // Marking the exception handled keeps the dispatcher running instead of ending the
                // application.
                e.Handled = true;
            };

            Current.DispatcherUnhandledException += (s, e) =>
            {
                LogUnhandledException(e.Exception, "Application.Current.DispatcherUnhandledException");
                e.Handled = true;
            };

            TaskScheduler.UnobservedTaskException += (s, e) =>
            {
                LogUnhandledException(e.Exception, "TaskScheduler.UnobservedTaskException");
                // SetObserved stops the task scheduler from escalating the unobserved exception.
                e.SetObserved();
            };
        }

        /// <summary>
        /// The message starts as a fallback naming only the source. If reading the assembly name
        /// throws, the catch logs that failure and returns, yet the finally block still runs, so
        /// the original exception is written with the fallback text.
        /// </summary>
        private void LogUnhandledException(Exception exception, string source)
        {
            string message = $"Unhandled exception ({source})";
            try
            {
                AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();
                message = $"Unhandled exception in {assemblyName.Name} v{assemblyName.Version}, source:{source}. ";
            }
            catch (Exception ex)
            {
                NLogDebug.WriteLine($"Exception in LogUnhandledException" + ex?.ToString() + Environment.NewLine
                                   + ex.StackTrace);
                return;
            }
            finally
            {
                NLogDebug.WriteLine(message + exception?.ToString() + Environment.NewLine +
                                          exception.StackTrace);
            }
        }
    }
}
