/*
 * Stream that forwards every operation to an inner stream, either one supplied by the caller or a
 * temporary file it creates itself. With no inner stream, reads and seeks return 0, writes,
 * flushes and length changes do nothing, and the capability flags report false. Close closes and
 * deletes only a temporary file the container owns; a caller's stream is left open.
 */
using System;
using System.IO;

namespace TALBERO.Saving.Wrappers
{
    public class StreamContainer : Stream
    {
        private bool external;
        private Stream data;

        /// <summary>
        /// The flag's value is ignored; data stays null, so every operation takes the no-stream
        /// path.
        /// </summary>
        public StreamContainer(bool notInitialized) {}        

        public StreamContainer(Stream s)
        {
            data = s;
            // external marks the stream as the caller's, so Close leaves it open.
            external = true;
        }

        public StreamContainer()
        {
            // GetTempFileName creates an empty file, and OpenOrCreate opens it. The file belongs
            // to this container.
            data = new FileStream(Path.GetTempFileName(), FileMode.OpenOrCreate);
            external = false;
        }

        #region Utilities

        protected virtual bool Assigned
        {
            get { return data!=null; }
        }

        #endregion

        #region Stream Overrides

        public override bool CanRead
        {
            get { return Assigned ? data.CanRead : false; }
        }

        public override bool CanSeek
        {
            get { return Assigned ? data.CanSeek : false; }
        }

        public override bool CanWrite
        {
            get { return Assigned ? data.CanWrite : false; }
        }

        public override void Flush()
        {
            if (Assigned) data.Flush();
        }

        public override long Length
        {
            get { return Assigned ? data.Length : 0; }
        }

        public override long Position
        {
            get { return Assigned ? data.Position : 0; }
            set { if (Assigned) data.Position = value; }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return Assigned ? data.Read(buffer, offset, count) : 0;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return Assigned ? data.Seek(offset, origin) : 0;
        }

        public override void SetLength(long value)
        {
            if (Assigned) data.SetLength(value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (Assigned) data.Write(buffer, offset, count);
        }

        public override void Close()
        {
            // Only an owned stream is closed, and base Stream.Close is not called.
            if (Assigned && !external)
            {
                data.Close();
                // The temporary file is removed after closing. Deletion errors are swallowed so
                // Close does not throw for them.
                if (data is FileStream && File.Exists((data as FileStream).Name))
                    try { File.Delete((data as FileStream).Name); }
                    catch (Exception) { }
            }
        }       

        #endregion

    }
}
