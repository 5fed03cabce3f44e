using System;

namespace TALBERO.Base
{
    /// <summary>
    /// Represents the status class for running processes.
    /// </summary>
    public class ProcessStatus
    {
        #region Private fields

        /// <summary>
        /// Maximum value, that determines the achievement of the status of 100%.
        /// </summary>
        private int max;

        /// <summary>
        /// Current value.
        /// </summary>
        private int current;

        /// <summary>
        /// Process name.
        /// </summary>
        private string process;

        /// <summary>
        /// Name of the current operation.
        /// </summary>
        private string currentOperation;

        /// <summary>
        /// Flag of updating status information.
        /// </summary>
        private bool updated;

        /// <summary>
        /// Whether the possibility of cancelling the current operation.
        /// </summary>
        private bool canBeCanceled = true;

        /// <summary>
        /// Flag to cancel operation.
        /// </summary>
        private bool cancelled;

        /// <summary>
        /// Time setting the current counter value.
        /// </summary>
        private DateTime currentSetTime;
        #endregion

        #region Constructors and destructor

        /// <summary>
        /// Initializes a new instance of the ProcessStatus class.
        /// </summary>
        /// <param name="canCancel">Whether the possibility of cancelling the current operation.</param>
        /// <param name="max">Maximum value, that determines the achievement of the status of 100%.</param>
        /// <param name="processName">Process name.</param>
        public ProcessStatus(bool canCancel, int max, string processName)
        {
            // A maximum of zero or below marks the progress as indeterminate, and Current starts
            // at -1.
            this.max = max;
            this.canBeCanceled = canCancel;
            this.process = processName;
            if (this.max <= 0)
            {
                this.current = -1;
            }

            // Taken from local time, so it can jump when the system clock changes.
            this.currentSetTime = DateTime.Now;
        }

        /// <summary>
        /// Initializes a new instance of the ProcessStatus class.
        /// </summary>
        public ProcessStatus()
        {
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets a maximum value, that determines the achievement of the status of 100%.
        /// </summary>
        public int MaxValue
        {
            get
            {
                return this.max;
            }

            set
            {
                if (this.max != value)
                {
                    this.max = value;
                }
            }
        }

        /// <summary>
        /// Gets whether the possibility of cancelling the current operation.
        /// </summary>
        public bool CanBeCanceled
        {
            get
            {
                return this.canBeCanceled;
            }
        }

        /// <summary>
        /// Gets the process name.
        /// </summary>
        public string Process
        {
            get
            {
                return this.process;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Gets or sets the current value.
        /// </summary>
        public int Current
        {
            get
            {
                return this.current;
            }

            set
            {
                // Setting the same value keeps the timestamp and the updated flag as they are.
                if (this.current != value)
                {
                    this.currentSetTime = DateTime.Now;
                    this.current = value;
                    // Any change clears the updated flag, which internal code reads through
                    // IsUpdated.
                    this.updated = false;
                }
            }
        }

        /// <summary>
        /// Gets the percent from current value to maximum value.
        /// </summary>
        public int Percent
        {
            get
            {
                // A non-positive maximum gives 0 percent rather than a division by zero.
                if (MaxValue <= 0)
                {
                    return 0;
                }
                else
                {
                    // Uses integer arithmetic, so the result is truncated. For example, 1 of 3
                    // gives 33. Current * 100 overflows when Current is above about 21 million.
                    // The result is not clamped, so it can fall below 0 or go above 100.
                    return Convert.ToInt32((Current * 100) / MaxValue);
                }
            }
        }

        /// <summary>
        /// Gets the time setting the current counter value.
        /// </summary>
        public DateTime CurrentSetTime
        {
            get
            {
                return this.currentSetTime;
            }
        }

        /// <summary>
        /// Gets or sets a name of the current operation.
        /// </summary>
        public string CurrentOperation
        {
            get
            {
                return this.currentOperation;
            }

            set
            {
                if (this.currentOperation != value)
                {
                    this.currentOperation = value;
                    this.updated = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the operation is canceled.
        /// </summary>
        public bool IsCanceled
        {
            get
            {
                return this.cancelled;
            }

            // Cancellation is one-way. False is ignored, and so is any assignment when
            // CanBeCanceled is false.
            set
            {
                if (this.CanBeCanceled)
                {
                    if (value)
                    {
                        this.cancelled = value;
                        this.updated = false;
                    }
                }
            }
        }

        /// <summary>
        /// Cancels the current operation.
        /// </summary>
        public void Cancel()
        {
            this.IsCanceled = true;
        }

        /// <summary>
        /// Gets or sets whether the status is updated.
        /// </summary>
        internal bool IsUpdated
        {
            // Internal handshake flag. Setters clear it, and the consumer sets it after reading
            // the status.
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
