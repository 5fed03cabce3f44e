/*
 * An exception for an empty collection; the name constructor builds its message from a resource
 * text.
 */
using System;
using System.Runtime.Serialization;

namespace TALBERO.Base
{
    [Serializable]
    public class EmptyCollectionException : Exception
    {
        public EmptyCollectionException() { }

        /// <summary>
        /// With name "Items" the message is the resource text, a space, then "Items".
        /// </summary>
        public EmptyCollectionException(string collectionName) :
            base(Resources.EmptyCollection + " " + collectionName) { }

        public EmptyCollectionException(string message, Exception inner) : base(message, inner) { }

        protected EmptyCollectionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
