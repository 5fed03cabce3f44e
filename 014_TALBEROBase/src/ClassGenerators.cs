using System;

namespace TALBERO.Base
{
    // Abstract Class generator
    public abstract class ClassGenerator
    {
        // Return type of generated class
        public abstract Type GeneratedClass();

        // create a new generated class
        public abstract object Generate(object parameter);
    }

    // Class generator based on string interface parameter
    public abstract class ClassStringGenerator : ClassGenerator
    {
        // Abstract methods
        protected abstract object GenerateByName(string parameter);

        public override object Generate(object parameter)
        {
            // A null parameter throws here; any other object is passed on by its ToString text.
            return this.GenerateByName(parameter.ToString());
        }
    }

    // Contract class generator based on string interface parameter
    internal abstract class ClassStringGeneratorContract : ClassStringGenerator
    {
        protected override object GenerateByName(string parameter)
        {
            return null;
        }
    }
}
