/*
 * Models physical quantities as objects that report a name, a symbol and a dimension.
 * PhysicalQuantity works out the dimension once, in its constructor, through the abstract
 * GetDimension, and keeps it in a field; Name and Symbol are computed again on every access.
 * FundamentalQuantity derives both the dimension and the symbol from one base PhysicalDimension,
 * so each sealed concrete quantity supplies only that base and a display name. Compatible tests a
 * quantity against a unit of measure by comparing their dimensions.
 */
namespace Physics.Quantities
{
	// Abstract physical quantity
	public abstract class PhysicalQuantity
	{
		/// <summary>
		/// Set once by the constructor and not reassigned in this file; the Dimension property
		/// returns this cached value rather than calling GetDimension again.
		/// </summary>
		protected Dimension dimension;
		protected abstract string GetName ();
		protected abstract string GetSymbol ();
		protected abstract Dimension GetDimension ();
		
		public string Name { get { return GetName ();} }
		public string Symbol { get { return GetSymbol (); } }
		public Dimension Dimension { get { return dimension; } }
		
		public PhysicalQuantity () 
		{
			// This is a virtual call from the base constructor, so the subclass override runs
			// before any subclass constructor body. Overrides must not depend on state set there.
			// All overrides shown build their result from constants only.
			dimension = GetDimension ();
		}

		// checks dimension homogenity between quantity and unit of measure
		public static bool Compatible (PhysicalQuantity aQuantity, Units.Unit aUnit)
		{ 
            // Dimensional homogeneity is decided entirely by Dimension.Compatible; the quantity's
            // name and symbol play no part.
            return Dimension.Compatible(aQuantity.Dimension, aUnit.Dimension);
		}
			
	}

	// Fundamental Quantity
	public abstract class FundamentalQuantity: PhysicalQuantity
	{
		/// <summary>
		/// The single base dimension that a fundamental quantity stands for; the dimension and the
		/// symbol below are both derived from it.
		/// </summary>
		protected abstract PhysicalDimension GetBaseDimension ();
		
		protected sealed override Dimension GetDimension ()
		{
			// Builds a dimension from the single base; for example, Length yields a Dimension
			// built from PhysicalDimension.Length alone.
			return new Dimension (GetBaseDimension ());
		}
		
		protected sealed override string GetSymbol ()
		{
			// The symbol is looked up by the enum's integer value, so the order of
			// Symbols.DimensionSymbols must follow the order of the PhysicalDimension members.
			return Symbols.DimensionSymbols [(int) GetBaseDimension ()];
		}
		
		protected FundamentalQuantity () : base ()
		{}
	}
	
	// Derived Quantity
	public abstract class DerivedQuantity : PhysicalQuantity
	{
		
		/// <summary>
		/// Adds nothing of its own, so a derived quantity must implement GetName, GetSymbol and
		/// GetDimension itself.
		/// </summary>
		protected DerivedQuantity () : base ()
		{
		}
	}
	
	// Length Quantity
	public sealed class Length : FundamentalQuantity
	{
		/// <summary>
		/// Each concrete quantity below follows this pattern: its base dimension fixes both
		/// dimension and symbol, and GetName gives only the display name.
		/// </summary>
		protected override PhysicalDimension GetBaseDimension ()
		{
			return PhysicalDimension.Length;
		}
				
		protected override string GetName ()
		{
			return "Length";
		}

		public Length () : base ()
		{}
	}	
	
	// Time Quantity
	public sealed class Time : FundamentalQuantity
	{
		protected override PhysicalDimension GetBaseDimension ()
		{
			return PhysicalDimension.Time;
		}
				
		protected override string GetName ()
		{
			return "Time";
		}

		public Time () : base ()
		{}
	}	

	// Mass Quantity
	public sealed class Mass : FundamentalQuantity
	{
		protected override PhysicalDimension GetBaseDimension ()
		{
			return PhysicalDimension.Mass;
		}
				
		protected override string GetName ()
		{
			return "Mass";
		}

		public Mass () : base ()
		{}
	}	
	
	// Temperature Quantity
	public sealed class Temperature : FundamentalQuantity
	{
		protected override PhysicalDimension GetBaseDimension ()
		{
			return PhysicalDimension.Temperature;
		}
				
		protected override string GetName ()
		{
			return "Temperature";
		}

		public Temperature () : base ()
		{}
	}	
	
	// Electric Current Quantity
	public sealed class ElectricCurrent : FundamentalQuantity
	{
		protected override PhysicalDimension GetBaseDimension ()
		{
			return PhysicalDimension.ElectricCurrent;
		}
				
		protected override string GetName ()
		{
			return "Electric Current";
		}

		public ElectricCurrent () : base ()
		{}
	}	
	
	// Amount of substance Quantity
	public sealed class AmountOfSubstance : FundamentalQuantity
	{
		protected override PhysicalDimension GetBaseDimension ()
		{
			return PhysicalDimension.AmountOfSubstance;
		}
				
		protected override string GetName ()
		{
			return "Amount of Substance";
		}

		public AmountOfSubstance () : base ()
		{}
	}
	
	// Luminous Intensity Quantity
	public sealed class LuminousIntensity : FundamentalQuantity
	{
		protected override PhysicalDimension GetBaseDimension ()
		{
			return PhysicalDimension.LuminousIntensity;
		}
				
		protected override string GetName ()
		{
			return "Luminous Intensity";
		}

		public LuminousIntensity () : base ()
		{}
	}	
	
	// Information Quantity
	public sealed class Information : FundamentalQuantity
	{
		protected override PhysicalDimension GetBaseDimension ()
		{
			return PhysicalDimension.Information;
		}
				
		protected override string GetName ()
		{
			return "Information";
		}

		public Information () : base ()
		{}
	}	

	// Plane Angle Quantity
	public sealed class PlaneAngle : FundamentalQuantity
	{
		protected override PhysicalDimension GetBaseDimension ()
		{
			return PhysicalDimension.PlaneAngle;
		}
				
		protected override string GetName ()
		{
			return "Plane Angle";
		}

		public PlaneAngle () : base ()
		{}
	}	

	// Solid Angle Quantity
	public sealed class SolidAngle : FundamentalQuantity
	{
		protected override PhysicalDimension GetBaseDimension ()
		{
			return PhysicalDimension.SolidAngle;
		}
				
		protected override string GetName ()
		{
			return "Solid Angle";
		}

		public SolidAngle () : base ()
		{}
	}	
}
