/*
 * Defines the abstract unit of measure that all unit classes derive from, with conversions through
 * a common base system: Direct maps a value in this unit to the base, Inverse maps it back, and
 * Convert chains the two across units. Units compare equal and hash by symbol. The ^, * and /
 * operators build new units: powers become ExponentUnit or ConstructedUnit, and products merge
 * both sides into a new ConstructedUnit through AddUnit, so matching bases combine their
 * exponents.
 */
using System;
namespace Physics.Units
{
	// Abstract Unit of Measure
	public abstract class Unit
	{
		protected abstract string GetName ();
		protected abstract string GetPlural ();
		protected abstract string GetSymbol ();
		protected abstract Dimension GetDimension ();

		public string Name { get { return GetName ();} }
		public string Plural { get { return GetPlural ();} }
		public string Symbol { get { return GetSymbol ();} }
		public Dimension Dimension { get { return GetDimension ();} }

		public abstract double Direct (double value);		
		public abstract double Inverse (double __base);
		public abstract double DirectScale ();
		public abstract double InverseScale ();
		public abstract bool IsZeroBased ();
		
		public static bool Convertible (Unit _from, Unit _to)
		{
			// Throws instead of returning false: UnitsUnconvertibleException for a null side, and
			// again for unequal dimensions, with both dimensions shown in the message through
			// Dimension's string conversion.
			bool result = (_from != null && _to != null);
			if (!result) {
				throw new UnitsUnconvertibleException ("Unit(s) not assigned");
			}
			result = Dimension.Compatible (_from.Dimension, _to.Dimension);
			if (!result) {
				string __s__ = (string)_from.Dimension;
				__s__ = __s__ + "<>" + (string)_to.Dimension;
				throw new UnitsUnconvertibleException ("Units must have equal dimensions." + Environment.NewLine + __s__);
			}
			return result;
		}
		
		public static double Convert (Unit _from, Unit _to, double value)
		{
			// Converts through the base system (value, then _from.Direct, then _to.Inverse)
			// without checking dimensions or nulls.
			double result = _to.Inverse (_from.Direct(value));
			return result;
		}
		
		public static double ScaleFactor (Unit _from, Unit _to)
		{
			if (!Convertible (_from, _to))
				return double.NaN;
			// For example, a source scale of 1000 and a target inverse scale of 1 give 1000.
			double result = _from.DirectScale () * _to.InverseScale ();
			return result;
		}
		
		public Unit ()
		{
		}
		
		// Override some basic operators
		public override bool Equals (object obj)
		{
			// Equality means equal symbols, so distinct unit objects with the same symbol are
			// equal; GetHashCode hashes the symbol to stay consistent with this.
			return (this == (obj as Unit));
		}
		
		public override int GetHashCode ()
		{
			return Symbol.GetHashCode ();
		}

		public override string ToString ()
		{
			return Symbol;
		}
		
		public static implicit operator Unit (double value)
		{
			// A plain number becomes a dimensionless power-1 unit carrying the number as its
			// factor; for example, 2.5 gives a factor-2.5 unit.
			ExponentUnit result = new ExponentUnit (new Dimensionless (), 1, null, value);
			return result;
		}
		
		public static implicit operator string (Unit value)
		{
			return value.Symbol;
		}
		
		public static bool operator == (Unit x, Unit y)
		{
            // Two nulls are equal and a single null is not; otherwise the symbols decide. The
            // casts to object avoid recursing into this operator.
            if (((object)x) == null && ((object)y) == null) return true;
            else if ((((object)x) == null && ((object)y) != null) || (((object)x) != null && ((object)y) == null)) return false;
            else return (x.Symbol == y.Symbol);
		}

		public static bool operator != (Unit x, Unit y)
		{
            return !(x == y);			
		}
		
		/// <summary>
		/// Shared instance returned by ^ for exponent 0 and used by ConstructedUnit to hold a
		/// factor left after exponents cancel.
		/// </summary>
		protected static readonly Unit DimensionlessUnitValue = new Dimensionless();

