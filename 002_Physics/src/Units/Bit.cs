/*
 * Defines the bit as an information unit with factor 1, named "Bit" and shown with the symbol "b".
 */
using System;

namespace Physics.Units
{
	public sealed class Bit : InformationUnit
	{
		protected override Double GetFactor()
		{
			return 1;
		}
		
		protected override String GetName()
		{
			return "Bit";
		}
		
		protected override String GetPlural()
		{
			return "Bits";
		}
		
		protected override String GetSymbol()
		{
			return "b";
		}
	}
}
