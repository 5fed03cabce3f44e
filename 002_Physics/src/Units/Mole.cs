/*
 * Defines the mole as an amount-of-substance unit with factor 1, named "Mole" and shown with the
 * symbol "mol".
 */
using System;

namespace Physics.Units
{
	public sealed class Mole : AmountUnit
	{
		protected override Double GetFactor()
		{
			return 1;
		}
		
		protected override String GetName()
		{
			return "Mole";
		}
		
		protected override String GetPlural()
		{
			return "Moles";
		}
		
		protected override String GetSymbol()
		{
			return "mol";
		}
	}
}
