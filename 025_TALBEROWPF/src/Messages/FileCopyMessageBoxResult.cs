/*
 * Four possible answers, valued zero to three in declaration order.
 */
namespace TALBERO.WPF.Messages
{
    public enum FileCopyMessageBoxResult
    {
        Yes,
        YesForAll,
        Skip,
        Cancel
    }
}
