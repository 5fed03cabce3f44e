using System;

namespace Physics.Units
{
	/// <summary>
	/// Defines time units by their size in seconds: Second 1, Minute 60 and Hour 3600, so 2 h gives
	/// 7200. Subsecond attaches a UnitPrefix to Second through LinearSubunit, so its factor is the
	/// prefix value times 1.
	/// </summary>
	public sealed class Second : TimeUnit
	{
		protected override Double GetFactor()
		{
			return 1;
		}
		
		protected override String GetName()
		{
			return "Second";
		}
		
		protected override String GetPlural()
		{
			return "Seconds";
		}
		
		protected override String GetSymbol()
		{
			return "s";
		}
	}
	
	public sealed class Subsecond : LinearSubunit
	{
		protected override LinearUnit BaseUnitClass()
		{
			return new Second();
		}
	
		public Subsecond(UnitPrefix prefix) : base(prefix)
		{
		}
		
		public Subsecond() : base()
		{	
		}
	}
	
	public sealed class Minute : TimeUnit
	{
		protected override Double GetFactor()
		{
			return 60;
		}
		
		protected override String GetName()
		{
			return "Minute";
		}
		
		protected override String GetPlural()
		{
			return "Minutes";
		}
		
		protected override String GetSymbol()
		{
			return "min";
		}
	}
	
	public sealed class Hour : TimeUnit
	{
		protected override Double GetFactor()
		{
			return 3600;
		}
		
		protected override String GetName()
		{
			return "Hour";
		}
		
		protected override String GetPlural()
		{
			return "Hours";
		}
		
		protected override String GetSymbol()
		{
			return "h";
		}
	}
}
