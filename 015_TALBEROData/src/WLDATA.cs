/*
 * Holds the single shared well-logging data set: a unique-name collection of well logs plus a list
 * of arbitrary items looked up by type. The static constructor builds the one instance, which is
 * reached through Instance. Logs enter through AddLog, which raises LogAdded. Close raises Closing
 * first, then empties both collections and resets the saved file name. Dispose raises Disposed and
 * clears the logs only on an explicit call, not from the finalizer.
 */
using System;
using System.Linq;
using System.Diagnostics;
using TALBERO.Base;
using System.Collections.Generic;

namespace TALBERO.Data
{
    public class WLDATA : NotificationObject, IName, INotifyDisposed
    {
        public int LogCount
        {
            get
            {
                return logs == null ? 0 : logs.Count;
            }
        }

        public UniqueNameCollection<WellLog> WellLogs
        {
            get
            {
                return logs;
            }
        }
        public string SavedFileName
        {
            get
            {
                return savedFileName;
            }
            private set
            {
                // Raises the notification on every assignment, even when the value is unchanged.
                savedFileName = value;
                RaisePropertyChanged(()=>SavedFileName);
            }
        }

        public void Clear()
        {
            items.Clear();
            if(logs != null)
                logs.Clear();
        }

        public void Close()
        {
            // Closing fires before the clear, so handlers can still read the logs and items being
            // closed.
            OnClosing();
            Clear();
            SavedFileName = null;
        }

        internal void AddLog(WellLog newLog)
        {
			// Refreshes the log's internal subscriptions before it joins the collection, so
			// LogAdded handlers receive a wired log; the log itself is passed as the event sender.
			newLog.UpdateInternalSubscriptions();
            logs.Add(newLog);
            if(LogAdded != null)
                LogAdded(newLog, new EventArgs());
        }

        public event EventHandler LogAdded;
        public event WLDataLoadedHandler Loaded;
        public event WLDataClosingHandler Closing;

        public void OnLoaded()
        {
            if(Loaded != null)
                Loaded(this, new WLDataLoadedEventArgs(this));
        }

        public void OnClosing()
        {
            if(Closing != null)
                Closing(this, new WLDataClosingEventArgs(this));
        }

        static WLDATA()
        {
            instance = new WLDATA();
        }

        public static WLDATA Instance
        {
            [DebuggerStepThrough]
            get
            {
                return instance;
            }
        }

        protected virtual string GetCurrentVersion()
        {
            return "Well Logging Data 2.3.00";
        }

        #region Implementation

        
        /// <summary>
        /// Items of any type share one list, and GetItem returns the first match in insertion
        /// order.
        /// </summary>
        List<Object> items = new List<object>();
        private static WLDATA instance;
        private bool theDisposed;
        private string name = "";
        private UniqueNameCollection<WellLog> logs;
        private string savedFileName;

        private static Object CreateData()
        {
            Object loadedData = new WLDATA();
            return loadedData;
        }

        private WLDATA()
        {
            // The log collection exists from construction on, so AddLog adds without a null check.
            logs = new UniqueNameCollection<WellLog>(true);
        }

        public bool IsEmpty
        {
            get
            {
                return LogCount == 0 && ItemCount == 0;
            }
        }
        
        public int ItemCount
        {
            get
            {
                return items == null ? 0 : items.Count;
            }
        }

        public T AddItem<T>()where T:new()
        {
            T item =  new T();
            items.Add(item);
            return item;
        }

        public void AddItem<T> (T item) where T: new(){
            items.Add(item);
        }

        public T GetItem<T>()
        {
            // Returns default(T), null for reference types, when no item of type T is stored.
            return items.OfType<T>().FirstOrDefault();
        }

        public string Name
        {
            [DebuggerStepThrough]
            get
            {
                return name;
            }
            [DebuggerStepThrough]
            internal set
            {
                if (name != value)
                {
                    name = value;
                    RaisePropertyChanged(()=>Name);
                }
            }
        }

        #endregion Implementation
        #region Dispose Support
        private event EventHandler disposed;
        public event EventHandler Disposed
        {
            add { disposed += value; }
            remove { disposed -= value; }
        }

        ~WLDATA()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Managed work, raising Disposed and clearing the logs, happens only when called from
        /// Dispose. The flag set afterwards makes any later call do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!theDisposed)
            {
                if (disposing)
                {
                    if (disposed != null)
                        disposed(this, new EventArgs());
                    if(logs != null)
                    {
                        logs.Clear();
                    }
                }
            }
            theDisposed = true;
        }
        #endregion Dispose Support

    }
}
