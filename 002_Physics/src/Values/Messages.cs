using System.Resources;

namespace Physics.Values
{
    /// <summary>
    /// These strings are prefixes; callers append ": " and the detail, so changing them changes
    /// every message built from them.
    /// </summary>
    public static class Messages
    {
        /// <summary>
        /// Mテゥrテゥkegysテゥg konverziテウs hiba
        /// </summary>
        public static readonly string UnitConversionError = "Error of Unit conversion";

        /// <summary>
        /// Fizikai テゥrtテゥk konverziテウs hiba
        /// </summary>
        public static readonly string ValueParsingError = "Error of Physical value parsing";
    }
}
