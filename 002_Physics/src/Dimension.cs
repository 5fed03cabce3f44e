/*
 * Represents a physical dimension as an array of integer exponents with one slot per entry in the
 * Symbols dimension tables, where slot 0 marks the dimensionless case and the other slots hold
 * powers of base dimensions. New dimensions come from the static base instances combined with *, /
 * and ^, which add, subtract or repeat exponents into a fresh object and leave the operands as
 * they were. Equality and hashing read only slots 1 and up. Compatible also skips the slots
 * flagged virtual in Symbols.DimensionVirtualities. The implicit string conversion writes the
 * exponents as a fraction of Symbols.DimensionSymbols.
 */
using System;

namespace Physics
{
	public class Dimension
	{	
		/// <summary>
		/// Only slot 0 is set here, and == ignores slot 0, so this equals any Dimension whose
		/// exponents are all zero, including one made with new Dimension().
		/// </summary>
		public static readonly Dimension Dimensionless = new Dimension(PhysicalDimension.Dimensionless);

		public static readonly Dimension Length = new Dimension(PhysicalDimension.Length);
		public static readonly Dimension Time = new Dimension(PhysicalDimension.Time);
		public static readonly Dimension Mass = new Dimension(PhysicalDimension.Mass);
		public static readonly Dimension Temperature = new Dimension(PhysicalDimension.Temperature);
		public static readonly Dimension ElectricCurrent = new Dimension(PhysicalDimension.ElectricCurrent);
		public static readonly Dimension AmountOfSubstance = new Dimension(PhysicalDimension.AmountOfSubstance);
		public static readonly Dimension LuminousIntensity = new Dimension(PhysicalDimension.LuminousIntensity);
		public static readonly Dimension Information = new Dimension(PhysicalDimension.Information);
		public static readonly Dimension PlaneAngle = new Dimension(PhysicalDimension.PlaneAngle);
		public static readonly Dimension SolidAngle = new Dimension(PhysicalDimension.SolidAngle);
		/// <summary>
		/// GetBaseDimension indexes this array by the enum's integer value, so the entries must
		/// stay in slot order.
		/// </summary>
		public static readonly Dimension[] BaseDimensions = { Dimensionless, Length, Time, Mass, Temperature, ElectricCurrent, AmountOfSubstance, LuminousIntensity, Information, PlaneAngle, SolidAngle };

		private int[] fExponents;
		
		public int[] Exponents
		{
			get { return fExponents; }
		}
		
		public Dimension() : base()
		{
			// The length comes from Symbols.ZeroDimensionExponents, and every slot starts at 0;
			// the operators and loops below assume both operands share this length.
			fExponents = new int[Symbols.ZeroDimensionExponents.Length];
		}
		
		public Dimension(PhysicalDimension _base) : this()
		{
			fExponents[(int)_base] = 1;
		}
		
		public int this[PhysicalDimension index]
		{
			get { return fExponents[(int)index]; }
		}
		
