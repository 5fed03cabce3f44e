/*
 * Defines the steradian as a solid-angle unit with factor 1, named "Steradian" and shown with the
 * symbol "sr".
 */
using System;

namespace Physics.Units
{
	public sealed class Steradian : SolidAngleUnit
	{
		protected override Double GetFactor()
		{
			return 1;
		}
		
		protected override String GetName()
		{
			return "Steradian";
		}
		
		protected override String GetPlural()
		{
			return "Steradians";
		}
		
		protected override String GetSymbol()
		{
			return "sr";
		}
	}
}
