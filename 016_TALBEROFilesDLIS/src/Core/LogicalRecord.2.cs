using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// One logical record together with its set, templates and objects; may own its input stream.
    /// </summary>
    public class LogicalRecord : IDisposable
    {
        /// <summary>
        /// This counter is static and shared by all instances, so it is never reset between files.
        /// </summary>
        public static int IndexCount = 0;
        internal Stream Reader;
        internal bool streamDispose;
        internal string AliasFileName;
        internal byte Version;

        private string _fieldName;

        public List<DLISDataRecord> DLISDataRecords = new List<DLISDataRecord>();

        public int FilesetOrder = 0;

        public Set SET;
        public List<Set> Templates = new List<Set>();
        public List<Set> FunctionTemplates = new List<Set>();
        public List<LogicalRecord> DataTemplates = new List<LogicalRecord>();
        /// <summary>
        /// Throws if SET has not been assigned.
        /// </summary>
        internal List<Component> TEMPLATE { get { return SET.TEMPLATE; } }

        public List<Set> OBJECTS = new List<Set>();

        public List<ObjectSetIDENTVALUE> Index;

        public List<string> Table_Identifiers = new List<string>();

        public List<ObjectSet> AllObjectsInAllSET = new List<ObjectSet>();



        public LRType LRType;
        public ushort Length;
        public List<Dliserror> Errors;

        //Used Only for templates and data templates
        internal bool Complited;
        internal List<long> Positions;

        public string fieldName { get { return _fieldName; } }
        public int ODATA_Count = 0;
        public string Table_Name = "";

        public ObjectSet Parameters = null;

        public ObjectSet IndexParameters { get { return _indexParameters; } set { _indexParameters = value; } }
        private ObjectSet _indexParameters;

        public int Order { get { return _order; } set { _order = value; } }

        public int FirstLRPosition { get; set; }

        public int LastLRPosition { get; set; }

        private int _order = 0;

        public bool Virtual { get; set; }

        public LogicalRecord(Stream Reader)
        {
            this.Reader = Reader;
        }

        public LogicalRecord()
        {

        }

        /// <summary>
        /// Builds a dotted name from the set name and each object name in order. It stops after the
        /// first object whose name contains "UPHOLE-3", and that object is still included.
        /// </summary>
        public void CalculateFieldName()
        {
            _fieldName = SET.Name;
            foreach (Set set in this.OBJECTS)
            {
                _fieldName += '.' + set.Name;
                if (set.Name.Contains("UPHOLE-3")) break;
            }
        }

        public void Dispose()
        {
            Dispose(true);

            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Closes the stream only if streamDispose is set and the stream is non-empty; nothing is
        /// closed when Reader is null.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed 
                // and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    if (this.Reader != null && this.Reader.Length > 0 && streamDispose)
                        Reader.Close();
                }
            }
            disposed = true;
        }

        private bool disposed;
    }
}
