/*
 * Progress state shared between a worker, which writes it, and the progress window, which polls
 * it. It holds current and maximum counts with a derived percent, the current operation text and a
 * one-way cancel flag. Setting Current, CurrentOperation or cancel clears the internal updated
 * flag. ThreadProcessView redraws when it finds the flag clear and then sets it again, so each
 * change is drawn once. The fields are plain and unlocked, yet read and written from different
 * threads.
 */
using System;
using TALBERO.Base;

namespace TALBERO.Threading
{
    public class ProcessStatus : NotificationObject
    {
        #region FIELDS

        private int max;
        private int current;
        private string process;
        private string currentOperation;
        private bool updated;
        private bool cancelled;
        /// <summary>
        /// Readonly, so only a constructor can change it; the parameterless constructor leaves it
        /// true.
        /// </summary>
        private readonly bool canBeCanceled = true;
        private DateTime currentSetTime;

        #endregion

        #region PROPERTIES

        public int MaxValue
        {
            get
            {
                return max;
            }
            set
            {
                if (max != value)
                {
                    max = value;
                    // Only Percent is raised here, and the updated flag is left as it is, so the
                    // window shows a new maximum together with the next Current or operation
                    // change.
                    RaisePropertyChanged(() => Percent);
                }
            }
        }
        public bool CanBeCanceled
        {
            get
            {
                return canBeCanceled;
            }
        }
        public string Process
        {
            get
            {
                return process;
            }
        }
        public int Current
        {
            get
            {
                return current;
            }
            set
            {
                if (current != value)
                {
                    // This time stamp lets ThreadProcessView base its remaining-time estimate on
                    // the moment Current last changed, not on the moment of drawing.
                    currentSetTime = DateTime.Now;
                    current = value;
                    updated = false;
                    RaisePropertyChanged(() => Percent);
                }
            }
        }
        public int Percent
        {
            get
            {
                if (MaxValue <= 0)
                {
                    return 0;
                }
                // Integer division truncates: Current 7 of MaxValue 40 gives 700 / 40 = 17.
                return Convert.ToInt32((Current * 100) / MaxValue);
            }
        }
        public DateTime CurrentSetTime
        {
            get
            {
                return currentSetTime;
            }
        }
        public string CurrentOperation
        {
            get
            {
                return currentOperation;
            }
            set
            {
                if (currentOperation != value)
                {
                    currentOperation = value;
                    updated = false;
                    RaisePropertyChanged(() => CurrentOperation);
                }
            }
        }
        public bool IsCanceled
        {
            get
            {
                return cancelled;
            }
            set
            {
                if (CanBeCanceled) {
                    // Cancellation is one-way: setting false is ignored, and setting true is
                    // ignored when the status was built with canCancel false.
                    if (value)
                    {
                        cancelled = value;
                        updated = false;
                    }
                }
            }
        }

        #endregion

        #region LIFECYCLE

        public ProcessStatus(bool canCancel, int max, string processName)
        {
            this.max = max;
            canBeCanceled = canCancel;
            process = processName;
            // A maximum of zero or less means the total is unknown; Current -1 makes
            // ThreadProcessView show the unknown-percent text with a full bar.
            if (this.max <= 0)
            {
                current = -1;
            }
            currentSetTime = DateTime.Now;
        }

        public ProcessStatus()
        {
        }

        #endregion

        #region METHODS

        public void Cancel()
        {
            IsCanceled = true;
        }

        #endregion

        #region INTERNALS
        /// <summary>
        /// False means there are changes not yet drawn; ThreadProcessView sets it to true after
        /// each redraw.
        /// </summary>
        internal bool IsUpdated
        {
            get
            {
                return updated;
            }
            set
            {
                updated = value;
            }
        }

        #endregion
    }
}
