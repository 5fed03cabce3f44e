/*
 * Defines plane-angle units whose factors are radians per unit, taken from the Symbols radian
 * constants. For example, 90º × π/180 ≈ 1.5708. Only Degree overrides the delta, returning 0.
 */
using System;

namespace Physics.Units
{
	public sealed class Degree : PlaneAngleUnit
	{
		protected override Double GetDelta()
		{
			return 0;
		}
		
		protected override Double GetFactor()
		{
			return Symbols.RadianInDegree;
		}
		
		protected override String GetName()
		{
			return "Degree";
		}
		
		protected override String GetPlural()
		{
			return "Degrees";
		}
		
		protected override String GetSymbol()
		{
			return Symbols.UnitDegreeSign + "";
		}
	}
	
	public sealed class Arcminute : PlaneAngleUnit
	{
		protected override Double GetFactor()
		{
			return Symbols.RadianInMinute;
		}
		
		protected override String GetName()
		{
			return "Arcminute";
		}
		
		protected override String GetPlural()
		{
			return "Arcminutes";
		}

		protected override String GetSymbol()
		{
			// The symbol is the single-quote character, and Arcsecond below uses the double quote.
			return Symbols.UnitMinuteSign + "";
		}
	}
	
	public sealed class Arcsecond : PlaneAngleUnit
	{
		protected override Double GetFactor()
		{
			return Symbols.RadianInSecond;
		}
		
		protected override String GetName()
		{
			return "Arcsecond";
		}
		
		protected override String GetPlural()
		{
			return "Arcseconds";
		}

		protected override String GetSymbol()
		{
			return Symbols.UnitSecondSign + "";
		}
	}
}
