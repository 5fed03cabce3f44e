using System;

namespace TALBERO.Base
{
    /// <summary>
    /// Provides methods for <see cref="Type"/> class.
    /// </summary>
    public static class TypeUtils
    {
        /// <summary>
        /// Creates a <see cref="object"/> class instance.
        /// </summary>
        /// <param name="type">A type of class.</param>
        /// <returns>
        /// An <see cref="object"/> class instance.
        /// </returns>
        public static object CreateInstance(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            try
            {
                // Any failure, including a missing parameterless constructor, is rethrown as
                // InvalidOperationException naming the type. The original exception becomes the
                // inner exception.
                return Activator.CreateInstance(type);
            }
            catch (Exception exception)
            {
                string source = type.ToString() + ".CreateInstance()";

                throw new InvalidOperationException(source, exception);
            }
        }

        /// <summary>
        /// Creates a <see cref="object"/> class instance.
        /// </summary>
        /// <param name="type">A type of class.</param>
        /// <param name="arguments">Arguments' array, that will be given to constructor of created class.</param>
        /// <returns>
        /// An <see cref="System.Object"/> class instance.
        /// </returns>
        public static object CreateInstance(Type type, params object[] arguments)
        {
            // There is no null check on type, so a null type fails inside the catch block while
            // building the message.
            try
            {
                return Activator.CreateInstance(type, arguments);
            }
            catch (Exception exception)
            {
                string source = type.ToString() + ".CreateInstance(arguments)";

                throw new InvalidOperationException(source, exception);
            }
        }
    }
}
