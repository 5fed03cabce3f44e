/*
 * Defines length units whose factors are sizes in metres, since Metre has factor 1.
 */
using System;

namespace Physics.Units
{
	public sealed class AtomicUnitOfLength : LengthUnit
	{
		protected override Double GetFactor()
		{
			// The Bohr radius from Constants serves directly as the size of this unit.
			return Physics.Constants.BohrRadius;
		}
		
		protected override String GetName()
		{
			return "Atomic Unit of Length";
		}
		
		protected override String GetPlural()
		{
			return "Atomic Units of Length";
		}
		
		protected override String GetSymbol()
		{
			// SubscriptDigits[0] is the subscript zero, so the symbol reads a₀.
			return "a" + Symbols.SubscriptDigits[0];
		}
	}
	
	public sealed class Angstrom : LengthUnit
	{
		protected override Double GetFactor()
		{
			// 1e-10, so 5 Å gives 5e-10 in metre terms.
			return 0.0000000001;
		}
		
		protected override String GetName()
		{
			return "Angstrom";
		}
		
		protected override String GetPlural()
		{
			return "Angstroms";
		}
		
		protected override String GetSymbol()
		{
			return Symbols.UnitAngstromSign + "";
		}
	}
	
	public sealed class Micron : LengthUnit
	{
		protected override Double GetFactor()
		{
			return 0.000001;
		}
		
		protected override String GetName()
		{
			return "Micron";
		}
		
		protected override String GetPlural()
		{
			return "Microns";
		}
		
		protected override String GetSymbol()
		{
			// The symbol is only the Greek mu, with no "m" after it.
			return Symbols.GreekMu + "";
		}
	}
	
	public sealed class Foot : LengthUnit
	{
		protected override Double GetFactor()
		{
			// Foot 0.3048, Inch 0.0254 and Yard 0.9144, so 12 inches give 0.3048, the same as one
			// foot.
			return 0.3048;
		}
		
		protected override String GetName()
		{
			return "Foot";
		}
		
		protected override String GetPlural()
		{
			return "Feet";
		}
		
		protected override String GetSymbol()
		{
			return "ft";
		}
	}
	
	public sealed class Inch : LengthUnit
	{
		protected override Double GetFactor()
		{
			return 0.0254;
		}
		
		protected override String GetName()
		{
			return "Inch";
		}
		
		protected override String GetPlural()
		{
			return "Inches";
		}
		
		protected override String GetSymbol()
		{
			return "in";
		}
	}
	
	public sealed class Yard : LengthUnit
	{
		protected override Double GetFactor()
		{
			return 0.9144;
		}
		
		protected override String GetName()
		{
			return "Yard";
		}
		
		protected override String GetPlural()
		{
			return "Yards";
		}
		
		protected override String GetSymbol()
		{
			return "yd";
		}
	}
}
