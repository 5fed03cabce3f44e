/*
 * Exposes h as a shared ScalarValue whose unit is joule times second.
 */
using Physics.Units;

namespace Physics.Values
{
    public static class Constants
    {
        public static readonly ScalarValue h = new ScalarValue(Units.Units.Joule*Units.Units.Second, 6.6260689633e-34);

    }
}
