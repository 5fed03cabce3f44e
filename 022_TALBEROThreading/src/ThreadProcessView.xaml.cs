/*
 * Progress window that polls a status provider and a ThreadProcessor every 200 ms on its own
 * dispatcher. It shows elapsed and estimated remaining time, the percent, the current operation,
 * and cancel and kill buttons. Cancel only sets the shared cancel flag, which the task has to
 * check; Kill asks for confirmation and then interrupts the task thread. The window refuses to
 * close while the processor's threads are alive or the kill dialog is open. Once a timer tick
 * finds IsFinished true, it shows the report if that was requested and closes the window.
 */
using System;
using System.Threading;
using System.Globalization;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace TALBERO.Threading
{
    /// <summary>
    /// Interaction logic for ThreadProcessView.xaml
    /// </summary>
    public partial class ThreadProcessView : Window
    {
        #region FIELDS

        private IProcessStatusProvider statusProvider;
        private ThreadProcessor threadProcessor;
        private DispatcherTimer progressTimer;
        private DateTime startTime;
        private DateTime lastUpdated;
        private bool showReportOnFinish;
        /// <summary>
        /// True while the kill confirmation dialog is open; the tick handler then closes the dialog
        /// instead of the window, and Window_Closing blocks closing.
        /// </summary>
        private bool abortWaiting;
        private AbortConfirmView abortWaitingDialog;

        #endregion

        #region INTERNALS

        private void ShowCurrentStatus()
        {
            ShowTime();

            if (statusProvider == null || statusProvider.Status == null )
            {
                ShowUnknownStatus();
                return;
            }

            // The status is redrawn only after a change since the last draw, while ShowTime above
            // refreshes the times on every tick.
            if (!statusProvider.Status.IsUpdated)
            {
                lastUpdated = DateTime.Now;
                ShowStatus(statusProvider.Status);
                statusProvider.Status.IsUpdated = true;
            }

        }

        private void ShowTime()
        {
            DateTime now = DateTime.Now;
            TimeSpan timeSpent = now - startTime;
            string spentText = ThreadingResources.TimeSpent + ": " + ThreadProcessor.TimeToString(timeSpent);
            string leftText = string.Empty;
            // Current of 0 would divide by zero below, and no estimate is shown once cancelling
            // has started.
            if (statusProvider != null && statusProvider.Status != null && statusProvider.Status.Current != 0 &&
                !statusProvider.Status.IsCanceled)
            {
                timeSpent = statusProvider.Status.CurrentSetTime - startTime;
                // Example: Current 25 of 100 was reached 30 s after start and set 5 s ago, so 30 s
                // × 75 / 25 = 90 s, minus the 5 s gives 85 s left.
                TimeSpan timeLeft = TimeSpan.FromMilliseconds(timeSpent.TotalMilliseconds * (statusProvider.Status.MaxValue -
                    statusProvider.Status.Current) / statusProvider.Status.Current);
                timeLeft -= (now - statusProvider.Status.CurrentSetTime);
                string durationString = ThreadProcessor.TimeToString(timeLeft);
                // TimeToString returns empty for spans under a second and for negative spans, so
                // the time-left label is then blank.
                if (!string.IsNullOrEmpty(durationString))
                {
                    leftText = ThreadingResources.TimeLeft + ": " + durationString;
                }
            }
            labelTimeSpent.Content = spentText;
            labelTimeLeft.Content = leftText;
        }

        private void ShowStatus(ProcessStatus processStatus)
        {
            labelTaskName.Content = processStatus.Process;

            if (processStatus.Current >= 0)
            {
                // Computed in floating point, so 1 of 3 shows 33.3% and the bar gets 33.
                double d = (processStatus.Current / (double)processStatus.MaxValue) * 100.0;
                labelPercent.Content = d.ToString("F1", CultureInfo.CurrentCulture) + "%";
                progressBarProgress.Value = (int)d;
            } else
            {
                labelPercent.Content = ThreadingResources.UnknownPercent;
                progressBarProgress.Value = 100.0;
            }

            if (!processStatus.CanBeCanceled)
            {
                buttonCancel.Visibility = Visibility.Collapsed;
            }
            else
            {
                buttonCancel.Visibility = Visibility.Visible;
            }
            buttonCancel.IsEnabled = processStatus.CanBeCanceled && !processStatus.IsCanceled;

            // While cancelling, a suffix is added and the animation repeats forever. Otherwise it
            // plays once, and only when the operation text really changed.
            if (processStatus.IsCanceled)
            {
                string operText = processStatus.CurrentOperation;
                operText += " (" + ThreadingResources.Cancelling + "...)";
                labelCurrentOperation.Content = operText;
                operationAnimation.RepeatBehavior = RepeatBehavior.Forever;
                beginStoryboard.Storyboard.Begin();

            }
            else
            {
                if ((labelCurrentOperation.Content as string) != processStatus.CurrentOperation)
                {
                    labelCurrentOperation.Content = processStatus.CurrentOperation;
                    operationAnimation.RepeatBehavior = new RepeatBehavior(1);
                    beginStoryboard.Storyboard.Begin();
                }
            }
        }

        private void ShowUnknownStatus()
        {
            // The window thread is named after the task by UIThreadProcessor, so the task name
            // still appears without a status.
            labelTaskName.Content = Thread.CurrentThread.Name;
            labelCurrentOperation.Content = ThreadingResources.UnknownOperation;
            progressBarProgress.Value = 100.0;
            labelPercent.Content = ThreadingResources.UnknownPercent;
            buttonCancel.IsEnabled = false;
            buttonCancel.Visibility = Visibility.Collapsed;
        }

        #endregion

        #region LIFECYCLE

        public ThreadProcessView(ThreadProcessor processor, IProcessStatusProvider provider, bool showReport = true)
        {
            startTime = DateTime.Now;
            showReportOnFinish = showReport;
            abortWaiting = false;
            InitializeComponent();

            threadProcessor = processor;
            statusProvider = provider;
            // Draws once before the timer starts, so the first 200 ms do not show empty labels.
            ShowCurrentStatus();
            // A DispatcherTimer created here ticks on this window's dispatcher, so the handler can
            // touch controls directly.
            progressTimer = new DispatcherTimer();
            progressTimer.Interval = TimeSpan.FromMilliseconds(200);
            progressTimer.Tick += OnProgressTimer_Tick;
            progressTimer.IsEnabled = true;
        }

        private void OnProgressTimer_Tick(object sender, EventArgs e)
        {

            ShowCurrentStatus();
            if (threadProcessor != null && threadProcessor.IsFinished)
            {
                // If the task ends while the kill dialog is open, closing the dialog with true
                // lets buttonKill_Click see IsFinished and return without interrupting; a later
                // tick then closes the window.
                if (abortWaiting)
                {
                    if (abortWaitingDialog != null)
                    {
                        abortWaitingDialog.DialogResult = true;
                    }
                    return;
                }
                bool wasCanceled = statusProvider != null && statusProvider.Status != null && statusProvider.Status.IsCanceled;
                if (showReportOnFinish)
                {
                    UIThreadProcessor.ShowThreadReport(threadProcessor, wasCanceled);
                }
                // Window_Closing lets this through because IsFinished is true and abortWaiting is
                // false.
                Close();
            }
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            if (statusProvider != null && statusProvider.Status != null)
            {
                buttonCancel.IsEnabled = false;
                // Only the shared flag is set; the task keeps running until its own code checks
                // IsCanceled.
                statusProvider.Status.IsCanceled = true;
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (threadProcessor != null && threadProcessor.Thread != null)
            {
                // Closing, also from the title bar, is refused while either processor thread is
                // alive or the kill dialog is open. Without a started thread, closing is always
                // allowed.
                e.Cancel = !threadProcessor.IsFinished || abortWaiting;
            }
        }

        private void buttonKill_Click(object sender, RoutedEventArgs e)
        {
            if (threadProcessor != null && threadProcessor.Thread != null)
            {
                abortWaiting = true;
                abortWaitingDialog = new AbortConfirmView();
                // ShowDialog blocks this handler, but its nested message loop keeps the progress
                // timer ticking.
                bool? res = abortWaitingDialog.ShowDialog();
                abortWaitingDialog = null;
                abortWaiting = false;
                if (threadProcessor.IsFinished)
                {
                    return; // Thread already finished
                }

                // ShowDialog returns false when the dialog is closed without OK, and nothing is
                // then interrupted.
                if (res.Value) // Abort request confirmed
                {
                    buttonCancel.IsEnabled = false;
                    buttonKill.IsEnabled = false;
                    // The interrupt only takes effect when the task blocks in a wait, sleep or
                    // join, and the window stays open until the thread ends.
                    threadProcessor.AbortTask();
                }
            }
        }

        #endregion

        private void labelCurrentOperation_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
