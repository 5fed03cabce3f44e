/*
 * Delegate that takes one object and returns an object made from it.
 */
namespace TALBERO.Saving
{
    public delegate object ConvertData(object from);
}
