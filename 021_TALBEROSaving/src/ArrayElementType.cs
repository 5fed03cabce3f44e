/*
 * Lists the kinds an array element can be: unknown, value or reference.
 */
namespace TALBERO.Saving
{
    public enum ArrayElementType
    {
        Unknown,
        Value,
        Reference
    }
}
