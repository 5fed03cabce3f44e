/*
 * Serializable exception that DataConverter throws for unknown presentation codes, data of the
 * wrong length and, in ToByte, any failed conversion. Its four constructors only forward to
 * Exception, and it adds no state.
 */
using System;
using System.Runtime.Serialization;

namespace TALBERO.Files.LIS
{
    [Serializable]
    public class DataConverterException : Exception
    {
        #region [Constructors]

        public DataConverterException()
        {
        }

        protected DataConverterException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public DataConverterException(string message)
            : base(message)
        {
        }

        public DataConverterException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion [Constructors]
    }
}
