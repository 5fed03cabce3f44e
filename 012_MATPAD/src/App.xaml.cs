using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;

namespace MATPAD
{
    public partial class App : Application
    {
        /// <summary>
        /// Marks every unhandled UI-thread exception as handled, so the application keeps running,
        /// and writes the error to the trace log.
        /// </summary>
        public static void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Trace.TraceError("Unhandled UI-thread exception: {0}", e.Exception);
            e.Handled = true;
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(OnDispatcherUnhandledException);
        }
    }
}
