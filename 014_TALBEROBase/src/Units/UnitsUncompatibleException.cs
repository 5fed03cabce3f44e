using System;
using System.Runtime.Serialization;

namespace TALBERO.Base.Units
{
    /// <summary>
    /// Represents an exception occurring when two units used for conversion are not compatible.
    /// </summary>
    public class UnitsUncompatibleException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the UnitsUncompatibleException class.
        /// </summary>
        public UnitsUncompatibleException()
            : base(UnitsResources.UnitsNotCompatible)
        {
            // do nothing
        }

        /// <summary>
        /// Initializes a new instance of the UnitsUncompatibleException class using serialized data.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected UnitsUncompatibleException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
          // Since no custom fields, no action is needed. Default serialization constructor is called
        }

        /// <summary>
        /// Initializes a new instance of the UnitsUncompatibleException class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public UnitsUncompatibleException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the UnitsUncompatibleException class with a specified error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not null, the current exception is raised in a catch block that handles the inner exception.</param>
        public UnitsUncompatibleException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
