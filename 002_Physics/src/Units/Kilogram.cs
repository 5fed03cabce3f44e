/*
 * Defines mass units by factor relative to the kilogram: Kilogram 1, Gram 0.001 and Tonne 1000.
 * Subgram attaches a UnitPrefix to Gram through LinearSubunit, so its factor is 0.001 times the
 * prefix value; for example, a prefix worth 0.001 gives 1e-6.
 */
using System;

namespace Physics.Units
{
	public sealed class Kilogram : MassUnit
	{
		protected override Double GetFactor()
		{
			return 1;
		}
		
		protected override String GetName()
		{
			return "Kilogram";
		}
		
		protected override String GetPlural()
		{
			return "Kilogram";
		}
		
		protected override String GetSymbol()
		{
			return "kg";
		}
	}
	
	public sealed class Gram : MassUnit
	{
		protected override Double GetFactor()
		{
			return 0.001;
		}
		
		protected override String GetName()
		{
			return "Gram";
		}
		
		protected override String GetPlural()
		{
			return "Grams";
		}
		
		protected override String GetSymbol()
		{
			return "g";
		}
	}
	
	public sealed class Tonne : MassUnit
	{
		protected override Double GetFactor()
		{
			return 1000;
		}
		
		protected override String GetName()
		{
			return "Tonne";
		}
		
		protected override String GetPlural()
		{
			return "Tonnes";
		}
		
		protected override String GetSymbol()
		{
			return "t";
		}
	}
	
	public sealed class Subgram : LinearSubunit
	{
		protected override LinearUnit BaseUnitClass()
		{
			return new Gram();
		}
	
		public Subgram(UnitPrefix prefix) : base(prefix)
		{
		}
		
		public Subgram() : base()
		{	
		}
	}
}
