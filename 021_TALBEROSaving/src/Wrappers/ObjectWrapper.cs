/*
 * Abstract two-way copier between an object and wrapper data: AssignDataToObject takes the object
 * by ref so it can replace it.
 */
namespace TALBERO.Saving.Wrappers
{
    public abstract class ObjectWrapper
    {

        protected abstract void AssignDataFromObject(object wrapped);
        public abstract void AssignDataToObject(ref object wrapped);

        public ObjectWrapper(object wrapped)
        {
             // This virtual call runs the subclass override before the subclass constructor body
             // has run.
             AssignDataFromObject( wrapped);
        }

        public ObjectWrapper()
        {        	
        }
    }
}
