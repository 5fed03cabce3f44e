/*
 * Array shapes as an enum: unknown, regular or irregular, with Unknown as the zero default.
 */
namespace TALBERO.Saving
{
    public enum ArrayType
    {
        Unknown,
        Regular,
        Irregular
    }
}
