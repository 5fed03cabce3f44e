/*
 * Runs a task on a named thread. An optional before step runs first, synchronously on the caller's
 * thread, and an optional after step runs on a second thread that waits for the first to end.
 * IsFinished is true when neither thread is alive, and AbortTask interrupts the task thread.
 * GetReport builds a text summary from the task's result, times, flags, report delegate and the
 * exceptions caught in the before step, the task and the after step. A second SafeExecute call
 * replaces the stored threads and tasks.
 */
using System;
using System.Threading;
using System.Globalization;

namespace TALBERO.Threading
{
    public class ThreadProcessor
    {
        private Thread thread;
        private Thread afterThread;
        private BaseThreadTask threadTask;
        private BaseThreadTask afterTask;
        /// <summary>
        /// Holds only an exception from the before step.
        /// </summary>
        private Exception exception;

        public void SafeExecute(Task aTask, Report aReport, string taskName, Task before, Task after)
        {
            if (before != null)
            {
                try
                {
                    // The before step's result is ignored, and its exception is recorded while the
                    // task still starts.
                    before();
                }
                catch (Exception ex)
                {
                    exception = ex;
                }
            }
            threadTask = new ExceptionSafeThreadTask(aTask, aReport);
            thread = new Thread(threadTask.DoTask);
            thread.Name = taskName;
            thread.Start();

            if (after != null)
            {
                // The after step gets no report delegate; only its exception reaches GetReport.
                afterTask = new AfterTerminatedThreadTask(after, null, thread);
                afterThread = new Thread(afterTask.DoTask);
                afterThread.Start();
            }
        }

        public Thread Thread
        {
            get
            {
                return thread;
            }
        }

        public bool IsFinished
        {
            get
            {
                // Also true before SafeExecute has run, since both threads are then null.
                return (thread == null || !thread.IsAlive) && (afterThread == null || !afterThread.IsAlive);
            }
        }

        /// <summary>
        /// Thread.Interrupt raises ThreadInterruptedException inside a task that waits, sleeps or
        /// joins; ExceptionSafeThreadTask catches it, so the finish time is still recorded.
        /// </summary>
        public void AbortTask()
        {
            if (thread == null)
            {
                return;
            }
            if (thread.IsAlive)
            {
                thread.Interrupt();
            }
        }

        public string GetReport(bool wasCanceled)
        {
            // Stays empty when no task was ever started, so ShowThreadReport then shows nothing.
            string res = "";
            if (threadTask != null) {
                if (wasCanceled)
                {
                    res += Environment.NewLine + ThreadingResources.TaskWasCanceled;
                }
                if (threadTask.WasAborted)
                {
                    res += Environment.NewLine + ThreadingResources.TaskWasAborted;
                }
                if (threadTask.Report != null)
                {
                    // The report delegate runs on the caller of GetReport, after the task thread
                    // has ended.
                    object o = threadTask.Report();
                    if (o != null)
                    {
                        string report = o.ToString();
                        if (!String.IsNullOrEmpty(report))
                        {
                            res += Environment.NewLine + report;
                        }
                    }
                }
                if (exception != null)
                {
                    string error = ThreadingResources.ExceptionRaised;
                    res += Environment.NewLine + error + Environment.NewLine + exception.ToString();
                }
                if (threadTask is ExceptionSafeThreadTask)
                {
                    Exception ex = (threadTask as ExceptionSafeThreadTask).Exception;
                    if (ex != null)
                    {
                        string error = ThreadingResources.ExceptionRaised;
                        res += Environment.NewLine + error + Environment.NewLine + ex.ToString();
                    }
                }
                if (afterTask is ExceptionSafeThreadTask)
                {
                    Exception ex = (afterTask as ExceptionSafeThreadTask).Exception;
                    if (ex != null)
                    {
                        string error = ThreadingResources.ExceptionRaised;
                        res += Environment.NewLine + error + Environment.NewLine + ex.ToString();
                    }
                }
                string result;
                // An interrupted or failed task leaves Result false, so the report then carries
                // the ResultFalse line.
                if (threadTask.Result)
                {
                    result = ThreadingResources.ResultTrue;
                }
                else
                {
                    result = ThreadingResources.ResultFalse;
                }

                TimeSpan dur = threadTask.FinishTime - threadTask.StartTime;
                // The header is built last and put in front of the lines gathered above: task
                // name, start, end, duration, result line, then the cancel, abort, report and
                // exception lines.
                res = ThreadingResources.Task + " " + thread.Name + Environment.NewLine +
                    ThreadingResources.StartTime + " " + threadTask.StartTime + Environment.NewLine +
                    ThreadingResources.EndTime + " " + threadTask.FinishTime + Environment.NewLine +
                    ThreadingResources.Duration + " " + TimeToString(dur) + Environment.NewLine +
                    result + res ;
            }
            return res;
        }

        public static string TimeToString(TimeSpan time) {
            string durationString = "";
            // Whole days are folded into hours. When hours are shown, minutes are shown even at
            // zero: 1 h 0 min 4 s gives "1", "0" and "4" with the Hours, Minutes and Seconds
            // units. Zero seconds and milliseconds are dropped, so spans under a second return an
            // empty string; a trailing space remains.
            if (time.Hours > 0 || time.Days > 0)
            {
                int hours = time.Days * 24 + time.Hours;
                durationString += hours.ToString(CultureInfo.CurrentCulture) + " " + ThreadingResources.Hours + " ";
            }
            if (time.Minutes > 0 || !string.IsNullOrEmpty(durationString))
            {
                durationString += time.Minutes.ToString(CultureInfo.CurrentCulture) + " " + ThreadingResources.Minutes + " ";
            }
            if (time.Seconds > 0)
            {
                durationString += time.Seconds.ToString(CultureInfo.CurrentCulture) + " " + ThreadingResources.Seconds + " ";
            }
            return durationString;
        }
    }
}
