/*
 * Defines the byte as an information unit with factor 8 (eight bits, since Bit has factor 1) and
 * the symbol "B".
 */
using System;

namespace Physics.Units
{
	public sealed class Byte : InformationUnit
	{
		protected override Double GetFactor()
		{
			return 8;
		}
		
		protected override String GetName()
		{
			return "Byte";
		}
		
		protected override String GetPlural()
		{
			return "Bytes";
		}
		
		protected override String GetSymbol()
		{
			return "B";
		}
	}
}
