/*
 * Shared complex constants: π/2 and both infinities on the real axis with zero imaginary part, and
 * NaN in both parts.
 */
using System;


namespace Mathematics
{
	public static class ComplexConstants
	{
		public static readonly System.Numerics.Complex Pi05 = new System.Numerics.Complex(Math.PI / 2, 0);
		public static readonly System.Numerics.Complex PositiveInfinity = new System.Numerics.Complex(Double.PositiveInfinity, 0);
		public static readonly System.Numerics.Complex NegativeInfinity = new System.Numerics.Complex(Double.NegativeInfinity, 0);
		public static readonly System.Numerics.Complex NaN = new System.Numerics.Complex(Double.NaN, Double.NaN);
	}
}
