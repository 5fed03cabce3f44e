/*
 * Builds the abstract hierarchy of linear units that are tied to one base dimension. BaseUnit
 * turns GetBaseDimension into a full Dimension. BaseZeroUnit fixes the offset at zero and reports
 * the unit as zero-based. Each per-dimension class then only names its base, leaving the factor,
 * names and symbols to concrete subclasses. Temperature and dimensionless units do not go through
 * BaseZeroUnit, so their subclasses must supply the offset themselves.
 */
namespace Physics.Units
{
	// 7 SI base units, dimensionless and information units
	public abstract class BaseUnit: LinearUnit
	{
		protected abstract PhysicalDimension GetBaseDimension();
		/// <summary>
		/// Calls the abstract method on every access; nothing is cached.
		/// </summary>
		protected PhysicalDimension BaseDimension { get { return GetBaseDimension (); } }
		
		protected override Dimension GetDimension ()
		{
			return new Dimension (GetBaseDimension());
		}
		
		protected BaseUnit () : base () 
		{
		}
	}

	// Abstract Zero (0) Based Base Unit
	public abstract class BaseZeroUnit: BaseUnit
	{
		// Delta
		protected override double GetDelta ()
		{
			// With a zero offset, LinearUnit.Direct becomes a pure scaling: value times Factor.
			return 0;
		}
		
		/// <summary>
		/// Sealed so that subclasses cannot report otherwise; this agrees with the zero delta but
		/// does not read it.
		/// </summary>
		public sealed override bool IsZeroBased ()
		{
			return true;
		}
		
		// Constructor		
		protected BaseZeroUnit (): base () 
		{
		}
	}

	// Dimentionless base unit
	public abstract class DimensionlessUnit: BaseUnit
	{
		/// <summary>
		/// Dimensionless units derive from BaseUnit directly, so a concrete one must supply
		/// GetDelta as well as GetFactor.
		/// </summary>
		protected override PhysicalDimension GetBaseDimension ()
		{
			return PhysicalDimension.Dimensionless;
		}
			
		protected DimensionlessUnit () : base ()
		{
		}
	}
	
	// Length unit of measure
	public abstract class LengthUnit: BaseZeroUnit
	{
		protected override PhysicalDimension GetBaseDimension ()
		{
			return PhysicalDimension.Length;
		}
		
		protected LengthUnit () : base ()
		{
		}
	}
	
	// Time unit of measure
	public abstract class TimeUnit: BaseZeroUnit
	{
		protected override PhysicalDimension GetBaseDimension ()
		{
			return PhysicalDimension.Time;
		}
		protected TimeUnit () : base () 
		{
		}
	}
	
	// Mass unit of measure
	public abstract class MassUnit: BaseZeroUnit
	{
		protected override PhysicalDimension GetBaseDimension ()
		{
			return PhysicalDimension.Mass;
		}

		protected MassUnit () : base ()
		{
		}
	}
	
	// Temperature unit of measure
	public abstract class TemperatureUnit: BaseUnit
	{
		/// <summary>
		/// Temperature units bypass BaseZeroUnit, so each concrete one supplies its own Delta.
		/// </summary>
		protected override PhysicalDimension GetBaseDimension ()
		{
			return PhysicalDimension.Temperature;
		}

		/// <summary>
		/// Sealed to false, replacing LinearUnit's Delta == 0 test, so a temperature unit is
		/// reported as not zero-based even when its delta is zero.
		/// </summary>
		public sealed override bool IsZeroBased ()
		{
			return false;
		}

		protected TemperatureUnit () : base ()
		{
		}
	}
	
	// Electric Current unit of measure
	public abstract class ElectricUnit: BaseZeroUnit
	{
		protected override PhysicalDimension GetBaseDimension ()
		{
			return PhysicalDimension.ElectricCurrent;
		}

		protected ElectricUnit () : base ()
		{
		}
	}

	// Amount of substance unit of measure
	public abstract class AmountUnit: BaseZeroUnit
	{
		protected override PhysicalDimension GetBaseDimension ()
		{
			return PhysicalDimension.AmountOfSubstance;
		}

		protected AmountUnit () : base ()
		{
		}
	}

	// Luminous Intensity unit of measure
	public abstract class LuminousIntensityUnit: BaseZeroUnit
	{
		protected override PhysicalDimension GetBaseDimension ()
		{
			return PhysicalDimension.LuminousIntensity;
		}

		protected LuminousIntensityUnit () : base ()
		{
		}
	}

	// Information unit of measure
	public abstract class InformationUnit: BaseZeroUnit
	{
		protected override PhysicalDimension GetBaseDimension ()
		{
			return PhysicalDimension.Information;
		}

		protected InformationUnit () : base ()
		{
		}
	}
	
	// Plane Angle unit of measure
	public abstract class PlaneAngleUnit: BaseZeroUnit
	{
		protected override PhysicalDimension GetBaseDimension ()
		{
			return PhysicalDimension.PlaneAngle;
		}

		protected PlaneAngleUnit () : base ()
		{
		}
	}
	
	// Solid Angle unit of measure
	public abstract class SolidAngleUnit: BaseZeroUnit
	{
		protected override PhysicalDimension GetBaseDimension ()
		{
			return PhysicalDimension.SolidAngle;
		}
		
		protected SolidAngleUnit () : base ()
		{
		}
	}
}
