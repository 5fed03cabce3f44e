using System;
using System.Numerics;

namespace Mathematics.Special
{
	/// <summary>
	/// Abstract class for Legendre polynomials calculation.
	/// </summary>
	public abstract class LegendrePolynomial
	{
		/// <summary>
		/// Array to fill N polynomial values
		/// </summary>
		protected double[] fnValues;
		/// <summary>
		/// Array to fill dN polynomial values
		/// </summary>
		protected double[] fdnValues;
		/// <summary>
		/// Array to fill d2N polynomial values
		/// </summary>
		protected double[] fd2nValues;
		/// <summary>
		/// Array to fill powers of argument
		/// </summary>
		protected double[] fnmPowers;
		/// <summary>
		/// Array to fill powers for dN polynomial
		/// </summary>
		protected double[] fdnmPowers;


		/// <summary>
		/// Fills the array fnValues with values of N polynomial
		/// </summary>
		/// <param name="n">Upper index of polynomial</param>
		/// <param name="x">Argument</param>
		protected abstract void FillN(int n, double x);

		/// <summary>
		/// Fills the array fdnValues with values of dN polynomial
		/// </summary>
		/// <param name="n">Upper index of polynomial</param>
		/// <param name="x">Argument</param>
		protected abstract void FilldN(int n, double x);

		/// <summary>
		/// Fills the array fd2nValues with values of dN polynomial
		/// </summary>
		/// <param name="n">Upper index of polynomial</param>
		/// <param name="x">Argument</param>
		protected abstract void Filld2N(int n, double x);

		/// <summary>
		/// Fills the array of values with powers of x from 0-th to pmax-th
		/// </summary>
		/// <param name="x">The value of argument</param>
		/// <param name="pmax">Maximum power to fill</param>
		/// <param name="powers">Linear array of powers</param>
		protected static void FillPowers(double x, int pmax, ref double[] powers)
		{
			int i;
			// The array only grows when it is shorter than pmax + 1 and never shrinks, so entries
			// past pmax keep earlier values. The array must not be null, since its Length is read
			// first.
			if (powers.Length < pmax + 1)
			{	// If array length is not specified then make array of specified length
				// Reallocating replaces the caller's reference, which is why powers is passed by
				// ref.
				powers = new double[pmax + 1];
			}
			// x^0 is taken as 1 even for x = 0. If pmax is below 0 and the array is empty, this
			// assignment throws, because nothing was allocated.
			powers[0] = 1.0;
			// Each power is built from the previous one. Example: x = 2 with pmax = 3 fills 1, 2,
			// 4, 8.
			for (i = 1; i <= pmax; i++)
			{
				powers[i] = powers[i - 1] * x;
			}
		}

		/// <summary>
		/// Empty rather than null arrays let FillPowers grow them on first use. This runs from the
		/// base constructor, so an override executes before the derived constructor body. An
		/// override that does not call this one must set every array itself, or FillPowers meets a
		/// null.
		/// </summary>
		protected virtual void InitVariables()
		{
			fnValues = new double[0];
			fdnValues = new double[0];
			fd2nValues = new double[0];
			fnmPowers = new double[0];
			fdnmPowers = new double[0];
		}

		public LegendrePolynomial()
		{
			// Every derived instance gets its starting arrays from here.
			InitVariables();
		}
	}

	/// <summary>
	/// Implementation class for Legendre polynomials calculations of first kind.
	/// </summary>
	public abstract class LegendrePolynomialI : LegendrePolynomial
	{

		/// <summary>
		/// Calculates value of N order Legendre polynomial of first kind at argument x.
		/// </summary>
		/// <param name="n">Degree of polynomsial N</param>
		/// <param name="x">Argument</param>
		/// <returns>Value of N polynomial at x</returns>
		/// <remarks>Uses base double precision.</remarks>
		public abstract double Pn(int n, double x);
		///<summary>
		///Computes e first derivative of the Legendre polynomial Pn(x)
		///</summary>
		///<param name="n">Degree of polynomsial N</param>
		///<param name="x">Argument</param>
		public abstract double dPn(int n, double x);
		///<summary>
		///Computes e second derivative of the Legendre polynomial Pn(x)
		///</summary>
		///<param name="n">Degree of polynomsial N</param>
		///<param name="x">Argument</param>
		public abstract double d2Pn(int n, double x);

		/// <summary>
		/// Computes associated Legendre polynomial of first kind
		/// </summary>
		/// <param name="n">Upper index of polynom</param>
		/// <param name="m">Lower index of polynom</param>
		/// <param name="x">Argument</param>
		/// <returns>Value of polynom if lower index m is less or equals upper index n else returns NaN</returns>
		public abstract double Pnm(int n, int m, double x);

