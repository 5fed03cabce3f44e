/*
 * Wraps a Task delegate so it can serve as a thread's start method, recording start and finish
 * times and the boolean result. The exception-safe variants also record a caught exception or an
 * interruption. ThreadProcessor creates these objects, runs DoTask on new threads and, through
 * GetReport, later reads Result, WasAborted, Exception and the times. The fields are written on
 * the worker thread without locking; ThreadProcessView asks for the report only once IsFinished is
 * true. AfterTerminatedThreadTask runs its task only after another thread has ended.
 */
using System;
using System.Threading;

namespace TALBERO.Threading
{
    abstract class BaseThreadTask
    {
        protected internal Task task;
        protected internal Report report;
        protected internal bool result;
        protected internal bool aborted;
        protected internal DateTime startTime;
        protected internal DateTime finishTime;

        internal abstract void DoTask();

        internal BaseThreadTask (Task aTask, Report aReport)
        {
            task = aTask;
            report = aReport;
        }

        internal Task Task
        {
            get
            {
                return task;
            }
        }

        internal Report Report
        {
            get
            {
                return report;
            }
        }

        internal bool Result
        {
            get
            {
                return result;
            }
        }

        internal bool WasAborted
        {
            get
            {
                return aborted;
            }
        }

        internal DateTime StartTime
        {
            get
            {
                return startTime;
            }
        }

        internal DateTime FinishTime
        {
            get
            {
                return finishTime;
            }
        }
    }

    class SimpleThreadTask : BaseThreadTask
    {
        internal override void DoTask()
        {
            startTime = DateTime.Now;
            // With a null Task, result stays false and the start and finish times are almost the
            // same, so the report shows a failed, near-zero-length run.
            if (Task != null)
            {
                result = Task();
            }
            finishTime = DateTime.Now;
        }

        internal SimpleThreadTask(Task aTask, Report aReport) :
            base(aTask, aReport)
        {
        }

    }

    class ExceptionSafeThreadTask : BaseThreadTask
    {
        protected internal Exception exception;

        internal override void DoTask()
        {
            startTime = DateTime.Now;
            if (Task != null)
            {
                try
                {
                    result = Task();
                }
                catch (ThreadInterruptedException)
                {
                    aborted = true;
                }
                catch (Exception ex)
                {
                    // The exception is stored, not rethrown, so the thread ends normally and
                    // GetReport can list it; result keeps its default of false.
                    exception = ex;
                }
            }
            // The finish time is set after either catch, so a failed or interrupted run still has
            // a duration.
            finishTime = DateTime.Now;
        }

        internal Exception Exception {
            get {
                return exception;
            }
        }

        internal ExceptionSafeThreadTask(Task aTask, Report aReport) :
            base(aTask, aReport)
        {
        }
    }

    class AfterTerminatedThreadTask : ExceptionSafeThreadTask
    {

        protected internal Thread threadToWait;

        internal override void DoTask()
        {
            try
            {
                // Blocks until the watched task thread ends, so the after step never overlaps the
                // main task. If Join throws, the exception is stored and base.DoTask still runs;
                // an exception from the task itself then overwrites it. Start time is set inside
                // base.DoTask, so the waiting time is not counted.
                threadToWait.Join();
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            base.DoTask();
        }

        internal AfterTerminatedThreadTask(Task aTask, Report aReport, Thread wait) :
            base(aTask, aReport)
        {
            threadToWait = wait;
        }
    }
}
