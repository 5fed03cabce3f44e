/*
 * Base for temperature units: the Kelvin conversions forward to ToBase and FromBase, and Delta is
 * left as inherited.
 */
using TALBERO.Base;

namespace TALBERO.Base.Units
{
    public abstract class Temperature : LinearUnit
    {
        public double ToKelvin(double value)
        {
            return ToBase(value);
        }

        public double FromKelvin(double value)
        {
            return FromBase(value);
        }
    }
}
