/*
 * Abstract pairing of a wrapped type with the type of its data, both fetched once in the
 * constructor from subclass overrides.
 */
using System;

namespace TALBERO.Saving.Wrappers
{
    public abstract class WrapperClass
    {
        private Type wrapped;
        private Type data;


        protected abstract Type GetWrappedClass();
        protected abstract Type GetDataClass();

        /// <summary>
        /// The overrides run before the subclass constructor body, so they must not depend on
        /// subclass fields set there.
        /// </summary>
        public WrapperClass()
        {
            wrapped=GetWrappedClass();
            data=GetDataClass();
        }


        public Type WrappedClass
        {
            get { return wrapped; }
        }

        public Type DataClass
        {
            get { return data; }
        }
    }
}
