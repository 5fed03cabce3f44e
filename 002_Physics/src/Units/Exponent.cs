/*
 * Represents powers and products of units and converts values through them. ExponentUnit wraps one
 * unit raised to an integer exponent, with an optional prefix and a numeric factor; its
 * conversions take roots and powers around the wrapped unit's own Direct and Inverse.
 * BaseDerivedUnit holds an ordered array of ExponentUnit components, computes its dimension as
 * their product and chains their conversions. DerivedUnit lets subclasses rebuild that array
 * before the dimension is recomputed. ConstructedUnit is the concrete product built at run time by
 * AddUnit, which merges components that share a base and a prefix.
 */
using System;
namespace Physics.Units
{
	public class UnitsExponentiationException : System.Exception 
  	{
      public UnitsExponentiationException(string message) 
         : base (message)
      {}
      	public UnitsExponentiationException(string message, System.Exception innerException) 
         : base (message, innerException)
      {}	
  	}
  	
  	// basically it is a dimension X to power (exponent)
	public class ExponentUnit : Unit 
	{
		protected Unit fUnit;
		protected UnitPrefix fPrefix;
		protected int fExponent;
		/// <summary>
		/// Dimension of fUnit raised to fExponent, cached by RecreateData. It is refreshed when the
		/// base or the exponent changes, but not when the prefix or factor changes, since neither
		/// alters the dimension.
		/// </summary>
		protected Dimension fDimension;
		/// <summary>
		/// Multiplier applied outside the power; a value of 1 means none, and the factor is then
		/// left out of the symbol.
		/// </summary>
		protected double fFactor;
		
		/// <summary>
		/// The defaults give a plain power of aUnit with no prefix and factor 1. The dimension is
		/// computed at once from aUnit.Dimension, so a null aUnit fails here.
		/// </summary>
		public ExponentUnit (Unit aUnit, int anExponent, UnitPrefix aPrefix = null, double aFactor = 1)
		{
			fUnit = aUnit;
			fExponent = anExponent;
			fPrefix = aPrefix;
			fFactor = aFactor;
			RecreateData ();
		}

		//-------------------------------------------------------------		
		
		protected virtual void RecreateData ()
		{
			// For example, a length unit with exponent 3 yields length cubed.
			fDimension = Dimension.Power (fUnit.Dimension, fExponent);
		}
		
		//-------------------------------------------------------------		

		public int Exponent  
		{ 
			get 
			{ 
				return fExponent; 
			}
			set 
			{ 
				fExponent = value;
				RecreateData ();
			}
		}
		
		public Unit Base
		{ 
			get 
			{ 
				return fUnit; 
			}
			set 
			{ 
				fUnit = value;
				RecreateData ();
			}
		}
						
		public UnitPrefix Prefix
		{ 
			get 
			{ 
				return fPrefix; 
			}
			set 
			{ 
				fPrefix = value; 
			}
		}

		public double Factor
		{ 
			get 
			{ 
				return fFactor; 
			}
			set 
			{ 
				fFactor = value; 
			}
		}

		//-------------------------------------------------------------		
		
		protected override Dimension GetDimension ()
		{
			return fDimension;
		}

		//-------------------------------------------------------------		

		public static string PowerSymbol (string aPrefix, string aSymbol, int anExponent)
		{
			string result = "";
            switch (anExponent)
            {
                case 0:
                    result = aPrefix;
                    break;
                case 1:
                    result = aPrefix + aSymbol;
                    break;
                case -1:
                    result = aPrefix + aSymbol;
                    break;
                default:
                    result = aPrefix + aSymbol + Symbols.UnitExponentSign + Math.Abs(anExponent).ToString();
                    break;
            }
            return result;
        }

		//-------------------------------------------------------------		
		
		public static string UnitSymbol (string aPrefix, string aSymbol, int anExponent)
		{
			string result = "";
            switch (anExponent)
            {
                case 0:
                    result = aPrefix;
                    break;
                case 1:
                    result = aPrefix + aSymbol;
                    break;
                case -1:
                    result = "1" + Symbols.UnitFractionSign + aPrefix + aSymbol;
                    break;
                default:
                    string s;
                    s = aPrefix + aSymbol + Symbols.UnitExponentSign + Math.Abs(anExponent).ToString();
                    if (anExponent > 0) result = s; else result = "1" + Symbols.UnitFractionSign + s;
                    break;
            }
            return result;
        }

		//-------------------------------------------------------------		
		
