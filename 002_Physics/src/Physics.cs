/*
 * Holds shared tables and constants. Symbols supplies the characters and strings used to build
 * unit and dimension text, plus the per-slot dimension tables that Dimension indexes. Constants
 * supplies fixed physical values that unit factors use.
 */
using System;
using System.Collections.Generic;

namespace Physics
{
	public static class Symbols
	{			
		public static readonly char UnitExponentSign = '^';
		public static readonly char UnitSubscriptSign = '_';
		public static readonly char UnitFractionSign = '/';
		public static readonly char UnitSeparationSign = ' ';
		public static readonly char UnitDegreeSign = 'º';
		public static readonly char UnitPermilleSign = '‰';		
		public static readonly char UnitMinuteSign = Char.Parse("'");
		public static readonly char UnitSecondSign = '"';
		public static readonly char UnitAngstromSign = 'Å';
		/// <summary>
		/// Each step divides the previous value: π/180 per degree, a further /60 for an arcminute
		/// (≈ 2.909e-4 rad) and another /60 for an arcsecond.
		/// </summary>
		public static readonly double RadianInDegree = Math.PI / 180;
		public static readonly double RadianInMinute = Math.PI / 180 / 60;
		public static readonly double RadianInSecond = Math.PI / 180 / 60 / 60;
		public static readonly String DifferentDimensionsError = "Operands have different dimensions";
		public static readonly String UnitsOperationError = "Operation not supported";
		/// <summary>
		/// Its length of 11 sets the size of every Dimension exponent array. DimensionSymbols and
		/// DimensionVirtualities must keep that length and order, so that index i describes the
		/// same slot everywhere.
		/// </summary>
		public static readonly int[] ZeroDimensionExponents = new int[11];
		/// <summary>
		/// Entry 0, "1", is what a dimension fraction prints when it has no numerator or no terms
		/// at all.
		/// </summary>
		public static readonly String[] DimensionSymbols = { "1", "L", "T", "M", "Θ", "I", "N", "J", "Υ", "Φ", "Ω" };
		/// <summary>
		/// Slots marked true are the ones Dimension.Compatible skips; here only the last two are
		/// marked.
		/// </summary>
		public static readonly bool[] DimensionVirtualities = { false, false, false, false, false, false, false, false, false, true, true };
		public static readonly List<Char> SubscriptDigits = new List<Char>(new Char[] { '₀', '₁', '₂', '₃', '₄', '₅', '₆', '₇', '₈', '₉' });
		public static readonly List<Char> SuperscriptDigits = new List<Char>(new Char[] { '⁰', '¹', '²', '³', '⁴', '⁵', '⁶', '⁷', '⁸', '⁹' });
		public static readonly Char SuperscriptPlus = '⁺';
		public static readonly Char SuperscriptMinus = '⁻';
		public static readonly Char SubscriptPlus = '₊';
		public static readonly Char SubscriptMinus = '₋';
		public static readonly Char GreekAlpha = 'α';
		public static readonly Char GreekLambda = 'λ';
		public static readonly Char GreekEta = 'η';
		public static readonly Char GreekPhi = 'φ';
		public static readonly Char GreekRho = 'ρ';
		public static readonly Char GreekSigma = 'σ';
		public static readonly Char GreekEpsilon = 'ε';
		public static readonly Char GreekOmega = 'ω';
		public static readonly Char GreekCapitalOmega = 'Ω';
		public static readonly Char GreekMu = 'μ';
		public static readonly Char GreekTau = 'τ';
	}

	/// <summary>
	/// The values are in SI units; for example, SpeedOfLight is in metres per second and BohrRadius
	/// is in metres, which AtomicUnitOfLength uses as its factor.
	/// </summary>
	public class Constants
	{
		public const Double StandardGravity		= 9.80665;
		public const Double StandardAtmosphere	= 101325;
		public const Double SpeedOfLight		= 299792458;
		public const Double NewtonianGravitation = 0.000000000066742867;
		public const Double Planck				= 6.6260689633e-34;	
		public const Double ElectronRestMass	= 9.109382914e-31;
		public const Double ElementaryCharge	= 1.60217656535e-19;
		public const Double BohrRadius			= 5.291772109217e-11;
	}
}
