using System;
using System.Runtime.Serialization;

namespace TALBERO.Base.Units {
    /// <summary>
    /// Exception that is thrown when an invalid conversion attempt is made.
    /// </summary>
    [Serializable]
    public class UnitsNotCompatibleException : Exception {
        /// <summary>
        /// Initializes a new instance of the UnitsNotCompatibleException with default values.
        /// </summary>
        public UnitsNotCompatibleException()
            : base(UnitsResources.UnitsNotCompatible)
        {}
        
        /// <summary>
        /// When overridden in a derived class, sets the SerializationInfo with information about the exception.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected UnitsNotCompatibleException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {}

        /// <summary>
        /// Initializes a new instance of the UnitsNotCompatibleException with the provided message.
        /// </summary>
        /// <param name="message">Message to assocaited with the exception.</param>
        public UnitsNotCompatibleException(string message)
            : base(message)
        {}

        /// <summary>
        /// Initializes a new instance of the UnitsNotCompatibleException with the provided message and inner exception.
        /// </summary>
        /// <param name="message">Message to associated with the exception.</param>
        /// <param name="innerException">Exception that was originally thrown.</param>
        public UnitsNotCompatibleException(string message, Exception innerException)
            : base(message, innerException)
        {}
    }
}
