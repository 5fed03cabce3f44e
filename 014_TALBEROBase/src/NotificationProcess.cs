/*
 * Base for a long-running operation that reports progress to bound listeners: subclasses supply a
 * step estimate and the work itself. Run resets progress, calls the estimate and then the work,
 * and turns any exception into a logged false result. Every change to Current or MaxValue raises a
 * Percent notification. Cancellation is only a flag that the work must poll, and AfterRun calls
 * the follow-up hook only when that flag is unset.
 */
using Infralution.Localization.Wpf;
using System;
using System.Linq.Expressions;
using System.Threading;

namespace TALBERO.Base
{
    public abstract class NotificationProcess : NotificationObject
    {
        protected abstract bool DoRun();
        protected abstract int EstimateMaxStepsCount();
        protected NotificationProcess(string processName)
            : this()
        {
            this.processName = processName;
        }
        protected NotificationProcess()
        {
        }

        private int max;
        protected int MaxValue
        {
            get { return max; }
            set
            {
                if (max != value)
                {
                    max = value;
                    RaisePropertyChanged(() => Percent);
                }
            }
        }

        private string processName;
        public string ProcessName { get { return processName; } }


        private int current;
        protected int Current {
            get { return current; }
            set
            {
                // A value above MaxValue is dropped whole, not clamped: with Current 9 and
                // MaxValue 10, IncrementStep(2) leaves Current at 9.
                if (current != value && value <= MaxValue)
                {
                    current = value;
                    RaisePropertyChanged(() => Percent);
                }
            }
        }
        protected void IncrementStep()
        {
            Current += 1;
        }
        protected void IncrementStep(int count)
        {
            Current += count;
        }
        public int Percent{
            get
            {
                if (MaxValue == 0) {
                    return 0;
                }
                if(Current>=MaxValue){
                    return 100;
                }
                // Integer division rounds down, so Current 3 of MaxValue 8 gives 300 / 8 = 37.
                return Convert.ToInt32(Current * 100 / MaxValue);
            }
        }

        private string currentOperation;
        public string CurrentOperation {
            get { return currentOperation; }
            set
            {
                if (currentOperation != value)
                {
                    currentOperation = value;
                    RaisePropertyChanged(() => CurrentOperation);
                }
            }
        }


        bool cancelled;
        public bool IsCanceled 
        {
            get { return cancelled; }
        }
        /// <summary>
        /// Only sets the flag; DoRun must check IsCanceled to stop early.
        /// </summary>
        public void Cancel()
        {
            cancelled = true;
        }

        public string Report { get; set; }

        public bool Run()
        {
            // The worker thread takes the application's UI culture so any text it produces is
            // localized the same way.
            Thread.CurrentThread.CurrentUICulture = CultureManager.UICulture;
            IsRunning = true;
            bool result = false;

            try
            {
                // Progress is reset before the new estimate is applied, so a previous run's
                // position is not kept.
                Current = 0;
                MaxValue = EstimateMaxStepsCount();

                result = DoRun();
            }
            catch(Exception ex)
            {
                Logger.WriteException(ex);
                result = false;
            }

            // Reached after both success and a caught exception, so IsRunning is cleared either
            // way.
            IsRunning = false;
            return result;
        }

        public bool IsRunning { get; private set; }

        public void AfterRun()
        {
            if (!IsCanceled)
            {
                IsRunning = true;
                DoAfterRun();
                IsRunning = false;
            }
        }
        protected virtual void DoAfterRun()
        {
        }

        /// <summary>
        /// Lets subclass work abort by throwing CancelLongProcessException; because Run catches
        /// every exception, such an abort ends with a logged false result.
        /// </summary>
        public static void RaiseCancelException()
        {
            throw new CancelLongProcessException();

        }
    }
}
