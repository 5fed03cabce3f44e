using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Controls.Primitives;
using Microsoft.Practices.Prism.Commands;
using TALBERO.Base;

namespace TALBERO.WPF.Views
{
   /// <summary>
   /// Object for execute process in progress dialog. 
   /// </summary>
   public class LongProcessViewModel : NotificationObject
   {
      private string caption;
      private bool processCompleted;
      private bool processResultOK;
      private string processStep;
      private string resultMessage;
      private int progress;
      private BackgroundWorker backgroundWorker;
      private NotificationProcess process;
      private DateTime startTime;

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="process">Process to execute.</param>
      public LongProcessViewModel(NotificationProcess process)
      {
         this.process = process;
         CancelProcess = new DelegateCommand(OnCancelProcess);
      }

      /// <summary>
      /// Gets or sets caption of progress dialog.
      /// </summary>
      public string Caption
      {
         get { return caption; }
         set
         {
            if (caption != value)
            {
               caption = value;
               this.RaisePropertyChanged(() => Caption);
            }
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether the process is completed.
      /// </summary>
      public bool ProcessCompleted
      {
         get { return processCompleted; }
         set
         {
            if (processCompleted != value)
            {
               processCompleted = value;
               this.RaisePropertyChanged(() => ProcessCompleted);
            }
         }
      }

      /// <summary>
      /// Gets or sets the result of the process.
      /// </summary>
      public bool IsProcessResultOK
      {
         get { return processResultOK; }
         set
         {
            if (processResultOK != value)
            {
               processResultOK = value;
               this.RaisePropertyChanged(() => IsProcessResultOK);
            }
         }
      }

      /// <summary>
      /// Get or sets description of the current procees step.
      /// </summary>
      public string ProcessStep
      {
         get { return processStep; }
         set
         {
            if (processStep != value)
            {
               processStep = value;
               this.RaisePropertyChanged(() => ProcessStep);
            }
         }
      }

      /// <summary>
      /// Gets or sets result message of the process completion.
      /// </summary>
      public string ResultMessage
      {
         get { return resultMessage; }
         set
         {
            if (resultMessage != value)
            {
               resultMessage = value;
               this.RaisePropertyChanged(() => ResultMessage);
            }
         }
      }

      /// <summary>
      /// Gets or sets current progress status.
      /// </summary>
      public int Progress
      {
         get { return progress; }
         set
         {
            if (value != progress)
            {
               progress = value;
               this.RaisePropertyChanged(() => Progress);
               // Runtime and RemainingTime are computed, so they are re-raised on every progress
               // change.
               this.RaisePropertyChanged(() => Runtime);
               this.RaisePropertyChanged(() => RemainingTime);
            }
         }
      }

      /// <summary>
      /// Gets or sets cancel command.
      /// </summary>
      public DelegateCommand CancelProcess { get; set; }

      /// <summary>
      /// Cancels both the process and the worker. The worker only records that cancellation is
      /// pending; stopping the work depends on the process.
      /// </summary>
      private void OnCancelProcess()
      {
         process.Cancel();

         if (backgroundWorker != null)
         {
            backgroundWorker.CancelAsync();
         }
      }

      /// <summary>
      /// Run process.
      /// </summary>
      public void Run()
      {
         backgroundWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

         backgroundWorker.DoWork += DoWork;
         backgroundWorker.ProgressChanged += OnProgressChanged;
         backgroundWorker.RunWorkerCompleted += OnRunWorkerCompleted;

         process.PropertyChanged += OnPropertyChanged;

         backgroundWorker.RunWorkerAsync();
      }

      private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
      {
         // Reports that arrive after cancellation is requested are ignored, so the dialog keeps
         // the last state it showed.
         if (!backgroundWorker.CancellationPending)
         {
            if (e.UserState != null)
            {
               ProcessStep = e.UserState.ToString();
            }
            Progress = e.ProgressPercentage;
         }
      }

      private void DoWork(object sender, DoWorkEventArgs e)
      {
         // Set on the worker thread, so timing is measured from when the work actually starts.
         StartTime = DateTime.Now;
         e.Result = process.Run();
         // Cancellation is only recorded after Process returns; the worker cannot interrupt it.
         e.Cancel = backgroundWorker.CancellationPending;
      }

      private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
         // After a cancel, AfterRun is not called and ProcessCompleted stays false.
         if (!e.Cancelled)
         {
            process.AfterRun();

            // Process must return a bool here.
            IsProcessResultOK = (bool)e.Result;
            ResultMessage = IsProcessResultOK ? ResultSuccessMessage : ResultErrorMessage;

            if (!string.IsNullOrEmpty(process.Report))
            {
               ResultMessage += Environment.NewLine + process.Report;
            }
            
            ProcessCompleted = true;
         }
      }

      private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         // Any property change on the process reports both Percent and CurrentOperation.
         if (!backgroundWorker.CancellationPending)
         {
            backgroundWorker.ReportProgress(process.Percent, process.CurrentOperation);
         }
      }

      /// <summary>
      /// Gets or sets message to be displayed if process completed successfully.
      /// </summary>
      public string ResultSuccessMessage { get; set; }

      /// <summary>
      /// Gets or sets message to be displayed if there were a problem while the process was running.
      /// </summary>
      public string ResultErrorMessage { get; set; }

      /// <summary>
      /// Get remaining time to process completion.
      /// </summary>
      public TimeSpan RemainingTime
      {
         get
         {
            if (Progress > 0)
            {
               // Projects from the elapsed time. For example, 30 s elapsed at 25 % gives
               // 30000*100/25 - 30000 = 90000 ms, which is 90 s.
               return new TimeSpan(0, 0, 0, Convert.ToInt32((((Runtime.TotalMilliseconds * 100) / Progress) - Runtime.TotalMilliseconds) / 1000));
            }
            else
            {
               return new TimeSpan();
            }
         }
      }

      /// <summary>
      /// Gets how many time elapsed since process start. 
      /// </summary>
      public TimeSpan Runtime
      {
         get
         {
            // Meaningful only after DoWork has set StartTime.
            return DateTime.Now - StartTime;
         }
      }

      /// <summary>
      /// Gets or sets start processing time.
      /// </summary>
      public DateTime StartTime
      {
         get
         {
            return startTime;
         }
         set
         {
            if (startTime != value)
            {
               startTime = value;
               this.RaisePropertyChanged(() => StartTime);
               this.RaisePropertyChanged(() => Runtime);
               this.RaisePropertyChanged(() => RemainingTime);
            }
         }
      }

      /// <summary>
      /// Gets value indicating wherether process is running or not.
      /// </summary>
      public bool IsProcessRunning
      {
         get { return process.IsRunning; }
      }
   }
}
