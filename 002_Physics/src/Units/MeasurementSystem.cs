/*
 * Models a measurement system as one base unit per dimension slot, filled by CreateBaseUnits when
 * the object is constructed. CreateStandardUnit combines those base units into a ConstructedUnit
 * that matches any Dimension. SI supplies concrete units in slot order, CustomSystem starts with
 * empty slots, and Systems keeps one shared SI instance.
 */
using System;
using NRTE;

using Physics;

namespace Physics.Units
{	
	public abstract class MeasurementSystem
	{
		protected Unit[] fBaseUnits;
		
		protected abstract Unit[] CreateBaseUnits();
		
		public MeasurementSystem()
			: base()
		{
			// This virtual call runs before any derived constructor body, so a CreateBaseUnits
			// override cannot rely on fields that the subclass sets later.
			fBaseUnits = CreateBaseUnits();
		}
		
		public Unit this[PhysicalDimension index]
		{
			// Slots are indexed by the enum's integer value, so base-unit arrays must follow the
			// same order as Dimension.BaseDimensions.
			get { return fBaseUnits[(Int32)index]; }
		}
		
		/// <summary>
		/// Adds one ExponentUnit for each slot with a non-zero exponent, slot 0 included. For
		/// example, L·T^-2 in SI becomes metre^1 and second^-2.
		/// </summary>
		public Unit CreateStandardUnit(Dimension dimension)
		{
			ConstructedUnit result = new ConstructedUnit();

			PhysicalDimension[] classes = (PhysicalDimension[]) Enum.GetValues(typeof(PhysicalDimension));
			for (int i = 0; i < classes.Length; i++)
			{
				int index = dimension[classes[i]];
				if (index != 0)
				{
					Unit j = this[classes[i]];
					result.AddUnit(new ExponentUnit(j, index, null, 1));
				}
			}
			
			return result;
		}
	}
	
	public class CustomSystem : MeasurementSystem
	{
		protected override Unit[] CreateBaseUnits()
		{
			// One empty slot per base dimension, left for callers to fill.
			return new Unit[Dimension.BaseDimensions.Length];
		}
		
		protected String name;
		
		public override String ToString()
		{
			return Name;
		}
		
		public String Name
		{
			get { return name; }
			set { name = value; }
		}
		
		public CustomSystem()
			: base()
		{
			Name = "Custom";
		}
	}
	
	public sealed class SI : MeasurementSystem
	{
		public SI()
			: base()
		{
		}
		
		protected override Unit[] CreateBaseUnits()
		{
			Unit[] result;
			// The order follows the dimension slots: dimensionless, length, time, mass,
			// temperature, current, amount, luminous intensity, information, plane angle, solid
			// angle.
			result = new Unit[] { new Dimensionless(), new Metre(), new Second(), new Kilogram(), new Kelvin(), new Ampere(), new Mole(), new Candela(), new Bit(), new Radian(), new Steradian() };
			return result;
		}
		
		public override String ToString()
		{
			return "SI";
		}

	}
	
	public sealed class US : MeasurementSystem
	{
		public US()
			: base()
		{
		}
		
		protected override Unit[] CreateBaseUnits()
		{
			throw new System.NotImplementedException("US");
		}
		
		public override String ToString()
		{
			return "US";
		}
	}
	
	public sealed class Natural : MeasurementSystem
	{
		public Natural()
			: base()
		{
		}
		
		protected override Unit[] CreateBaseUnits()
		{
			throw new System.NotImplementedException("Natural");
		}
		
		public override String ToString()
		{
			return "Natural";
		}
	}
	
	public static class Systems
	{
		/// <summary>
		/// Created once by the static constructor and shared by every caller.
		/// </summary>
		public static readonly MeasurementSystem SI;
		
		static Systems()
		{
			SI = new SI();
		}
	}
}
