using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.IO.MemoryMappedFiles;

namespace TALBERO.Base
{
    /// <summary>
    /// Persistence options for huge array
    /// </summary>
    public enum HugeArrayFilePersist
    {
        /// <summary>
        /// This instance of huge array is deleted after that is Disposed or garbage collected
        /// </summary>
        Temporary,
        /// <summary>
        /// This instance of huge array is persisted after that is Disposed or garbage collected
        /// </summary>
        Persistent
    }

    /// <summary>
    /// System independent class for huge data arrays manipulation.
    /// Class doesn't allow copying ane because of persistence in underlying file.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class HugeArray<T> : IDisposable
    {
        /// <summary>
        /// Reference to a file with huge array data
        /// </summary>
        private MemoryMappedFile file;
        /// <summary>
        /// Size of elements in array
        /// </summary>
        protected int elementSize;
        /// <summary>
        /// Number of array elements
        /// </summary>
        private long count;
        /// <summary>
        /// Inticator whether the file is temporary or persistent
        /// </summary>
        private bool isTemporary;
        /// <summary>
        /// Guards Dispose, so repeated calls and the finalizer run cleanup at most once.
        /// </summary>
        [NonSerialized] 
        private bool disposed; // To detect redundant calls

        /// <summary>
        /// Static parameter for locking purposes
        /// </summary>
        private static object lockObject = new Object();

        /// <summary>
        /// Converter of byte buffer to the array element
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        protected abstract T Convert(byte[] buffer);
        /// <summary>
        /// Converter of byte buffer of length of elementSize * n to the array of length n.
        /// </summary>
        /// <param name="buffer">Buffer with the length of elementSize * n.</param>
        /// <returns>Array of length n.</returns>
        protected abstract T[] ConvertToArray(byte[] buffer);
        /// <summary>
        /// Converter of the array element to the byte buffer
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected abstract byte[] Convert(T value);
        /// <summary>
        /// Converter of array with the lenght of n to the byte buffer of the length of elementSize * n.
        /// </summary>
        /// <param name="data">Array of length n.</param>
        /// <returns>Buffer with the length of elementSize * n.</returns>
        protected abstract byte[] Convert(T[] data);

        /// <summary>
        /// Protected constructor for derived classes
        /// </summary>
        protected HugeArray()
        {
        }

        /// <summary>
        /// Initialize empty huge array
        /// </summary>
        /// <param name="elementSize">size in bytes of one array item</param>
        protected HugeArray(int elementSize)
        {
            this.elementSize = elementSize;
            // The parameterless constructor leaves file null and count zero. Dispose then does
            // nothing.
            file = MemoryMappedFileManager.Create();
            isTemporary = true;
            disposed = false;
        }

        /// <summary>
        /// Constructor of huge array with default TEMPORARY persist option - allows creation of lists in the certain scope
        /// </summary>
        /// <param name="elementSize">size in bytes of one array item</param>
        /// <param name="path">full path to the underlying file</param>
        protected HugeArray(int elementSize, string path) : this(elementSize, path, HugeArrayFilePersist.Temporary)
        {
        }

        /// <summary>
        /// Constructor of huge array allowing files persistence
        /// </summary>
        /// <param name="elementSize">size in bytes of one array item</param>
        /// <param name="path">full path to the underlying file</param>
        /// <param name="filePersist"></param>
        protected HugeArray(int elementSize, string path, HugeArrayFilePersist filePersist)
        {
            this.elementSize = elementSize;
            FileInfo fi = new FileInfo(path);
            // A trailing partial element is ignored. For example, a 100-byte file with elementSize
            // 8 gives Count 12, and the last 4 bytes are unused.
            count = fi.Length / elementSize;
            file = MemoryMappedFileManager.Open(path);
            isTemporary = filePersist == HugeArrayFilePersist.Temporary;
            disposed = false;
        }

        /// <summary>
        /// Number of array elements
        /// </summary>
        public long Count { get { return count; } }

        /// <summary>
        /// Synonym for Dispose()
        /// </summary>
        public void Close()
        {
            Dispose();
        }

        /// <summary>
        /// Access to huge array element
        /// </summary>
        public T this[long index]
        {
            get
            {
                if (index < 0 || index >= count)
                    throw new ArgumentOutOfRangeException("index");

                // Every access reopens the file if it has been closed, so callers need not track
                // whether it is open.
                if (MemoryMappedFileManager.IsClosed(file))
                    file = MemoryMappedFileManager.Reopen(file);

                byte[] buffer = new byte[elementSize];

                //  The lock protects access to the Stream's seek pointer.
                //  This prevents a thread from initiating a seek operation
                //  in the middle of another thread's seek+read/write operation.
                lock (lockObject)
                {
                    // index is long, so the offset is computed in long and may exceed 2 GB.
                    MemoryMappedViewStream stream = MemoryMappedFileManager.GetStream(file, index * elementSize);
                    stream.Read(buffer, 0, elementSize);
                }

                T result = Convert(buffer);

                return result;
            }
            set
            {
                if (index < 0 || index >= count)
                    throw new ArgumentOutOfRangeException("index");

                if (MemoryMappedFileManager.IsClosed(file))
                    file = MemoryMappedFileManager.Reopen(file);

                // Conversion happens outside the lock to keep the locked section short.
                byte[] buffer = Convert(value);

                //  The lock protects access to the Stream's seek pointer.
                //  This prevents a thread from initiating a seek operation
                //  in the middle of another thread's seek+read/write operation.
                lock (lockObject)
                {
                    MemoryMappedViewStream stream = MemoryMappedFileManager.GetStream(file, index * elementSize);
                    stream.Write(buffer, 0, elementSize);
                }
            }
        }

        /// <summary>
        /// Add new value to the end of huge array
        /// </summary>
        /// <param name="value">Element to be added</param>
        public void Add(T value)
        {
            byte[] buffer = Convert(value);

            if (MemoryMappedFileManager.IsClosed(file))
                file = MemoryMappedFileManager.Reopen(file);

            //  The lock protects access to the Stream's seek pointer.
            //  This prevents a thread from initiating a seek operation
            //  in the middle of another thread's seek+read/write operation.
            lock (lockObject)
            {
                // The file grows to exactly (count + 1) * elementSize before the write. count is
                // raised only after the write succeeds, inside the lock.
                file = MemoryMappedFileManager.ExpandFile(file, count * elementSize + elementSize);
                MemoryMappedViewStream stream = MemoryMappedFileManager.GetStream(file, count * elementSize);
                stream.Write(buffer, 0, buffer.Length);
                count++;
            }
        }

        /// <summary>
        /// Add several items at the end of huge array
        /// </summary>
        /// <param name="data">Array of elements to be added</param>
        public void Add(T[] data)
        {
            // This local holds bytes and shadows the field. this.count below is the element count.
            int count = data.Length * elementSize;
            byte[] buffer = Convert(data);
            int bufferIndex = 0;

            if (MemoryMappedFileManager.IsClosed(file))
                file = MemoryMappedFileManager.Reopen(file);

            //  The lock protects access to the Stream's seek pointer.
            //  This prevents a thread from initiating a seek operation
            //  in the middle of another thread's seek+read/write operation.
            //  It holds for the whole append, so two Add calls can't write at the same offset.
            lock (lockObject)
            {
                // The file grows once for the whole batch, then the bytes are written in chunks.
                file = MemoryMappedFileManager.ExpandFile(file, this.count * elementSize + count);

                while (count > 0)
                {
                    MemoryMappedViewStream stream = MemoryMappedFileManager.GetStream(file, this.count * elementSize + bufferIndex);
                    // A view may end before the remaining data does. Each pass writes up to the
                    // end of the view and asks for a new view at the advanced offset.
                    int countToBeWritten = Math.Min(count, (int)(stream.Length - stream.Position));
                    stream.Write(buffer, bufferIndex, countToBeWritten);
                    bufferIndex += countToBeWritten;
                    count -= countToBeWritten;
                }

                this.count += data.Length;
            }
        }

        /// <summary>
        /// Accesses bulk data
        /// </summary>
        /// <param name="indexOfFirstValue">First element to be fetched</param>
        /// <param name="countOfValues">Number of elements to be fetched</param>
        /// <returns>Array of fetched elements</returns>
        public T[] GetValues(long indexOfFirstValue, int countOfValues)
        {
            if (indexOfFirstValue < 0)
                throw new ArgumentOutOfRangeException("indexOfFirstValue");
            // countOfValues of zero returns an empty array. The end index must not pass Count.
            if (indexOfFirstValue + countOfValues > count)
                throw new ArgumentOutOfRangeException("countOfValues");

            if (MemoryMappedFileManager.IsClosed(file))
                file = MemoryMappedFileManager.Reopen(file);

            // The byte count is an int, so a single call is limited to what fits in one byte
            // array.
            int byteCount = countOfValues * elementSize;
            byte[] buffer = new byte[byteCount];
            int bufferIndex = 0;

            while (byteCount > 0)
            {
                int countToBeRead = 0;
                //  The lock protects access to the Stream's seek pointer.
                //  This prevents a thread from initiating a seek operation
                //  in the middle of another thread's seek+read/write operation.
                lock (lockObject)
                {
                    MemoryMappedViewStream stream = MemoryMappedFileManager.GetStream(file, (indexOfFirstValue * elementSize + bufferIndex));
                    countToBeRead = Math.Min(byteCount, (int)(stream.Length - stream.Position));
                    stream.Read(buffer, bufferIndex, countToBeRead);
                }
                bufferIndex += countToBeRead;
                byteCount -= countToBeRead;
            }

            T[] result = ConvertToArray(buffer);

            return result;
        }

        /// <summary>
        /// Access bulk data
        /// </summary>
        /// <param name="indexOfFirstValue">First element to be replaced</param>
        /// <param name="values">Elements to be used for replacement</param>
        public void SetValues(long indexOfFirstValue, T[] values)
        {
            int countOfValues = values.Count();

            if (indexOfFirstValue < 0)
                throw new ArgumentOutOfRangeException("indexOfFirstValue");
            // Only existing elements can be replaced. Use Add to grow the array.
            if (indexOfFirstValue + countOfValues > count)
                throw new ArgumentOutOfRangeException("values");

            if (MemoryMappedFileManager.IsClosed(file))
                file = MemoryMappedFileManager.Reopen(file);

            byte[] buffer = Convert(values);
            int bufferIndex = 0;
            int byteCount = countOfValues * elementSize;
            while (byteCount > 0)
            {
                int countToBeWritten = 0;
                //  The lock protects access to the Stream's seek pointer.
                //  This prevents a thread from initiating a seek operation
                //  in the middle of another thread's seek+read/write operation.
                lock (lockObject)
                {
                    MemoryMappedViewStream stream = MemoryMappedFileManager.GetStream(file, indexOfFirstValue * elementSize + bufferIndex);
                    countToBeWritten = Math.Min(byteCount, (int)(stream.Length - stream.Position));
                    stream.Write(buffer, bufferIndex, countToBeWritten);
                }
                bufferIndex += countToBeWritten;
                byteCount -= countToBeWritten;
            }
        }

        public void Dispose()
        {
            // The finalizer is suppressed only after cleanup has run.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Cleanup ignores the disposing flag. The finalizer runs the same file handling as an
            // explicit Dispose.
            if (!disposed && file != null)
            {
                // The path is read while the file is still open, because it is needed after Close.
                string path = MemoryMappedFileManager.GetPath(file);

                MemoryMappedFileManager.Close(file);
                if (isTemporary)
                {
                    File.Delete(path);
                }
                else
                {
                    // The file is trimmed to exactly count * elementSize bytes, so reopening it by
                    // path gives the same Count.
                    using (FileStream fs = File.Open(path, FileMode.Open))
                    {
                        long size = count * elementSize;
                        fs.SetLength(size);
                    }
                }
                file = null;
                // After disposal Count reads zero.
                count = 0;

                disposed = true;
            }
        }

        ~HugeArray()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }
    }

    /// <summary>
    /// Huge array of doubles which allows undefined values
    /// </summary>
    public class HugeArrayDouble : HugeArray<double?>
    {
        /// <summary>
        /// Constructor for serialization purposes - does not initialize the array
        /// </summary>
        /// <param name="notInitialized"></param>
        public HugeArrayDouble(bool notInitialized) : base()
        {
        }

        /// <summary>
        /// 8 is the byte size of a double.
        /// </summary>
        public HugeArrayDouble() 
            : base (8)
        {
        }

        public HugeArrayDouble(string path)
            : base(8, path)
        {
        }

        public HugeArrayDouble(string path, HugeArrayFilePersist filePersist)
            : base(8, path, filePersist)
        {
        }

        /// <summary>
        /// NaN marks an undefined value. A stored NaN always reads back as null, so NaN itself
        /// cannot be kept as a value.
        /// </summary>
        protected override double? Convert(byte[] buffer)
        {
            // BitConverter uses machine byte order, so files assume the same endianness on write
            // and read.
            double temp = BitConverter.ToDouble(buffer, 0);
            if (double.IsNaN(temp))
                return null;
            return temp;
        }

        protected override double?[] ConvertToArray(byte[] buffer)
        {
            int count = buffer.Length / elementSize;
            double?[] result = new double?[count];
            for (int i = 0; i < count; i++)
            {
                double temp = BitConverter.ToDouble(buffer, i * elementSize);
                if (double.IsNaN(temp))
                    result[i] = null;
                else
                    result[i] = temp;
            }
            return result;
        }

        protected override byte[] Convert(double? value)
        {
            double temp = value != null ? (double)value : double.NaN;
            byte[] buffer = BitConverter.GetBytes(temp);
            return buffer;
        }

        protected override byte[] Convert(double?[] data)
        {
             // Each element fills an 8-byte slot at i * elementSize. Null is written as NaN.
             int count = data.Length * elementSize;
             byte[] result = new byte[count];
             for (int i = 0; i < data.Length; i++)
             {
                 double temp = data[i] != null ? (double)data[i] : double.NaN;
                 byte[] subResult = BitConverter.GetBytes(temp);
                 subResult.CopyTo(result, i * elementSize);
             }
             return result;
        }
    }
}
