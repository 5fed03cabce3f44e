/*
 * Defines the error raised when powers of different base dimensions are combined, and
 * ExponentDimension, which pairs a base dimension with an integer power. Its * and / operators
 * combine two powers of the same base by adding or subtracting their exponents.
 */
using System;
namespace Physics
{
	// Dimensions definitions
	
	public class DifferentDimensionsException : System.Exception {
		public DifferentDimensionsException(string message) : base(message){}
		public DifferentDimensionsException(string message, System.Exception innerException) : base(message, innerException)
		{}	
	}

public struct ExponentDimension
{
	public PhysicalDimension __Base;
	public int Exponent;

	public static ExponentDimension operator * (ExponentDimension x, ExponentDimension y) 
	{
		// Both operators require the same base. For example, Length^2 * Length^3 gives Length^5
		// and Length^2 / Length^3 gives Length^-1, while Length * Time throws.
		if (x.__Base != y.__Base)
			throw new DifferentDimensionsException (Symbols.DifferentDimensionsError);
		ExponentDimension result = new ExponentDimension ();
		result.__Base = x.__Base;
		// A Dimensionless result is fixed at exponent 1, whatever the exponents of the inputs.
		if (result.__Base == PhysicalDimension.Dimensionless) {
			result.Exponent = 1;
		} else {
			result.Exponent = x.Exponent + y.Exponent;
		}
		return result;
	}

	public static ExponentDimension operator / (ExponentDimension x, ExponentDimension y) 
	{
		if (x.__Base != y.__Base)
			throw new DifferentDimensionsException (Symbols.DifferentDimensionsError);
		ExponentDimension result = new ExponentDimension ();
		result.__Base = x.__Base;
		if (result.__Base == PhysicalDimension.Dimensionless) {
			result.Exponent = 1;
		} else {
			result.Exponent = x.Exponent - y.Exponent;
		}
		return result;
	}
  }
}
