/*
 * Result levels where Successful 1, Warning 2, Error 4 and Failed 8 are distinct bits, and Unknown
 * is 0.
 */
namespace TALBERO.Saving
{
    public enum ResultType
    {
        Unknown,
        Successful,
        Warning,
        Error = 4,
        Failed = 8
    }
}