		public string PowerSymbol ()
		{
			string pfix = "";
			if (fPrefix != null)
				pfix = fPrefix.Prefix ();
				string __factor = "";
			if (fFactor != 1) {
				__factor = fFactor.ToString () + " ";
			}
			return (__factor + PowerSymbol (pfix, fUnit.Symbol, fExponent)).Trim ();
		}
		
		/// <summary>
		/// Builds the same way but through UnitSymbol, so a standalone ExponentUnit shows negative
		/// powers as fractions.
		/// </summary>
		protected override string GetSymbol ()
		{
			string pfix = "";
			if (fPrefix != null)
				pfix = fPrefix.Prefix ();
			string __factor = "";
			if (fFactor != 1) {
				
				__factor = fFactor.ToString () + " ";
			}
			return (__factor + UnitSymbol (pfix, fUnit.Symbol, fExponent)).Trim ();
		}

		//-------------------------------------------------------------		
		protected override string GetName ()
		{
			return GetSymbol ();
		}
		protected override string GetPlural ()
		{
			return GetSymbol ();
		}
		
		//-------------------------------------------------------------		
		protected void SetFactor (double aFactor)
		{
			// A zero factor is ignored and the previous factor is kept.
			if (aFactor == 0)
				return;
			fFactor = aFactor;
		}
		
		protected void SetPrefix (UnitPrefix aPrefix)
		{
			fPrefix = aPrefix;
		}
		
		//-------------------------------------------------------------		
		public override double Direct (double value)
		{
			if (fExponent != 0) {
				double __exponent;
				if (fPrefix != null)
					__exponent = fPrefix.Value ();
				else
					__exponent = 1;
				__exponent = Math.Pow (__exponent, fExponent);
				double I = Math.Sign (value);
				double __result;
				// Zero skips the root, which for a negative exponent would be Math.Pow(0,
				// negative), that is, infinity.
				if (value == 0) {
					__result = 0;
				} else {
					__result = I * Math.Pow (Math.Abs (value * __exponent), 1d / fExponent);
				}
				__result = fUnit.Direct (__result);
				I = Math.Sign (__result);
				// A zero result from the wrapped unit is returned as 0 without Factor, for the
				// same reason.
				if (__result != 0) {
					__result = fFactor * I * Math.Pow (Math.Abs (__result), fExponent);
				}
				return __result;
			} else {
				// With exponent 0, the value is only scaled by Factor; the prefix and the wrapped
				// unit are not used.
				return value * fFactor;
			}			
		}

		//-------------------------------------------------------------		
		public override double Inverse (double __base)
		{
			// Divides by Factor, takes the root, applies the base's Inverse, raises the result,
			// then divides by prefix^Exponent. For a zero-based linear base this undoes Direct.
			if (fExponent != 0) {			
				// Factor is removed first, mirroring the last step of Direct.
				__base = __base / fFactor;
				double I = Math.Sign (__base);
				double __result;
				double __exponent;
				if (__base == 0) {
					__result = 0;
				} else {
					__result = I * Math.Pow (Math.Abs (__base), 1d / fExponent);
				}
				__result = fUnit.Inverse (__result);
				I = Math.Sign (__result);
				if (__result != 0) {
					__result = I * Math.Pow (Math.Abs (__result), fExponent);
				}
				// Multiplies by (1/prefix)^Exponent, the reciprocal of Direct's first step; for
				// example, prefix 1000 with exponent 2 multiplies by 0.000001.
				if (fPrefix != null)
					__exponent = 1 / fPrefix.Value ();
				else
					__exponent = 1;
				__exponent = Math.Pow (__exponent, fExponent);
				__result = __result * __exponent;
				return __result;
			} else {
				// With exponent 0, this undoes Direct's plain scaling.
				return __base / fFactor;
			}
		}

		//-------------------------------------------------------------		
		public override double DirectScale ()
		{
			// Computes the scale without any offset as Factor × (prefix × wrapped scale)^Exponent.
			// For example, factor 1, prefix 1000, wrapped scale 1 and exponent 2 give 1,000,000;
			// exponent 0 gives just Factor.
			if (fExponent != 0) {
				double __exponent;
				if (fPrefix != null)
					__exponent = fPrefix.Value ();
				else
					__exponent = 1;
				double Fk = fFactor * Math.Pow (__exponent * fUnit.DirectScale (), fExponent);
				return Fk;
			} else {
				return fFactor;
			}
		}
		
		//-------------------------------------------------------------		
		public override double InverseScale ()
		{
			return 1 / DirectScale ();
		}
		
