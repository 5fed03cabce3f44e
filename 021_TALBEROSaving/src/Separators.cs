/*
 * Single characters used as separators, plus left and right pairs for sections, objects,
 * parameters and members.
 */
namespace TALBERO.Saving
{
    public static class Separators
    {
        public const char MAIN = ':';
        public const char NUMBER = '#';
        /// <summary>
        /// MEMBER is a space character, so member text splits on spaces.
        /// </summary>
        public const char MEMBER = ' ';
        public const char VALUE = '=';

        public const char SECTIONLEFT = '[';
        public const char SECTIONRIGHT = ']';

        public const char OBJECTLEFT = '{';
        public const char OBJECTRIGHT = '}';

        public const char PARAMETERLEFT = '<';
        public const char PARAMETERRIGHT = '>';

        public const char MEMBERLEFT = '(';
        public const char MEMBERRIGHT = ')';
    }
}
