/*
 * Defines the plain dimensionless unit, with factor 1, delta 0 and an empty symbol, and seals
 * IsZeroBased to true so that no subclass can change it.
 */
using System;

namespace Physics.Units
{
	public sealed class Dimensionless : DimensionlessUnit
	{
		protected override Double GetDelta()
		{
			return 0;
		}
		
		protected override Double GetFactor()
		{
			return 1;
		}
		
		protected override String GetName()
		{
			return "Dimensionless";
		}
		
		protected override String GetPlural()
		{
			return "Dimensionless";
		}
		
		protected override String GetSymbol()
		{
			return "";
		}
		
		public sealed override Boolean IsZeroBased()
		{
			return true;
		}
	}
}
