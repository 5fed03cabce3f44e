/*
 * Internal enum of four code kinds, PROV through CTRY; a default-initialized value is PROV.
 */
using System.Linq; using System.Text;

namespace TALBERO.Files.LAS
{
    enum LasCountryCode
    {
        PROV,
        CNTY,
        STAT,
        CTRY
    }
}
