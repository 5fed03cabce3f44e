/*
 * Parameterless delegate returning an object; StreamCreators wraps its factory methods in it.
 */
namespace TALBERO.Saving
{
    public delegate object CreateFunction();
}
