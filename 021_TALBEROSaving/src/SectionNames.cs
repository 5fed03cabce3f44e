/*
 * Names of the VERSION, ATTRIBUTES and DATA sections as string constants.
 */
namespace TALBERO.Saving
{
    public static class SectionNames
    {
        public const string VERSION = "VERSION";
        public const string ATTRIBUTES = "ATTRIBUTES";
        public const string DATA = "DATA";
    }
}
