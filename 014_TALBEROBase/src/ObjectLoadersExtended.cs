/*
 * Holds one serialized object in a replaceable stream, tagged with the short name of its runtime
 * type, as an in-process counterpart to clipboard copy and paste. FormattedBufferObjectLoader
 * writes through StreamBuffer.SetObject with its formatter and reads back only when the requested
 * type name matches the tag. GlobalBuffer exposes a single shared memory-backed buffer that any
 * loader can use.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows;

namespace TALBERO.Base
{
    public abstract class StreamBuffer
    {
        /// <summary>
        /// Called on every SetObject, so each stored object gets a fresh stream from the subclass.
        /// </summary>
        protected abstract Stream CreateStream();

        private string bufferDataFormat;
        private Stream bufferStream;

        protected StreamBuffer()
        {
        }

        /// <summary>
        /// Clear the buffer content and release Stream if any was created
        /// </summary>
        public void Clear()
        {
            if (bufferStream != null)
            {
                bufferStream.Close();
                bufferStream.Dispose();
                bufferStream = null;
            }
            bufferDataFormat = null;
        }
        
        public bool ContainsData(string dataFormat)
        {
            // The match ignores case; after Clear the tag is null, so any non-null format name
            // returns false.
            bool result = (string.Compare(bufferDataFormat, dataFormat, StringComparison.InvariantCultureIgnoreCase) == 0);
            return result;
        }
        
        public void SetObject(object instance, IFormatter formatter)
        {
            // Releasing the old stream first means the buffer never holds more than one object.
            Clear();
            bufferStream = CreateStream();
            // Only the short type name is stored, so same-named types from different namespaces
            // share a tag.
            bufferDataFormat = instance.GetType().Name;
            formatter.Serialize(bufferStream, instance);
            bufferStream.Position = 0;
        }

        public object GetObject(IFormatter formatter)
        {
            if (bufferStream == null)
                return null;
            // Rewinding before each read lets repeated calls each deserialize a new object from
            // the start.
            bufferStream.Position = 0;
            object result = formatter.Deserialize(bufferStream);
            return result;
        }
    }

    public class MemoryStreamBuffer : StreamBuffer
    {
        protected override Stream CreateStream()
        {
            return new MemoryStream();
        }
    }

    public abstract class FormattedBufferObjectLoader : FormattedObjectLoader
    {
        internal FormattedBufferObjectLoader(IFormatter formatter)
            : base(formatter)
        {
        }

        public void Write(object instance, StreamBuffer buffer)
        {
            if (instance == null)
                throw new ArgumentNullException("instance");
            if (buffer == null)
                throw new ArgumentNullException("buffer");

            // A write replaces whatever the buffer held before, whatever its type.
            buffer.SetObject(instance, formatter);
        }

        public object Read(string typeName, StreamBuffer buffer)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");
            if (typeName == null)
                throw new ArgumentNullException("typeName");

            object result = null;

            // A type name that doesn't match yields null rather than an exception.
            if (buffer.ContainsData(typeName))
            {
                result = buffer.GetObject(formatter);
            }

            return result;
        }
    }

    public class XMLBufferObjectLoader : FormattedBufferObjectLoader
    {
        public XMLBufferObjectLoader() 
            : base (new SoapFormatter())
        {
        }
    }

    public static class GlobalBuffer
    {
        private static MemoryStreamBuffer memoryStreamBuffer;

        public static StreamBuffer MemoryBuffer
        {
            get
            {
                // Created on first access and then shared by every caller of MemoryBuffer.
                if (memoryStreamBuffer == null)
                    memoryStreamBuffer = new MemoryStreamBuffer();
                return memoryStreamBuffer;
            }
        }
    }
}
