/*
 * Characters found in .NET type names, such as the backtick in List`1 and the plus that reflection
 * puts before nested type names.
 */
namespace TALBERO.Saving
{
    public static class NETSymbols
    {
        public const char GenericTypeSymbol = '`';
        public const char NestedTypeSymbol = '+';
        public const char ArrayIndexLeftBracket = '[';
        public const char ArrayIndexRightBracket = ']';
        public const char ArrayIndexSeparator = ',';
        public const char NestedTypeSeparator = '.';
    }
}