		///<summary>
		///Computes e derivative of the Legendre polynomials Pm(n) with respect to z
		///</summary>
		///<param name="n">Upper index of polynom</param>
		///<param name="m">Lower index of polynom</param>
		///<param name="x">Argument of polynom</param>
		public abstract double dPnm(int n, int m, double x);

		///<summary>
		///Find Legendre polynomial Pm(n)(x) divided on SqRt(x)
		///</summary>
		///<param name="n">Upper index of polynom</param>
		///<param name="m">Lower index of polynom</param>
		///<param name="x">Argument</param>
		///<returns>Legendre polynomial Pm(n)(x) divided on SqRt(x)</returns>
		public abstract double PnmDSqrtX(int n, int m, double x);

		///<summary>
		///Find Legendre polynomial Pm(n)(x) divided on SqRt(x)
		///and its derivative wrt SqRt(x)
		///</summary>
		///<param name="n">Upper index of polynom</param>
		///<param name="m">Lower index of polynom</param>
		///<param name="x">Argument</param>
		///<param name="sqrtx">Argument square root</param>
		///<param name="lpnm">Legendre polynomial Pm(n)(x) divided on SqRt(x)</param>
		///<param name="lpnmdsqrt">Legendre polynomial derivative wrt SqRt(x)</param>
		public abstract void PnmDSqrtX1(int n, int m, double x, double sqrtx, out double lpnm, out double lpnmdsqrt);

		///<summary>
		///Find Legendre polynomial Pm(n)(x) divided on SqRt(x)
		///and its 1-st and 2-nd derivatives wrt SqRt(x)
		///</summary>
		///<param name="n">Upper index of polynom</param>
		///<param name="m">Lower index of polynom</param>
		///<param name="x">Argument</param>
		///<param name="sqrtx">Argument square root</param>
		///<param name="lpnm">Legendre polynomial Pm(n)(x) divided on SqRt(x)</param>
		///<param name="lpnmdsqrt">Legendre polynomial derivative wrt SqRt(x)</param>
		///<param name="lpnmdsqrt2">Legendre polynomial 2-nd derivative wrt SqRt(x)</param>
		public abstract void PnmDSqrtX2(int n, int m, double x, double sqrtx, out double lpnm, out double lpnmdsqrt, out double lpnmdsqrt2);
	}

	/// <summary>
	/// Implementation class for Legendre polynomials calculations of second kind.
	/// </summary>
	public abstract class LegendrePolynomialII : LegendrePolynomial
	{
		/// <summary> 
		/// Function for computation the Legendre polynomial Q(n)(x) of the second kind
		/// </summary>
		/// <param name="n">Upper index of polynom</param>
		/// <param name="x">Argument</param>
		public abstract double Qn(int n, double x);
		/// <summary>
		/// Function for computation e derivative dQ(n)/dx of the Legendre polynomial Q(n)
		/// </summary>
		/// <param name="n">Upper index of polynom</param>
		/// <param name="x">Argument</param>
		public abstract double dQn(int n, double x);
		/// <summary>
		/// Function for computation e second derivative d2Q(n)/dx of the Legendre polynomial Q(n)
		/// </summary>
		/// <param name="n">Upper index of polynom</param>
		/// <param name="x">Argument</param>
		public abstract double d2Qn(int n, double x);

		/// <summary>
		/// Function for computation of the associated Legendre polynomial Qm(n)(x) of the second kind
		/// </summary>
		/// <param name="n">Upper index of polynom</param>
		/// <param name="m">Lower index of polynom</param>
		/// <param name="x">Argument</param>
		/// <returns>Value of the associated Legendre polynomial Qm(n)(x) of the second kind</returns>
		public abstract double Qnm(int n, int m, double x);

		///<summary>
		///Find function Qm(n)(x)/Sqrt(x)
		///</summary>
		///<param name="n">Upper index of polynom</param>
		///<param name="m">Lower index of polynom</param>
		///<param name="x">Argument</param>
		///<returns>Function Qm(n)(x)/Sqrt(x)</returns>
		public abstract double QnmDSqrtX(int n, int m, double x);

		///<summary>
		///Function for computation e derivative of the Legendre polynomials Qm(n) with respect to z 
		///</summary>
		///<param name="n">Upper index of polynom</param>
		///<param name="m">Lower index of polynom</param>
		///<param name="x">Argument</param>
		public abstract double dQnm(int n, int m, double x);
	}
}
