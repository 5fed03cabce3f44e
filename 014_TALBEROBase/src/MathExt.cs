/*
 * Numeric helpers: an absolute value that keeps null, and the smallest power of two, at least 2,
 * not below the input.
 */
namespace TALBERO.Base
{
    public static class MathExt
    {
        public static double? Abs(double? value)
        {
            if (value != null && value >= 0d)
                return value;

            // Null values reach this line too; negating null stays null.
            return -value;
        }

        public static int NextPowerOfTwo(int value)
        {
            int result = 2;
            while (result < value)
                result <<= 1;
            return result;
        }
    }
}
