/*
 * Declares the Task and Report delegates and the status-provider interface, and launches a task
 * together with a progress window. The window runs on its own STA thread with its own dispatcher
 * loop, and a report window is started the same way.
 */
using System;
using System.Threading;
using System.Windows.Threading;

namespace TALBERO.Threading
{
    public delegate object Report();

    public delegate bool Task();

    public interface IProcessStatusProvider
    {
        #region PROPERTIES

        ProcessStatus Status { get; }

        #endregion
    }

    public static class UIThreadProcessor {
        public static void ExecuteTaskSafeWithProcessView(Task aTask, Report aReport, IProcessStatusProvider provider, string taskName,
            Task before, Task after, bool wait = false, bool showReport = true)
        {
            ThreadProcessor tp = new ThreadProcessor();
            // SafeExecute runs the before step synchronously on the caller's thread and starts the
            // task thread before the window exists.
            tp.SafeExecute(aTask, aReport, taskName, before, after);
            // A separate STA thread with Dispatcher.Run keeps the window responsive whatever the
            // caller does next. The Closed handler shuts that dispatcher down, which ends
            // Dispatcher.Run and lets the thread exit.
            Thread window = new Thread(delegate()
            {
                ThreadProcessView w = new ThreadProcessView(tp, provider, showReport);
                w.Closed += delegate(object sender2, EventArgs e2)
                {
                    w.Dispatcher.InvokeShutdown();
                };
                w.Show();
                Dispatcher.Run();
            });
            window.Name = taskName;
            window.SetApartmentState(ApartmentState.STA);
            window.Start();
            // With wait true the caller blocks until the progress window closes, and
            // ThreadProcessView refuses to close while the processor's threads are alive.
            if (wait)
            {
                window.Join();
            }
        }

        private static void ShowReport(string report)
        {
            // Same own-thread pattern as the progress window, but nothing joins this thread.
            Thread t = new Thread(delegate()
            {
                ThreadReportView trv = new ThreadReportView();
                trv.Closed += delegate(object sender2, EventArgs e2)
                {
                    trv.Dispatcher.InvokeShutdown();
                };
                trv.richTextBoxReport.AppendText(report);
                trv.Show();
                Dispatcher.Run();
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }

        public static void ShowThreadReport(ThreadProcessor processor, bool wasCanceled)
        {
            if (processor == null)
            {
                return;
            }
            string report = processor.GetReport(wasCanceled);
            // GetReport returns an empty string when no task was started, so no report window
            // appears then.
            if (!String.IsNullOrEmpty(report))
            {
                ShowReport(report);
            }
        }
    }
}
