/*
 * Loads the current data file, either on the calling thread or on a BackgroundWorker, and then
 * moves on to the next file. Progress from the shared status object is relayed through the worker
 * to the manager's progress event, and Skip or Cancel stop a running worker. A separate final
 * state copies every loader's observations into the global data and then leads to closing.
 */
using System.ComponentModel;
using TALBERO.Data;
using TALBERO.Base;
using TALBERO.Threading;
using ProcessStatus = TALBERO.Threading.ProcessStatus;

namespace TALBERO.Reading
{
    class LoadDataState : DataLoadManagerState
    {
        private bool isLoaded;
        private BackgroundWorker backgroundWorker;
        /// <summary>
        /// Shared with the loader during LoadData; its property changes drive progress reports, and
        /// its Cancel asks the loader to stop.
        /// </summary>
        private ProcessStatus processStatus = new ProcessStatus();

        internal LoadDataState(DataLoadManager manager)
            : base(manager) 
        {
        }

        private bool LoadData()
        {
            return Manager.CurrentLoader.LoadData(Manager.CurrentDataFile, processStatus);
        }

        internal override void DoAction()
        {
            Manager.RaiseLoadingDataFile();
            // In the async branch DoAction returns at once, and Manager.Next is called later from
            // OnRunWorkerCompleted.
            if (Manager.IsAsyncRun)
            {
                backgroundWorker = new BackgroundWorker();
                backgroundWorker.WorkerReportsProgress = true;
                backgroundWorker.WorkerSupportsCancellation = true;
                backgroundWorker.DoWork += DoWork;
                backgroundWorker.ProgressChanged += OnProgressChanged;
                backgroundWorker.RunWorkerCompleted += OnRunWorkerCompleted;
                processStatus.PropertyChanged += OnPropertyChanged;
                backgroundWorker.RunWorkerAsync();
            }
            else
            {
                isLoaded = LoadData();
                Manager.Next();
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Runs on the worker thread; ReportProgress passes the percent and current operation
            // on to OnProgressChanged, unless cancellation was requested.
            if (!backgroundWorker.CancellationPending)
            {
                backgroundWorker.ReportProgress(processStatus.Percent, processStatus.CurrentOperation);
            }
        }

        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (!backgroundWorker.CancellationPending)
            {
                Manager.RaiseLoadDataProgressChanged(e);
            }
        }

        private void DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = LoadData();
            // Records cancellation so the completion handler sees Cancelled and does not advance
            // the sequence.
            e.Cancel = backgroundWorker.CancellationPending;
        }

        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                // The short-circuit matters because reading Result throws when Error is set, so a
                // failed load counts as not loaded without touching Result.
                isLoaded = e.Error == null && (bool)e.Result;
                Manager.Next();
            }
        }
        protected override DataLoadManagerState NextState()
        {
            // Only successfully loaded files are added to LoadedFiles, and either outcome moves on
            // to the next data file.
            if (isLoaded == true)
            {
                Manager.LoadedFiles.Add(Manager.CurrentDataFile.Name);
                Manager.RaiseDataFileLoaded();
            }
            else
            {
                Manager.RaiseLoadDataFileError();
            }
            if(backgroundWorker != null)
            {
                backgroundWorker.Dispose();
            }
            return NextDataFile();
        }

        protected internal override void Skip()
        {
            if (backgroundWorker != null)
            {
                // Tells the loader to stop through the shared status and asks the worker to
                // cancel, before the base class skips the file.
                processStatus.Cancel();
                backgroundWorker.CancelAsync();
                backgroundWorker.Dispose();
            }
            base.Skip();
        }
        protected internal override void Cancel()
        {
            if (backgroundWorker != null)
            {
                processStatus.Cancel();
                backgroundWorker.CancelAsync();
                backgroundWorker.Dispose();
            }
            base.Cancel();
        }
    }

    class AddDataToProjectState : DataLoadManagerState
    {
        internal AddDataToProjectState(DataLoadManager manager)
            : base(manager) 
        {
        }

        internal override void DoAction()
        {
            foreach(FileLoader loader in Manager.FormatLoaders)
            {
                foreach(WellLog observation in loader.Observations)
                {
                    // Every loader's observations go to the global data, and turning off
                    // DisposeItems keeps them from being disposed along with the loader's
                    // collection.
                    GlobalDataValidator.AddObservation(GlobalData.Instance, observation);
                }
                loader.Observations.DisposeItems = false;
            }

            Manager.Next();
        }
        protected override DataLoadManagerState NextState()
        {
            return new ProcessCloseState(Manager);
        }
    }
}
