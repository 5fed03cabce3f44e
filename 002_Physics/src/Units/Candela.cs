/*
 * Defines the candela as a luminous-intensity unit with factor 1, named "Candela" and shown with
 * the symbol "cd".
 */
using System;

namespace Physics.Units
{
	public sealed class Candela : LuminousIntensityUnit
	{
		protected override Double GetFactor()
		{
			return 1;
		}
		
		protected override String GetName()
		{
			return "Candela";
		}
		
		protected override String GetPlural()
		{
			return "Candelas";
		}
		
		protected override String GetSymbol()
		{
			return "cd";
		}
	}
}