		//-------------------------------------------------------------		
		public sealed override bool IsZeroBased ()
		{
			// A missing base counts as zero-based; otherwise the answer is the wrapped unit's,
			// whatever the exponent or prefix.
			if (fUnit != null)
				return fUnit.IsZeroBased ();
			else
				return true;
		}
	}

	//----------------------------------------------------------------
	// Abstract Base for Derived and Constructed
	public abstract class BaseDerivedUnit : Unit
	{
		/// <summary>
		/// Components in product order; the constructor starts this as an empty array.
		/// </summary>
		protected ExponentUnit[] fUnits;
		protected Dimension fDimension;

		public BaseDerivedUnit ()
		{
			fUnits = new ExponentUnit[0];
			// This is a virtual call from the constructor, so DerivedUnit.RecreateUnits runs
			// before any subclass constructor body.
			RecreateData ();
		}

		//-------------------------------------------------------------		
		protected virtual void RecreateData ()
		{
			// Starts from Dimensionless and multiplies in each component's dimension, so a unit
			// with no components is dimensionless. For example, m^1 and s^-2 give length ×
			// time^-2.
			fDimension = new Dimension (PhysicalDimension.Dimensionless);
			for (int __i = 0; __i < fUnits.Length; __i ++) fDimension *= fUnits [__i].Dimension;
		}

		protected override Dimension GetDimension ()
		{
			return fDimension;
		}
		
		//-------------------------------------------------------------		
		public override double Direct (double value)
		{
			// Chains the components first to last, each feeding its result to the next.
			double result = value;
			int Count = fUnits.Length;
			for (int i = 0; i < Count; i++) {
				result = fUnits[i].Direct (result);
			}
			return result;
		}

		//-------------------------------------------------------------		
		public override double Inverse (double __base)
		{
			double result = __base;
			int Count = fUnits.Length;
			// Undoes Direct by applying the component inverses last to first.
			for (int i = Count - 1; i >= 0; i--) {
				result = fUnits[i].Inverse (result);
			}
			return result;
		}

		//-------------------------------------------------------------		
		public override double DirectScale ()
		{
			// Product of the component scales; with no components it is 1.
			double result = 1;
			int Count = fUnits.Length;
			for (int i = 0; i < Count; i++) {
				result *= fUnits[i].DirectScale ();
			}
			return result;
		}
		
		//-------------------------------------------------------------		
		public override double InverseScale ()
		{
			double result = 1 / DirectScale ();
			return result;
		}

		//-------------------------------------------------------------		
		public sealed override bool IsZeroBased ()
		{
			// Returns false if any non-null component is not zero-based; null entries are skipped,
			// and an empty unit counts as zero-based.
			for (int __i = 0; __i < fUnits.Length; __i ++)
			{
				if (fUnits [__i] != null)
				{
					if (!fUnits [__i].IsZeroBased ())
					{
						return false;
					}
				}
			}
			return true;
		}
	}

	//----------------------------------------------------------------
	// Derived abstract unit of measure
	public abstract class DerivedUnit : BaseDerivedUnit
	{
		/// <summary>
		/// Subclasses fill fUnits here. It runs before every dimension recompute, including the one
		/// triggered from the base constructor.
		/// </summary>
		protected abstract void RecreateUnits ();

		//-------------------------------------------------------------		
		protected override void RecreateData ()
		{
			// The order matters: the components must be rebuilt before base.RecreateData
			// multiplies their dimensions.
			RecreateUnits ();
			base.RecreateData ();
		}

		//-------------------------------------------------------------		
		protected DerivedUnit () : base ()
		{}
	}

	//----------------------------------------------------------------
	// Constructed concrete unit of measure
	public sealed class ConstructedUnit : BaseDerivedUnit 
	{
		protected override string GetName ()
		{
			return GetSymbol (); 
		}
		
		protected override string GetPlural ()
		{
			return GetSymbol (); 
		}
		
		/// <summary>
		/// Splits components by the sign of their exponent: positive ones go into one string and
		/// zero or negative ones into another, each followed by UnitSeparationSign. PowerSymbol
		/// writes no minus sign; Dimension.ConstructDimensionFraction then joins the two parts.
		/// </summary>
		protected override string GetSymbol ()
		{
			string positive = "";
			string negative = "";
			int Count = UnitCount;
			for (int i = 0; i < Count; i++)
			{
				int E = fUnits [i].Exponent;
				if (E > 0) positive = positive + fUnits [i].PowerSymbol () + Symbols.UnitSeparationSign;  else negative = negative + fUnits [i].PowerSymbol () + Symbols.UnitSeparationSign;
			}			
			return Dimension.ConstructDimensionFraction (ref positive, ref negative);
		}
		
