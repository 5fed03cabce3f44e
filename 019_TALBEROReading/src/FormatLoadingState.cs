/*
 * Defines the early and closing steps of a data-loading sequence, each a state that does its work
 * in DoAction and names the state that follows in NextState. Choosing a loader leads to its first
 * data file, then to encoding selection, file initialization and the user's data selection, which
 * leads to the loading step. Steps that call Manager.Next move on at once, while steps that only
 * raise an event wait for something else to advance the manager. All states share the current
 * loader and data file stored on the manager.
 */
using System;
using System.Linq;
using TALBERO.Base;

namespace TALBERO.Reading
{
    class FormatLoadingState : DataLoadManagerState
    {
        private FileLoader loader;

        internal FormatLoadingState(DataLoadManager manager, FileLoader loader)
            : base(manager) 
        {
            this.loader = loader;
        }

        internal override void DoAction()
        {
            // The loader is stored before advancing because later states read
            // Manager.CurrentLoader.
            Manager.CurrentLoader = loader;
            Manager.Next();
        }
        protected override DataLoadManagerState NextState()
        {
            // Starts with the loader's first data file; First throws if that list is empty.
            return new DataFileLoadState(Manager, loader.DataFileList.First());
        }
    }

    class DataFileLoadState : DataLoadManagerState
    {
        private DataFile dataFile;

        internal DataFileLoadState(DataLoadManager manager, DataFile dataFile)
            : base(manager) 
        {
            this.dataFile = dataFile;
        }

        internal override void DoAction()
        {
            Manager.CurrentDataFile = dataFile;
            Manager.RaiseDataFileLoading();
            Manager.Next();
        }
        protected override DataLoadManagerState NextState()
        {
            return new DefineEncodingState(Manager);
        }
    }

    class DefineEncodingState : DataLoadManagerState
    {
        internal DefineEncodingState(DataLoadManager manager)
            : base(manager) 
        {
        }

        internal override void DoAction()
        {
            // There are three outcomes: with no encoding needed the state moves on, with a default
            // encoding it applies it and moves on, and otherwise it asks for one and waits without
            // advancing.
            if (Manager.CurrentLoader.NeedEncoding)
            {
                if (Manager.CurrentLoader.DefaultEncoding != null)
                {
                    Manager.CurrentDataFile.Encoding = Manager.CurrentLoader.DefaultEncoding;
                    Manager.Next();
                }
                else
                {
                    Manager.RaiseDefineEncoding();
                }
            }
            else
            {
                Manager.Next();
            }
        }
        protected override DataLoadManagerState NextState()
        {
            return new InitDataState(Manager);
        }
    }

    class InitDataState : DataLoadManagerState
    {
        private bool isInitialized;

        internal InitDataState(DataLoadManager manager)
            : base(manager) 
        {
        }

        internal override void DoAction()
        {
            try
            {
                 Manager.RaiseDataInitializing();
                 isInitialized = Manager.CurrentDataFile.Init();
            }
            catch (Exception e)
            {
                // Any exception during initialization counts as a failed init and is logged rather
                // than stopping the sequence.
                isInitialized = false; 
                Logger.WriteException(e);
            }
            // The initialized event is raised in both outcomes, and the error event is added only
            // on failure.
            Manager.RaiseDataInitialized();
            if (!isInitialized)
            {
                Manager.RaiseInitDataFileError();
            }
            Manager.Next();
        }
        protected override DataLoadManagerState NextState()
        {
            // A file that failed to initialize skips selection and loading and goes straight to
            // the next data file.
            return  isInitialized? new SelectUserDataState(Manager) :  NextDataFile();
        }
    }

    class ProcessCloseState : DataLoadManagerState
    {
        internal ProcessCloseState(DataLoadManager manager)
            : base(manager) 
        {
        }

        internal override void DoAction()
        {
            // The protocol is written before listeners hear that the process closed, and the null
            // successor ends the sequence.
            Manager.WriteProtocol();
            Manager.RaiseProcessClosed();
        }
        protected override DataLoadManagerState NextState()
        {
            return null;
        }
    }

    class SelectUserDataState : DataLoadManagerState
    {
        internal SelectUserDataState(DataLoadManager manager)
            : base(manager) 
        {
        }

        internal override void DoAction()
        {
            // Only raises the event and does not advance, so the sequence waits here before the
            // loading step.
            Manager.RaiseSelectUserData();
        }
        protected override DataLoadManagerState NextState()
        {
            return  new LoadDataState(Manager);
        }
    }
}