		// Operationss
		// ^
		protected static ExponentUnit PowerExp (ExponentUnit value, int exponent)
		{
			// Keeps the base and prefix, multiplies the exponent and raises the factor: factor 2
			// and exponent 3 raised to 2 give factor 4 and exponent 6.
			UnitPrefix Prefix = value.Prefix;
			Unit Base = value.Base;
			double Factor = Math.Pow (value.Factor, exponent);
			int Exp = value.Exponent * exponent;
			ExponentUnit result = new ExponentUnit (Base, Exp, Prefix, Factor);
			return result;			
		}
		
		protected static ExponentUnit PowerBaseOrDerived (Unit BaseOrDerivedUnit, int exponent)
		{
			ExponentUnit result = new ExponentUnit (BaseOrDerivedUnit, exponent);
			return result;
		}
		
		protected static ConstructedUnit PowerConstructed (ConstructedUnit value, int exponent)
		{
			// Raises each component separately into a new product; for example, (m × s^-1)^2 gives
			// m^2 × s^-2.
			ConstructedUnit result = new ConstructedUnit ();
			int Count = value.UnitCount;
			for (int i = 0; i < Count; i++) {
				ExponentUnit item = PowerExp (value [i], exponent);
				if (item != null)
					result.AddUnit (item);
			}
			return result;
		}

		public static Unit operator ^ (Unit value, int exponent)
		{
			// The checks run in order. Exponent 0 or a dimensionless value returns the shared
			// dimensionless unit at once. ConstructedUnit and ExponentUnit are handled before the
			// wider BaseUnit or DerivedUnit test. Any other Unit subclass throws
			// UnitsOperationException.
			if (exponent == 0) return DimensionlessUnitValue;
			if (value is Dimensionless) return DimensionlessUnitValue; 
            ConstructedUnit cu = value as ConstructedUnit;
            if (cu != null) return PowerConstructed(cu, exponent);
            ExponentUnit eu = value as ExponentUnit;
            if (eu != null) return PowerExp(eu, exponent);
            if ((value is BaseUnit) || (value is DerivedUnit)) return PowerBaseOrDerived(value, exponent);
            throw new UnitsOperationException(Symbols.UnitsOperationError + " ^");
		}
		// *
		protected static ConstructedUnit MultiplyConstructed (ConstructedUnit x, ConstructedUnit y)
		{
			// Adds both operands' components to a new product, leaving the operands' own arrays
			// unchanged; shared bases merge, so m × s^-1 times s gives m.
			ConstructedUnit result = new ConstructedUnit ();
			result.AddUnit (x);
			result.AddUnit (y);
			return result;
		}
		
		protected static ConstructedUnit CreateConstructed (Unit u)
		{
			// A ConstructedUnit is returned as the same instance; an ExponentUnit, base unit or
			// derived unit is wrapped in a new one-component product; anything else gives null.
			if (u is ConstructedUnit)
				return u as ConstructedUnit;
			ExponentUnit exp = null;
			exp = (u as ExponentUnit);
			if (exp == null)
				if (u is BaseUnit || u is DerivedUnit)
					exp = new ExponentUnit (u, 1);
			if (exp != null) {
				ConstructedUnit result = new ConstructedUnit ();
				result.AddUnit (exp);
				return result;
			}
			return null;
		}
		
		public static Unit operator * (Unit x, Unit y)
		{
			// Units with equal symbols are squared instead, so m * m becomes m^2.
			if (x == y)
				return x ^ 2;
			ConstructedUnit xcs = CreateConstructed (x);
			ConstructedUnit ycs = CreateConstructed (y);
			if (xcs != null && ycs != null)
				return MultiplyConstructed (xcs, ycs);
			throw new UnitsOperationException (Symbols.UnitsOperationError + " *");
		}
	
		// /
		public static Unit operator / (Unit x, Unit y)
		{
			// Division is multiplication by the reciprocal, so m / s becomes m * s^-1.
			Unit result = x * (y ^ (-1));
			return result;
		}

	}
}
