using System;

namespace TALBERO.Base.Algorithms
{
    /// <summary>
    /// Provides static methods for mathematic actions.
    /// </summary>
    public static class MathUtils
    {
        #region Static methods

        /// <summary>
        /// An absolute value.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <returns>An absolute value, if value isn't NaN. Otherwise NaN.</returns>
        public static double Abs(double value)
        {
            // NaN is returned unchanged. The comparison below would be false for NaN, and negating
            // NaN would still give NaN.
            if (double.IsNaN(value) || value >= 0)
            {
                return value;
            }
            else
            {
                return -value;
            }
        }

        /// <summary>
        /// Returns the <see cref="Int32"/> equalled value, but that <see cref="Int32"/> value can be 2 in the power equals other <see cref="Int32"/> value.
        /// </summary>
        /// <param name="value">
        /// An <see cref="Int32"/> value.
        /// </param>
        /// <returns>
        /// The <see cref="Int32"/> equalled value, but that <see cref="Int32"/> value can be 2 in the power equals other <see cref="Int32"/> value.
        /// </returns>
        public static int Next2Power(int value)
        {
            // Starts at 2, so the result is never below 2, even for 0, 1 or negative input. For
            // example, 5 gives 8, 8 gives 8 and 1 gives 2.
            int power = 2;
            // Doubles until it reaches at least value. For value above 2^30 the shift overflows to
            // a negative number and the loop does not end.
            for (; power < value; power <<= 1)
            {
                // do nothing
            }

            return power;
        }
        #endregion
    }
}
