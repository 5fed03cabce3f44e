using System.Windows;
using System.Windows.Threading;

namespace MATPAD
{
    public partial class App : Application
    {
        /// <summary>
        /// Marks every unhandled UI-thread exception as handled, so the application keeps running
        /// and the error is not reported.
        /// </summary>
        public static void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            e.Handled = true;
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(OnDispatcherUnhandledException);
        }
    }
}
