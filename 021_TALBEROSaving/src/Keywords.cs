/*
 * Word tokens grouped as section markers, member kinds, null and unassigned markers, and value
 * kinds, kept as string constants.
 */
namespace TALBERO.Saving
{
    public static class Keywords
    {
        public const string SECTIONBEGIN = "BEGIN";
        public const string SECTIONEND = "END";

        public const string OBJECT = "OBJECT";
        public const string PROPERTY = "PROPERTY";
        public const string FIELD = "FIELD";

        /// <summary>
        /// Being const, these strings are copied into callers at compile time, so changing one
        /// means rebuilding every assembly that uses it.
        /// </summary>
        public const string NULLVALUE = "NULL";
        public const string UNASSIGNEDVALUE = "UNASSIGNED";

        public const string VALUE = "VALUE";
        public const string REFERENCE = "REFERENCE";
        public const string ARRAY = "ARRAY";
        public const string REFARRAY = "REFARRAY";
        public const string BINARY = "BINARY";
        public const string EXTERNAL = "EXTERNAL";
    }
}
