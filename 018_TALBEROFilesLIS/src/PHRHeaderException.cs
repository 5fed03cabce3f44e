/*
 * Serializable exception that PHRHeader.Read throws when the length bytes are missing or below 4,
 * the flag bytes are short, or the stream raises IOException. It adds no state beyond Exception.
 */
using System;
using System.Runtime.Serialization;

namespace TALBERO.Files.LIS
{
   [Serializable]
    public class PHRHeaderException : Exception
    {
       #region [Constructors]

        public PHRHeaderException()
        {
        }

        public PHRHeaderException(string message)
            : base(message)
        {
        }

        public PHRHeaderException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Serialization constructor that restores the exception's state through the base
        /// Exception.
        /// </summary>
        protected PHRHeaderException(SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }

        #endregion [Constructors]

    }
}
