/*
 * Storage categories from primitive and string to structured, array and stream; Unknown is the
 * default.
 */
namespace TALBERO.Saving
{
    public enum StorageType
    {
        Unknown,
        Primitive,
        String,
        Structured,
        Array,
        Stream
    }
}
