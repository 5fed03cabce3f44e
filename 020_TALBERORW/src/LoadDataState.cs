/*
 * Loads the current file's data through the current loader. The load runs on the calling thread,
 * or on a BackgroundWorker when the processor runs asynchronously. Both paths store the outcome in
 * isLoaded and call Next. NextState then raises a loaded or error event, disposes the worker and
 * moves to the next data file. Skip and Cancel signal the shared ProcessStatus and the worker
 * before deferring to the base class.
 */
using System.ComponentModel;

using TALBERO.Base;

namespace TALBERO.RW
{
    /// <summary>
    /// Состояние загрузки данных.
    /// </summary>
    internal class LoadDataState : DataLoadManagerState
    {
        /// <summary>
        /// Флаг включения загрузки.
        /// </summary>
        private bool isLoaded;

        /// <summary>
        /// BackgroundWorker.
        /// </summary>
        private BackgroundWorker backgroundWorker;

        /// <summary>
        /// Состояние процесса загрузки.
        /// </summary>
        private ProcessStatus processStatus = new ProcessStatus();

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="LoadDataState" />.
        /// </summary>
        /// <param name="processor">LoadProcessor.</param>
        internal LoadDataState(LoadProcessor processor)
            : base(processor)
        {
        }

        /// <summary>
        /// Загружает данные.
        /// </summary>
        /// <returns>Признак успешной загрузки.</returns>
        private bool LoadData()
        {
            return Processor.CurrentLoader.LoadData(Processor.CurrentDataFile, processStatus);
        }

        /// <inheritdoc/>
        internal override void DoAction()
        {
            Processor.RaiseLoadingDataFile();

            // On the asynchronous path, DoWork runs the load on a background thread, and Next is
            // called only from the completion handler.
            if (Processor.IsAsyncRun)
            {
                this.backgroundWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                this.backgroundWorker.DoWork += this.DoWork;
                this.backgroundWorker.ProgressChanged += OnProgressChanged;
                this.backgroundWorker.RunWorkerCompleted += OnRunWorkerCompleted;
                this.backgroundWorker.RunWorkerAsync();
            }
            else
            {
                isLoaded = LoadData();
                Processor.Next();
            }
        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
                if (!backgroundWorker.CancellationPending)
                {
                    backgroundWorker.ReportProgress(processStatus.Percent, processStatus.CurrentOperation);
                }
            
        }
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (!backgroundWorker.CancellationPending)
            {
                Processor.RaiseLoadDataProgressChanged(e);
            }
        }

        private void DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = LoadData();
            // A cancellation requested during the load marks the result as cancelled, so the
            // completion handler does not call Next.
            e.Cancel = backgroundWorker.CancellationPending;
        }

        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown in DoWork arrives as e.Error and counts as a failed load.
            // e.Result is read only when there is no error.
            if (!e.Cancelled)
            {
                isLoaded = e.Error == null && (bool)e.Result;
                Processor.Next();
            }
        }

        /// <inheritdoc/>
        protected override DataLoadManagerState NextState()
        {
            // A failed load raises the error event. A successful one first adds the file name to
            // LoadedFiles and then raises the loaded event.
            if (!isLoaded)
            {
                Processor.RaiseLoadDataFileError();
            }
            else
            {
                Processor.LoadedFiles.Add(Processor.CurrentDataFile.Name);
                Processor.RaiseDataFileLoaded();
            }

            if (backgroundWorker != null)
            {
                backgroundWorker.Dispose();
            }
            return NextDataFile();
        }

        /// <inheritdoc/>
        protected internal override void Skip()
        {
            // Cancellation is requested from both the ProcessStatus given to the loader and the
            // worker before the worker is disposed.
            if (backgroundWorker != null)
            {
                this.processStatus.Cancel();
                backgroundWorker.CancelAsync();
                this.backgroundWorker.Dispose();
            }

            base.Skip();
        }

        /// <inheritdoc/>
        protected internal override void Cancel()
        {
            if (backgroundWorker != null)
            {
                processStatus.Cancel();
                backgroundWorker.CancelAsync();
                this.backgroundWorker.Dispose();
            }
            base.Cancel();
        }
    }
}
