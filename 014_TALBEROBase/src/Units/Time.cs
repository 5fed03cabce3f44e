/*
 * Base for time units: ToSeconds and FromSeconds forward to the inherited ToBase and FromBase
 * conversions, and Delta is overridden to zero.
 */
using TALBERO.Base;

namespace TALBERO.Base.Units
{
    public abstract class Time : LinearUnit
    {
        public double ToSeconds(double value)
        {
            return ToBase(value);
        }

        public double FromSeconds(double value)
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
