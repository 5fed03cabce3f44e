/*
 * Serializable exception type with the four usual constructors, all forwarding to Exception. It
 * adds no state, so catch sites can tell it apart from other failures only by its type.
 */
using System;
using System.Runtime.Serialization;

namespace TALBERO.Files.LIS
{
    [Serializable]
    public class TIFBlockException : Exception
    {
        #region [Constructors]

        public TIFBlockException()
        {
        }

        public TIFBlockException(string message)
            : base(message)
        {
        }

        public TIFBlockException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Serialization constructor that rebuilds the exception from SerializationInfo through the
        /// base Exception.
        /// </summary>
        protected TIFBlockException(SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }

        #endregion [Constructors]

    }
}
