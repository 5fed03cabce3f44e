/*
 * Base for length units: ToMeters and FromMeters forward to the inherited ToBase and FromBase
 * conversions, and Delta is overridden to zero.
 */
using TALBERO.Base;

namespace TALBERO.Base.Units
{
    public abstract class Length : LinearUnit
    {
        public double ToMeters(double value)
        {
            return ToBase(value);
        }

        public double FromMeters(double value)
        {
            return FromBase(value);
        }

        public override double Delta
        {
            get
            {
                return 0;
            }
        }
    }
}
