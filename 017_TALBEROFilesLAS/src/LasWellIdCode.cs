using System.Linq; using System.Text;

namespace TALBERO.Files.LAS
{
    /// <summary>
    /// Well identifier kinds; UWI is zero and therefore the default.
    /// </summary>
    enum LasWellIdCode
    {
        //Unique Well Identification
        UWI,
        //API Number
        API
    }
}
