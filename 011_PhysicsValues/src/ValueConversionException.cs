/*
 * Exception thrown when a value string fails to parse or a unit cannot be turned into text.
 */
using System;

namespace Physics.Values
{
    public class ValueConversionException : Exception
    {
        public ValueConversionException(string message) : base(message)
        {
        }

        public ValueConversionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
