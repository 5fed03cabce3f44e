/*
 * Defines the ampere as an electric unit with factor 1, named "Ampere" and shown with the symbol
 * "A".
 */
using System;

namespace Physics.Units
{
	public sealed class Ampere : ElectricUnit
	{
		protected override Double GetFactor()
		{
			return 1;
		}
		
		protected override String GetName()
		{
			return "Ampere";
		}
		
		protected override String GetPlural()
		{
			return "Amperes";
		}
		
		protected override String GetSymbol()
		{
			return "A";
		}
	}
}
