/*
 * Defines two dimensionless ratio units with zero delta: Percent scales by 0.01 and Permille by
 * 0.001. So 25 % and 250 ‰ both give 0.25 once multiplied by their factors.
 */
using System;

namespace Physics.Units
{
	public sealed class Percent : DimensionlessUnit
	{
		protected override Double GetDelta()
		{
			return 0;
		}
		
		protected override Double GetFactor()
		{
			return 0.01;
		}
		
		protected override String GetName()
		{
			return "Percent";
		}
		
		protected override String GetPlural()
		{
			return "Percents";
		}
		
		protected override String GetSymbol()
		{
			return "%";
		}
	}
		
	public sealed class Permille : DimensionlessUnit
	{
		protected override Double GetDelta()
		{
			return 0;
		}
		
		protected override Double GetFactor()
		{
			return 0.001;
		}
		
		protected override String GetName()
		{
			return "Per mille";
		}
		
		protected override String GetPlural()
		{
			return "Per milles";
		}
		
		protected override String GetSymbol()
		{
			return Symbols.UnitPermilleSign + "";
		}
	}
}