		/// <summary>
		/// Exact comparison of slots 1 and up; slot 0 is skipped, so a product that only differs in
		/// that marker still compares equal.
		/// </summary>
		public static bool operator == (Dimension x, Dimension y)
		{
			if (Object.ReferenceEquals(x, null) && Object.ReferenceEquals(y, null)) return true;
			if ((Object.ReferenceEquals(x, null)) || (Object.ReferenceEquals(y, null))) return false;
			
			int count = x.Exponents.Length;
			for (int i = 1; i < count; i++)
			{
				if (x.Exponents[i] != y.Exponents[i])
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// True when every non-zero slot past 0 is flagged virtual, which includes the all-zero
		/// case.
		/// </summary>
		protected bool VirtualOnly()
		{
			int count = fExponents.Length;
			for (int i = 1; i < count; i++)
			{
				if ((fExponents[i] != 0) && (!IsVirtual((PhysicalDimension)i)))
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Virtual slots are ignored unless both sides contain nothing but virtual slots, in which
		/// case exact == decides. For example, L and L·Φ compare only the L slot and are
		/// compatible, but Dimensionless and Φ are both virtual-only, so == returns false.
		/// </summary>
		public static bool Compatible(Dimension x, Dimension y)
		{
			if (Object.ReferenceEquals(x, null) && Object.ReferenceEquals(y, null)) return true;
			if ((Object.ReferenceEquals(x, null)) || (Object.ReferenceEquals(y, null))) return false;
			
			if ((x.VirtualOnly()) && (y.VirtualOnly()))
			{
				return (x == y);
			}
			
			int count = x.Exponents.Length;
			for (int i = 1; i < count; i++)
			{
				if (!IsVirtual((PhysicalDimension)i))
				{
					if (x.Exponents[i] != y.Exponents[i])
					{
						return false;
					}
				}
			}
			return true;
		}
		
		public static bool operator != (Dimension x, Dimension y)
		{
			return !(x == y);
		}
		
		public override bool Equals(object obj)
		{
			return (this == (obj as Dimension));
		}

		public override int GetHashCode()
		{
			// Skips slot 0 to agree with ==.
			int hash = 17;
			for (int i = 1; i < fExponents.Length; i++)
			{
				hash = unchecked(hash * 31 + fExponents[i]);
			}
			return hash;
		}
		
		/// <summary>
		/// Adds exponents slot by slot; slot 0 is clamped to 1 when non-zero, so Dimensionless *
		/// Dimensionless gives 1 rather than 2.
		/// </summary>
		public static Dimension operator * (Dimension x, Dimension y)
		{
			Dimension result = new Dimension();
			result.fExponents = new int[Symbols.ZeroDimensionExponents.Length];
			for (int i = 0; i < x.Exponents.Length; i++)
			{
				result.fExponents[i] = x.Exponents[i] + y.Exponents[i];
			}
			if (result.fExponents[0] != 0)
			{
				result.fExponents[0] = 1;
			}
			return result;
		}
		
		/// <summary>
		/// Subtracts exponents, so L / L leaves every slot past 0 at zero, which == treats as
		/// Dimensionless.
		/// </summary>
		public static Dimension operator / (Dimension x, Dimension y)
		{
			Dimension result = new Dimension();
			result.fExponents = new int[Symbols.ZeroDimensionExponents.Length];
			for (int i = 0; i < x.Exponents.Length; i++)
			{
				result.fExponents[i] = x.Exponents[i] - y.Exponents[i];
			}
			if (result.fExponents[0] != 0)
			{
				result.fExponents[0] = 1;
			}
			return result;
		}
		
		public static Dimension operator ^ (Dimension x, int y)
		{
			return Power(x, y);
		}
		
		/// <summary>
		/// Starts from Dimensionless and applies * or / |y| times; y = 0 runs no loop and returns
		/// Dimensionless, and y = -2 on T gives T^-2 with slot 0 at 1.
		/// </summary>
		public static Dimension Power(Dimension x, int y)
		{
			Dimension result = new Dimension(PhysicalDimension.Dimensionless);
			if (y > 0)
			{
				for (int i = 1; i <= y; i++)
				{
					result *= x;
				}
			}
			else
			{
				for (int i = -1; i >= y; i--)
				{
					result /= x;
				}
			}
			return result;
		}

		/// <summary>
		/// Slot 0 is skipped; positive exponents go to the numerator and negative ones to the
		/// denominator as absolute values, each followed by a separator. For example, L·T^-2 builds
		/// "L " and "T^2 ", which the fraction step turns into "L/T^2".
		/// </summary>
		public static implicit operator String(Dimension x)
		{
			String result;
			String nn = "";
			String nd = "";
			int exp;
			for (int i = 0; i < x.Exponents.Length; i++)
			{
				if (i != 0)
				{
					exp = x.fExponents[i];
					if (exp > 0)
					{
						switch (exp)
						{
							case 1:
								{
									nn += Symbols.DimensionSymbols[i] + Symbols.UnitSeparationSign;
									break;
								}
							default:
								{
									nn += Symbols.DimensionSymbols[i] + Symbols.UnitExponentSign + exp.ToString() + Symbols.UnitSeparationSign;
									break;
								}
						}
					}
					else if (exp < 0)
					{
						switch (exp)
						{
							case -1:
								{
									nd += Symbols.DimensionSymbols[i] + Symbols.UnitSeparationSign;
									break;
								}
							default:
								{
									nd += Symbols.DimensionSymbols[i] + Symbols.UnitExponentSign + Math.Abs(exp).ToString() + Symbols.UnitSeparationSign;
									break;
								}
						}
					}
				}
			}
			result = ConstructDimensionFraction(ref nn, ref nd);
			return result;
		}
		
		/// <summary>
		/// The ref arguments are overwritten with their trimmed text. Both empty gives "1", an
		/// empty numerator becomes "1" (so "1/T"), and an empty denominator drops the fraction
		/// sign.
		/// </summary>
		public static String ConstructDimensionFraction(ref String n, ref String d)
		{
			n = n.Trim();
			d = d.Trim();
			
			String s;
			String fractionSign;
			String uno = Symbols.DimensionSymbols[0];
			
			if (n == "" && d == "")
			{
				s = uno;
			}
			else
			{
				if (n == "" && d != "")
				{
					n = uno;
				}
				
				if (d == "" && n != "")
				{
					fractionSign = "";
				}
				else
				{
					fractionSign = Symbols.UnitFractionSign + "";
				}

				n = n.TrimEnd();
				d = d.TrimEnd();
				s = n + fractionSign + d;
			}
			return s;
		}
		
		public static Dimension GetBaseDimension(PhysicalDimension index)
		{
			return BaseDimensions[(int)index];
		}
		
		public static bool IsVirtual(PhysicalDimension index)
		{
			bool result = Symbols.DimensionVirtualities[(int)index];
			return result;
		}
				
		/// <summary>
		/// Matching uses ==, so any dimension with no exponents past slot 0 matches Dimensionless
		/// and counts as a base dimension.
		/// </summary>
		public static bool IsBaseDimension(Dimension dimension)
		{
			PhysicalDimension[] classes = (PhysicalDimension[]) Enum.GetValues(typeof(PhysicalDimension));
			for (int i = 0; i < classes.Length; i++)
			{
				if (dimension == GetBaseDimension(classes[i]))
				{
					return true;
				}
			}
			return false;
		}
	}
}
