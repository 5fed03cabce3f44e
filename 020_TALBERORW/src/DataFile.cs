/*
 * Base for a data file read by a loader. Name holds its path, Logger collects messages, Encoding
 * says how text is decoded, and subclasses supply Init. Public Dispose and the finalizer both go
 * through SelfDispose, so the overridable Dispose(bool) runs at most once. The Add helpers prefix
 * each message with the file name.
 */
using System.IO;
using System.Linq;
using System.Text;

namespace TALBERO.RW
{
    public abstract class DataFile : System.IDisposable
    {
        #region Fields

        /// <summary>
        /// Set after the first SelfDispose call, so a later Dispose or the finalizer skips the
        /// override.
        /// </summary>
        private bool disposed;

        #endregion
        #region Methods

        public abstract bool Init();

        #endregion

        #region Constructors

        protected DataFile(string name)
        {
            Name = name;
            // FileLoader.AddDataFile replaces this with the loader's shared logger; the setter is
            // internal.
            Logger = new Logger();
            Encoding = Encoding.Default;
        }

        #endregion

        #region Properties

        public string Name { get; set; }

        public Logger Logger { get; internal set; }

        public Encoding Encoding { get; set; }

        #endregion

        #region Public methods

        public void Dispose()
        {
            SelfDispose(true);
            // Once disposed explicitly, the finalizer is suppressed, so SelfDispose(false) never
            // follows.
            System.GC.SuppressFinalize(this);
        }

        #endregion

        #region Service methods

        protected virtual void Dispose(bool disposing)
        {

        }

        private void SelfDispose(bool disposing)
        {
            if (!disposed)
            {
                Dispose(disposing);
            }
            
            disposed = true;
        }

        ~DataFile()
        {
            SelfDispose(false);
        }

        #endregion

        #region Internal methods

        protected internal virtual void GetPreviewFileContent(MemoryStream stream)
        {
            // Any failure to open or read the file is swallowed, and the stream keeps whatever was
            // written.
            try
            {
                using (var file = new FileStream(Name, FileMode.Open, FileAccess.Read))
                {
                    // Caps the copy at 1024 bytes: a 300-byte file gives 300, and a 5000-byte file
                    // gives 1024.
                    int count = (int)System.Math.Min(1024, file.Length);
                    byte[] bytes = new byte[count];
                    file.Read(bytes, 0, count);
                    stream.Write(bytes, 0, count);
                    // Rewinds so the caller reads the preview from its start.
                    stream.Seek(0, SeekOrigin.Begin);
                }
            }
            catch (System.Exception)
            {
                
            }
        }

        #endregion

        #region Private methods

        private string CreateLoggerMessage(string message)
        {
            string fileName = Path.GetFileName(Name);
            // For Name "logs/a.las" and "bad step", the result is "a.las: bad step".
            return fileName + ": " + message;
        }

        protected void AddError(string message)
        {
            if (Logger != null)
            {
                Logger.AddError(CreateLoggerMessage(message));
            }
        }

        protected void AddWarning(string message)
        {
            if (Logger != null)
            {
                Logger.AddWarning(CreateLoggerMessage(message));
            }
        }

        protected void AddContent(string message)
        {
            if (Logger != null)
            {
                Logger.AddContent(CreateLoggerMessage(message));
            }
        }

        #endregion

        
    }
}
