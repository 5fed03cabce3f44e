/*
 * Holds the one shared data set: a name-unique collection of well logs plus a list of arbitrary
 * extra items. The set is reached through the static Instance and raises events when a log is
 * added, when a project is loaded, when it is closing and when it is disposed. SaveData writes the
 * instance to a file through FileSerializer. ReadData deserializes into a separate GlobalData and
 * copies its logs and items into the singleton, so references to Instance stay valid across loads.
 * Event handler fields and the saved file name are marked NonSerialized, so subscribers and the
 * last path never go into the file.
 */
namespace TALBERO.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using TALBERO.Base;
    using TALBERO.Saving;


    [Serializable]
    public class GlobalData : NotificationObject, IName, INotifyDisposed
    {
        #region fields

        #region events

        [NonSerialized]
        private EventHandler observationAdded;

        [NonSerialized]
        private ProjectLoadedHandler loaded;

        [NonSerialized]
        private ProjectClosingHandler closing;
        #endregion

        /// <summary>
        /// Extra saved objects of any type; AddItem and GetItem find them by type, not by key.
        /// </summary>
        private List<object> items = new List<object>();

        private string name = "";

        /// <summary>
        /// Created in the constructor, so it is only null if deserialization leaves it so; LogCount
        /// and Clear still guard against that.
        /// </summary>
        private UniqueNameCollection<WellLog> logs;

        [NonSerialized]
        private string savedFileName;
        #endregion

        /// <summary>
        /// Private, so outside code gets the data only through Instance; ReadData gets its
        /// temporary copy from the deserializer instead.
        /// </summary>
        private GlobalData()
            :
            base()
        {
            this.logs = new UniqueNameCollection<WellLog>(true);
        }
        #region properties

        public int LogCount
        {
            get { return this.logs == null ? 0 : this.logs.Count; }
        }

        public UniqueNameCollection<WellLog> WellLogs
        {
            get { return this.logs; }
        }


        #region saved data

        public string SavedFileName
        {
            get { return this.savedFileName; }
            private set
            {
                this.savedFileName = value;
                RaisePropertyChanged(() => this.SavedFileName);
            }
        }
        #endregion
        #endregion

        #region public methods

        /// <summary>
        /// Empties logs and items but raises no event; Close is the path that notifies Closing
        /// first.
        /// </summary>
        public void Clear()
        {
            this.items.Clear();
            if (this.logs != null)
            {
                this.logs.Clear();
            }
        }


        #region open and close

        /// <summary>
        /// Closing is raised before Clear so handlers can still read the logs and items being
        /// closed; clearing SavedFileName afterwards raises its property change.
        /// </summary>
        public void Close()
        {
            this.OnClosing();
            this.Clear();
            this.SavedFileName = null;
        }
        #endregion
        #endregion // public methods

        #region internal methods

        /// <summary>
        /// Subscriptions are refreshed before the log joins the collection. The LogAdded event
        /// passes the log itself as sender, not this GlobalData.
        /// </summary>
        internal void AddLog(WellLog observation)
        {
            observation.UpdateInternalSubscriptions();
            this.logs.Add(observation);
            if (observationAdded != null)
            {
                observationAdded(observation, new EventArgs());
            }
        }


        #region events

        public void OnLoaded()
        {
            if (this.loaded != null)
            {
                this.loaded(this, new ProjectLoadedEventArgs(this));
            }
        }

        public void OnClosing()
        {
            if (this.closing != null)
            {
                this.closing(this, new ProjectClosingEventArgs(this));
            }
        }
        #endregion
        #endregion // internal methods

        #region events

        public event EventHandler LogAdded
        {
            add { this.observationAdded += value; }
            remove
            {
                this.observationAdded -= value;
            }
        }

        public event ProjectLoadedHandler Loaded
        {
            add { this.loaded += value; }
            remove
            {
                this.loaded -= value;
            }
        }

        public event ProjectClosingHandler Closing
        {
            add { this.closing += value; }
            remove
            {
                this.closing -= value;
            }
        }
        #endregion

        #region singleton

        static GlobalData()
        {
            instance = new GlobalData();
        }
        private static readonly GlobalData instance;

        public static GlobalData Instance
        {
            get { return instance; }
        }
        #endregion

        


        #region serialize

        /// <summary>
        /// The same string is wrapped in VersionAttributes for both SaveData and ReadData.
        /// </summary>
        protected virtual string GetCurrentVersion()
        {
            return "Well Logging Data 2.3.00";
        }


        static object CreateData()
        {
            object data = new GlobalData();
            return data;
        }


        /// <summary>
        /// Serialization runs only if PrepareSerialization returns true, and SavedFileName is set
        /// once preparation succeeds. The finally block collects serializer errors into message
        /// even when an exception escapes, but the exception still propagates to the caller.
        /// </summary>
        public static bool SaveData(string filePath, out string message)
        {
            bool result = false;
            message = "";

            VersionAttributes versions = new VersionAttributes(GlobalData.instance.GetCurrentVersion());
            FileSerializer serializer = new FileSerializer(instance, versions, filePath);

            try
            {
                result = serializer.PrepareSerialization();
                if (result)
                {
                    result = serializer.Serialize();
                    instance.SavedFileName = filePath;
                }
            }
            finally
            {
                List<BaseObjectDataItem> errors = serializer.GetErrorInformation();
                if (errors != null && errors.Count > 0)
                {
                    message = BaseObjectDataItem.PrintList(errors);
                }
            }
            return result;
        }


        /// <summary>
        /// Reads into a fresh root object, then clears the singleton and re-adds each log through
        /// AddLog. That refreshes each log's subscriptions and fires LogAdded once per log. Items
        /// are replaced only when the file supplied a list. Loaded is raised last, so handlers see
        /// the full data and the new SavedFileName.
        /// </summary>
        public static bool ReadData(string filePath, out string message)
        {
            bool result = false;
            message = "";

            VersionAttributes versions = new VersionAttributes(Instance.GetCurrentVersion());

            FileSerializer serializer = new FileSerializer(versions, filePath);

            try
            {
                result = serializer.PrepareDeserialization();
                if (result)
                {
                    result = serializer.Deserialize();
                    if (result)
                    {
                        GlobalData data = serializer.Root as GlobalData;
                        Instance.Clear();
                        for (int i = 0; i < data.LogCount; i++)
                        {
                            Instance.AddLog(data.WellLogs[i]);
                        }

                        if (data.items != null)
                        {
                            Instance.items = data.items;
                        }
                        Instance.SavedFileName = filePath;
                        Instance.OnLoaded();
                    }

                }
            }
            finally
            {
                List<BaseObjectDataItem> errors = serializer.GetErrorInformation();
                if (errors != null && errors.Count > 0)
                {
                    message = BaseObjectDataItem.PrintList(errors);
                }
            }

            return result;
        }
        #endregion

        /// <summary>
        /// True only when both the log count and the item count are zero.
        /// </summary>
        public bool IsEmpty
        {
            get { return this.LogCount == 0 && this.ItemCount == 0; }
        }

        #region saving data objects

        public int ItemCount
        {
            get { return items == null ? 0 : items.Count; }
        }


        /// <summary>
        /// Value types are stored as default(T) and reference types as a new T(); either way the
        /// stored value is returned.
        /// </summary>
        public T AddItem<T>()
            where T : new()
        {
            T instance;
            if (typeof(T).IsValueType)
            {
                instance = default(T);
            }
            else
            {
                instance = new T();
            }
            this.items.Add(instance);
            return instance;
        }

        public void AddItem<T>(T item)
            where T : new()
        {
            this.items.Add(item);
        }

        /// <summary>
        /// Returns the first stored item of type T, or default(T) when none matches.
        /// </summary>
        public T GetItem<T>()
        {
            return this.items.OfType<T>().FirstOrDefault<T>();
        }
        #endregion
        #region IName

        public string Name
        {
            get { return this.name; }
            // Raises PropertyChanged only when the value actually changes.
            internal set
            {
                if (this.name != value)
                {
                    this.name = value;
                    RaisePropertyChanged(() => this.Name);
                }
            }
        }
        #endregion
        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// On the first explicit Dispose, subscribers get Disposed before the logs are cleared. The
        /// finalizer path passes false and so skips both steps.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!theDisposed)
            {
                if (disposing)
                {
                    if (disposed != null)
                    {
                        disposed(this, new EventArgs());
                    }
                    // Dispose only managed resources.
                    if (this.logs != null)
                    {
                        this.logs.Clear();
                    }
                }
            }
            theDisposed = true;
        }

        ~GlobalData()
        {
            this.Dispose(false);
        }
        private bool theDisposed;

        [NonSerialized]
        private EventHandler disposed;
        public event EventHandler Disposed
        {
            add { this.disposed += value; }
            remove { this.disposed -= value; }
        }
        #endregion
    }
}
