/*
 * Base for frequency units: the hertz conversions forward to ToBase and FromBase, and Delta is
 * fixed at zero.
 */
using TALBERO.Base;
 namespace TALBERO.Base.Units
{
	public abstract class Frequency : LinearUnit
	{
		public double ToHerz(double value)
		{
			return ToBase(value);
		}

		public double FromHerz(double value)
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
