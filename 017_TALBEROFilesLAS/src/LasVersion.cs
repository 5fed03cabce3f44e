/*
 * Version2_0 comes first, so a default-initialized value is Version2_0, not Unknown.
 */
using System.Linq; using System.Text;

namespace TALBERO.Files.LAS
{
    public enum LasVersion
    {
        Version2_0,
        Version1_2,
        Unknown
    }
}