		//-------------------------------------------------------------		
		protected override void RecreateData ()
		{
			base.RecreateData ();
		}

		//-------------------------------------------------------------		
		internal int FindUnit (ExponentUnit value)
		{
			int Count = UnitCount;
			for (int i = 0; i < Count; i++) {
				if (this [i].Base == value.Base && this[i].Prefix == value.Prefix)
					return i;
			}
			return -1;
		}
		
		//-------------------------------------------------------------		
		public bool AddUnit (ExponentUnit aUnit)
		{
			bool result = aUnit != null;
			// check aUnit is valid and its value is not one
			if (!result)
				return result;
			if (aUnit.Base != null)
				{
					if (aUnit.Base is Dimensionless)
			            if (aUnit.Factor == 1) return true;
				}
			// check aUnit exponent is not zero and its value is not one
            if (aUnit.Exponent == 0 && aUnit.Factor == 1) return true;
            // Find unit with different or the same exponent
            int __i = FindUnit (aUnit);
            Unit __Base;
            UnitPrefix __Prefix;
            double __Factor;
            int __Exp;
			if (__i >= 0) 
				{
				// set base, prefix and factor
				__Base = aUnit.Base;
				__Prefix = aUnit.Prefix;
				__Factor = aUnit.Factor * this [__i].Factor;				
				__Exp = aUnit.Exponent + this [__i].Exponent;
				// find and replace unit with different exponent
				if (__Exp != 0) 
					{
					// A non-zero sum replaces the entry in place with a new ExponentUnit, keeping
					// its position in the product.
					fUnits [__i] = new ExponentUnit (__Base, __Exp, __Prefix, __Factor);
					} 
				else
					{
					int Count = UnitCount;
					// When exponents cancel, as with m^2 and m^-2, a factor of 1 with other
					// components present removes the entry by shifting later ones down. Otherwise
					// the entry becomes a dimensionless component carrying the factor, so a lone
					// m^2 × m^-2 leaves one dimensionless factor-1 entry rather than an empty
					// product.
					if (__Factor == 1 && Count > 1)
						{
						for (int idx = __i + 1; idx < Count; idx ++) fUnits[idx - 1] = fUnits [idx];
						Array.Resize <ExponentUnit> (ref fUnits, Count - 1);
						}
					else
						{
						fUnits [__i] = new ExponentUnit (DimensionlessUnitValue, 1, null, __Factor);
						}					
					}
				} 
			else 
				{
					int Count = UnitCount;
					if (Count == 0) 
						{
							fUnits = new ExponentUnit[1];
							fUnits[0] = aUnit;
						} 
					else 
						{
							Array.Resize <ExponentUnit > (ref fUnits, Count + 1);
							fUnits[Count] = aUnit;
						}					
				}
			// Reached only after the array changed; the early returns leave the dimension as it
			// was.
			RecreateData();
			return result;
		}

		//-------------------------------------------------------------		
		public bool AddUnit (ConstructedUnit aUnit)
		{
			// Merges each component of aUnit in order through the single-component overload.
			// Returns false for a null or empty aUnit; the per-component results are not checked.
			bool result = (aUnit != null && aUnit.UnitCount > 0);
			if (result) 
				{
				for (int i = 0; i < aUnit.UnitCount; i++) {
					AddUnit (aUnit[i]);
					}
				}
			return result;
		}
		
		public bool DeleteUnit (int index)
		{
			// An out-of-range index returns false with no change; otherwise later entries shift
			// down by one, the array shrinks and the dimension is recomputed.
			bool result = (index >= 0 && index < UnitCount);
			if (result) {
				for (int i = index; i < UnitCount - 1; i++) {
					fUnits [i] = fUnits [i + 1];
				}
				Array.Resize <ExponentUnit > (ref fUnits, UnitCount - 1);
				RecreateData ();
			}
			return result;
		}

		//-------------------------------------------------------------		
		public int UnitCount 
		{
			get { 
				if (fUnits == null) return 0; else return fUnits.Length; }
		}

		public ExponentUnit this[int index] 
		{
			get {
				// An out-of-range index returns null rather than throwing.
				if (index >= 0 && index < UnitCount) {
					return fUnits [index]; 
				} else {
					return null; 
				} 
			}
		}
	}
}
