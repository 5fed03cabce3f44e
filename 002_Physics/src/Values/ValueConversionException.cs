using System;

namespace Physics.Values
{
    /// <summary>
    /// Isnullmal a PhysicalValue tテュpuserテャt visszaadテウ exceptionテカ
    /// </summary>
    public class ValueConversionException: Exception
    {
        /// <summary>
        /// Konstruktor, 
        /// </summary>
        /// <param name="message">Leテュテ・rテ。sa</param>
        public ValueConversionException(string message) : base (message)
        {}

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="message">Leテュテ・rテ。sa</param>
        /// <param name="innerException">Iternal error</param>
        public ValueConversionException(string message, Exception innerException) : base(message, innerException)
        {}
    }
}
