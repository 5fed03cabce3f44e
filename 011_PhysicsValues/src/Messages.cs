/*
 * Holds the prefixes that value parsing and unit conversion error messages begin with.
 */
namespace Physics.Values
{
    public static class Messages
    {
        public static readonly string UnitConversionError = "Error of Unit conversion";
        public static readonly string ValueParsingError = "Error of Physical value parsing";
    }
}
