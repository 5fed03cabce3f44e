/*
 * Member kinds: unknown, field or property; default(DataMemberType) is Unknown.
 */
namespace TALBERO.Saving
{
    public enum DataMemberType
    {
        Unknown,
        Field,
        Property
    }
}
