/*
 * Supplies the view models for two wizard pages: one shows progress while a file loads, and one
 * sums up how many files loaded. The progress model listens to the manager's progress event and
 * exposes the step text and a clamped percentage. The summary model counts files once at
 * construction and derives flags for all, none or some loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;
using TALBERO.Base;
using TALBERO.Threading;

namespace TALBERO.Reading
{
    class LoadingFileViewModel : DataLoadStepViewModel
    {
        private DataLoadManager model;

        internal LoadingFileViewModel(DataLoadManager model)
        {
            this.model = model;
            IsBusy = true;
            this.model.DataLoadProgressChanged += OnDataLoadProgressChanged;
        }

        private void OnDataLoadProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState carries the current operation text sent along with the progress report.
            ProcessStep = (string)e.UserState;
            Progress = e.ProgressPercentage;
            // Clamps to 0..100, so a reported 120 becomes 100 and -5 becomes 0; each assignment
            // raises a change only if the value differs.
            if (Progress < 0)
            {
                Progress = 0;
            }
            if (Progress > 100)
            {
                Progress = 100;
            }
        }

        #region Public Interface
        public override string Title
        {
            get
            {
                // Shows only the file name, without its folder, after the loading caption.
                return DataLoadResources.FileLoading + ": " + System.IO.Path.GetFileName(model.CurrentDataFile.Name);
            }
        }

        private string processStep;
        public string ProcessStep
        {
            get
            {
                return processStep;
            }
            
            set
            {
                if(value != processStep)
                {
                    processStep = value;
                    RaisePropertyChanged(() => ProcessStep);
                }
            }
        }

        private int progress;
        public int Progress
        {
            get
            {
                return progress;
            }

            set
            {
                if (value != progress)
                {
                    progress = value;
                    RaisePropertyChanged(() => Progress);
                }
            }
        }    
        #endregion
    }

    class LoadingDataCompletedViewModel : DataLoadStepViewModel
    {
        internal LoadingDataCompletedViewModel(IList<DataFileViewModel> dataFiles)
        {
            IsLastPage = true;
            AllFilesCount = dataFiles.Count;
            LoadedFilesCount = 0;
            // Counts only files in the Loaded state; both counts are taken once and not updated
            // later.
            foreach (DataFileViewModel model in dataFiles)
            {
                if (model.LoadState == DataFileViewModelState.Loaded)
                {
                    LoadedFilesCount = LoadedFilesCount + 1;
                }
            }
        }

        #region Public Interface
        public int LoadedFilesCount { get; private set; }
        public int AllFilesCount { get; private set; }
        public override string Title
        {
            get
            {
                return DataLoadResources.LoadingDataCompleted;
            }
        }
        /// <summary>
        /// With no files, both IsAllFilesLoaded and IsNoneFilesLoaded are true, while
        /// IsNotAllFilesLoaded needs at least one file loaded and one not.
        /// </summary>
        public bool IsAllFilesLoaded { get { return LoadedFilesCount == AllFilesCount; } }
        public bool IsNoneFilesLoaded { get { return LoadedFilesCount == 0; } }
        public bool IsNotAllFilesLoaded { get { return LoadedFilesCount > 0 && LoadedFilesCount < AllFilesCount; } }
        #endregion
    }
}
