/*
 * Exception type with the four standard constructors, including the protected one needed to
 * deserialize a Serializable exception.
 */
using System;
using System.Runtime.Serialization;

namespace TALBERO.Base
{
    [Serializable]
    public class MemoryMappedFileManagerException : Exception
    {
        public MemoryMappedFileManagerException()
            : base()
        {
        }

        public MemoryMappedFileManagerException(string message)
            : base(message)
        {
        }

        public MemoryMappedFileManagerException(string message, Exception exception)
            : base(message, exception)
        {
        }

        /// <summary>
        /// Used by the runtime when the exception is deserialized.
        /// </summary>
        protected MemoryMappedFileManagerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
