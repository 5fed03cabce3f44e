/*
 * Defines the metre as the factor-1 length unit. LinearSubunit wraps a base unit returned by
 * BaseUnitClass together with a UnitPrefix, taking its delta and dimension from that unit and
 * deriving its factor, name, plural and symbol from the prefix and the base unit. Submetre applies
 * this wrapper to Metre.
 */
using System;

namespace Physics.Units
{
	public sealed class Metre : LengthUnit
	{
		protected override Double GetFactor()
		{
			return 1;
		}
		
		protected override String GetName()
		{
			return "Metre";
		}
		
		protected override String GetPlural()
		{
			return "Metres";
		}
		
		protected override String GetSymbol()
		{
			return "m";
		}
	}
	
	public abstract class LinearSubunit : LinearUnit
	{	
		protected LinearUnit fUnit;
		protected UnitPrefix fPrefix;
		
		public LinearSubunit()
			: base()
		{
			// BaseUnitClass is virtual and runs inside the constructor; the overrides shown return
			// a new instance and do not read subclass fields.
			fUnit = BaseUnitClass();
		}
		
		public LinearSubunit(UnitPrefix aPrefix)
			: base()
		{
			fUnit = BaseUnitClass();
			fPrefix = aPrefix;
		}

		public sealed override Boolean IsZeroBased()
		{
			// Follows the wrapped unit, and is true when no unit is wrapped.
			return (fUnit != null) ? fUnit.IsZeroBased() : true;
		}
		
		protected abstract LinearUnit BaseUnitClass();
		
		public LinearUnit BaseUnit
		{
			get { return fUnit; }
		}
		
		public UnitPrefix Prefix
		{
			get { return fPrefix; }
		}
		
		protected override Double GetDelta()
		{
			return fUnit.Delta;
		}
	
		protected override Double GetFactor()
		{
			// For example, Submetre with a prefix worth 0.01 gives 1 × 0.01.
			return fUnit.Factor * fPrefix.Value();
		}
		
		protected override String GetName()
		{
			// The name joins the prefix's Symbol() text to the lowercased base name, while
			// GetSymbol uses Prefix() instead.
			return fPrefix.Symbol() + fUnit.Name.ToLowerInvariant();
		}
		
		protected override String GetPlural()
		{
			return fPrefix.Symbol() + fUnit.Plural.ToLowerInvariant();
		}

		protected override String GetSymbol()
		{
			return fPrefix.Prefix() + fUnit.Symbol;
		}
		
		protected override Dimension GetDimension()
		{
			return fUnit.Dimension;
		}
	}
	
	public sealed class Submetre : LinearSubunit
	{
		protected override LinearUnit BaseUnitClass()
		{
			return new Metre();
		}
	
		public Submetre(UnitPrefix prefix) : base(prefix)
		{
		}
		
		public Submetre() : base()
		{	
		}
	}
}
