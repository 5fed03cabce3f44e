/*
 * Defines the radian as the plane-angle unit with factor 1, against which the degree-based factors
 * are measured.
 */
using System;

namespace Physics.Units
{
	public sealed class Radian : PlaneAngleUnit
	{
		protected override Double GetFactor()
		{
			return 1;
		}
		
		protected override String GetName()
		{
			return "Radian";
		}
		
		protected override String GetPlural()
		{
			return "Radians";
		}
		
		protected override String GetSymbol()
		{
			return "rad";
		}
	}
}
