using System;
using System.Numerics;

namespace Mathematics.Fractions
{
	/// <summary>
	/// Class of operations with rational fractions
	/// </summary>
	public struct Fraction
	{
		/// <summary>
		/// Magnitudes only; the sign lives in "sign" as -1, 0 or +1 and is put back by the
		/// Numerator getter and by the arithmetic.
		/// </summary>
		private long numerator; 
		private long denominator;
		private long sign;
    public static readonly Fraction Zero;
    public static readonly Fraction Unit;
    public static readonly Fraction PositiveInfinity;
    public static readonly Fraction NegativeInfinity;
    public static readonly Fraction NaN;
		private void Reduce()
		{
			// Both parts are divided by the same divisor, so every instance stays in lowest terms;
			// for example, 6/8 with a divisor of 2 becomes 3/4.
			long Divisor=Functions.GCD(numerator,denominator);
			numerator=numerator/Divisor;
			denominator=denominator/Divisor;
		}
    /// <summary>
    /// These values are built with the one-argument constructor, and then the initializer sets the
    /// denominator to 0. This gets past the zero-denominator check in the two-argument constructor.
    /// Sign comes from the numerator: +1, -1 and 0.
    /// </summary>
    static Fraction()
    {
      Zero = new Fraction(0);
      Unit = new Fraction(1);
      PositiveInfinity = new Fraction(1){denominator=0};
      NegativeInfinity = new Fraction(-1){denominator=0};
      NaN = new Fraction(0){denominator=0};
    }
		/// <param name="numerator">numerator</param> 
		/// <param name="denominator">denominator, non-zero</param> 
		/// <exception cref="System.DivideByZeroException" />
		public Fraction(long numerator, long denominator)
		{
			if(denominator==0)
			{ 
				throw new DivideByZeroException("Zero denominator not allowed");
			}
      // The sign is taken from the original arguments before the magnitudes are stored; (3,-6)
      // gives numerator 3, denominator 6 and sign -1, which reduces to 1/2. A zero numerator gives
      // sign 0.
      this.numerator=Math.Abs(numerator); 
			this.denominator=Math.Abs(denominator);
			sign = Math.Sign(Math.Sign(numerator)*Math.Sign(denominator));
      this.Reduce();
		}
    /// <summary>
    /// Fraction from an integer
    /// </summary>
    public Fraction(long number): this(number, 1) {}
    /// <summary>
    /// Returns a double value of the vulgar fraction
    /// </summary>
    public double ToDouble()
    {
      // The cast makes the division floating-point rather than integer; sign -1 with 1/2 gives
      // -0.5.
      return (double)sign*numerator/denominator;
    }
    /// <summary>
    /// Inverted fraction
    /// </summary>
    public Fraction Reverse()
    {
      // The sign moves onto the new numerator. For a zero fraction the new denominator is 0, so
      // the constructor throws DivideByZeroException; the / operator relies on this.
      return new Fraction(denominator*sign, numerator);
    }
    /// <summary>
    /// Opposite number
    /// </summary>
    private Fraction Negate()
    {
      return new Fraction(-numerator*sign, denominator);
    }
    /// <summary>
    /// Are equal
    /// </summary>
    public bool Equals(Fraction that)
    {
      // Field-wise equality works only because every instance is reduced and stores its sign
      // apart, so 2/4 and 1/2 end up with identical fields.
      return numerator == that.numerator && denominator == that.denominator && sign == that.sign;
    }
    /// <summary>
    /// Indicates whether this instance and a specified object are equal
    /// </summary>
    public override bool Equals(object obj)
    {
      bool result = false;
      if(obj is Fraction) result = Equals((Fraction)obj);
      return result;
    }
    /// <summary>
    /// Hash-code
    /// </summary>
    public override int GetHashCode()
    {
      // The hash is taken from the double value, so fractions with equal fields always hash alike.
      return this.ToDouble().GetHashCode();
    }
    /// <summary>
    /// Comparison of two fractions
    /// </summary>
    public int CompareTo(Fraction that)
    {
      if(Equals(that)) return 0;
      // Cross-multiplication with the signs applied. Stored denominators are positive, so the
      // inequality keeps its direction: 1/3 against 1/2 compares 1*2 with 1*3 and returns -1.
      if (numerator*sign*that.denominator > that.numerator*that.sign*denominator) 
				return 1;
      return -1;
    }
    /// <summary>
    /// Returns text representation of the fraction
    /// </summary>
    public override string ToString()
    {
      // Zero always prints as "0/1", whatever its stored denominator.
      if(numerator == 0) return "0/1";
      string sign = this.sign >= 0 ? "" : "-";
      // After reduction, equal parts can only mean a magnitude of 1.
      if(numerator == denominator) return sign + "1/1";
      return sign + numerator.ToString() + "/" + denominator.ToString();
    }
		/// <summary>
		/// Returns the numerator of the fraction 
		/// </summary>
    public long Numerator
		{
			get
			{
        return sign*numerator;
			}
		}
		/// <summary>
		/// Returns the denominator of the fraction 
		/// </summary>
    public long Denominator
		{
			get
			{ 
				return denominator;
			}
		}
    /// <summary>
    /// Sum of fractions
    /// </summary>
    public static Fraction operator +(Fraction a, Fraction b)
    {
      // a/b + c/d = (a*d + c*b)/(b*d) with the signs folded into the numerators, and the
      // constructor reduces the result: 1/2 + 1/3 = (3+2)/6 = 5/6.
      long numer = a.numerator*a.sign*b.denominator+b.numerator*b.sign*a.denominator;
      long denom = a.denominator*b.denominator;
      Fraction F=new Fraction(numer, denom);
      return F;
    }
    /// <summary>
    /// Sum of fractions
    /// </summary>
    public static double operator +(Fraction a, double b)
    {
      return a.ToDouble()+b;
    }
    /// <summary>
    /// Sum of fractions
    /// </summary>
    public static double operator +(double a, Fraction b)
    {
      return a+b.ToDouble();
    }
    /// <summary>
    /// Difference of fractions
    /// </summary>
    public static Fraction operator -(Fraction a, Fraction b)
    {
      long numer = a.numerator*a.sign*b.denominator-b.numerator*b.sign*a.denominator;
      long denom = a.denominator*b.denominator;
      Fraction F=new Fraction(numer, denom);
      return F;
    }
    /// <summary>
    /// Difference of fractions
    /// </summary>
    public static double operator -(Fraction a, double b)
    {
      return a.ToDouble()-b;
    }
    /// <summary>
    /// Difference of fractions
    /// </summary>
    public static double operator -(double a, Fraction b)
    {
      return a-b.ToDouble();
    }
    /// <summary>
    /// Product of fractions
    /// </summary>
    public static Fraction operator *(Fraction a, Fraction b)
    {
      // Signs multiply into the numerator; the constructor reduces and sets the new sign.
      Fraction F=new Fraction(a.numerator*a.sign*b.numerator*b.sign,a.denominator*b.denominator);
      return F;
    }
    /// <summary>
    /// Product of fractions
    /// </summary>
    public static double operator *(Fraction a, double b)
    {
      return a.ToDouble()*b;
    }
    /// <summary>
    /// Product of fractions
    /// </summary>
    public static double operator *(double a, Fraction b)
    {
      return a*b.ToDouble();
    }
    /// <summary>
    /// Division of fractions
		/// <exception cref="System.DivideByZeroException" />
    /// </summary>
    public static Fraction operator /(Fraction a, Fraction b)
    {
      // Division is multiplication by the reciprocal; a zero divisor throws from Reverse.
      Fraction F=a*b.Reverse();
      return F;
    }
    /// <summary>
    /// Division of fractions
    /// </summary>
    public static double operator /(Fraction a, double b)
    {
      return a.ToDouble()/b;
    }
    /// <summary>
    /// Division of fractions
    /// </summary>
    public static double operator /(double a, Fraction b)
    {
      return a/b.ToDouble();
    }
    /// <summary>
    /// Opposite number
    /// </summary>
    public static Fraction operator -(Fraction a)
    {
      return a.Negate();
    }
    /// <summary>
    /// Comparison of fractions
    /// </summary>
    public static bool operator ==(Fraction a, Fraction b)
    {
			if(a==null && b==null) return true;
			if(a==null || b==null) return false;
      return a.Equals(b);
    }
    /// <summary>
    /// Comparison of fractions
    /// </summary>
    public static bool operator ==(Fraction a, double b)
    {
      // The comparison is exact equality of the double value, with no tolerance.
      return a.ToDouble()==b;
    }
    /// <summary>
    /// Comparison of fractions
    /// </summary>
    public static bool operator ==(double a, Fraction b)
    {
      return a==b.ToDouble();
    }
    /// <summary>
    /// Comparison of fractions
    /// </summary>
    public static bool operator !=(Fraction a, Fraction b)
    {
      return !(a == b);
    }
    /// <summary>
    /// Comparison of fractions
    /// </summary>
    public static bool operator !=(Fraction a, double b)
    {
      return !(a.ToDouble() == b);
    }
    /// <summary>
    /// Comparison of fractions
    /// </summary>
    public static bool operator !=(double a, Fraction b)
    {
      return !(a == b.ToDouble());
    }
    /// <summary>
    /// Comparison of fractions
    /// </summary>
    public static bool operator >(Fraction a, Fraction b)
    {
      return a.CompareTo(b) > 0;
    }
    /// <summary>
    /// Comparison of fractions
    /// </summary>
    public static bool operator >(Fraction a, double b)
    {
      return a.ToDouble() > b;
    }
    /// <summary>
    /// Comparison of fractions
    /// </summary>
    public static bool operator >(double a, Fraction b)
    {
      return a > b.ToDouble();
    }
    /// <summary>
    /// Comparison of fractions
    /// </summary>
    public static bool operator <(Fraction a, Fraction b)
    {
      return a.CompareTo(b) < 0;
    }
    /// <summary>
    /// Comparison of fractions
    /// </summary>
    public static bool operator <(Fraction a, double b)
    {
      return a.ToDouble() < b;
    }
    /// <summary>
    /// Comparison of fractions
    /// </summary>
    public static bool operator <(double a, Fraction b)
    {
      return a < b.ToDouble();
    }
    /// <summary>
    /// Comparison of fractions
    /// </summary>
    public static bool operator >=(Fraction a, Fraction b)
    {
      return a.CompareTo(b) >= 0;
    }
    /// <summary>
    /// Comparison of fractions
    /// </summary>
    public static bool operator >=(Fraction a, double b)
    {
      return a.ToDouble() >= b;
    }
    /// <summary>
    /// Comparison of fractions
    /// </summary>
    public static bool operator >=(double a, Fraction b)
    {
      return a >= b.ToDouble();
    }
    /// <summary>
    /// Comparison of fractions
    /// </summary>
    public static bool operator <=(Fraction a, Fraction b)
    {
      return a.CompareTo(b) <= 0;
    }
    /// <summary>
    /// Comparison of fractions
    /// </summary> 
    public static bool operator <=(Fraction a, double b)
    {
      return a.ToDouble() <= b;
    }
    /// <summary>
    /// Comparison of fractions
    /// </summary>
    public static bool operator <=(double a, Fraction b)
    {
      return a <= b.ToDouble();
    }
    /// <summary>
    /// Complex sum
    /// </summary>
    public static Complex operator +(Fraction a, Complex b)
    { 
      return (Complex)a.ToDouble() + b;
    }
    /// <summary>
    /// Complex sum
    /// </summary>
    public static Complex operator +(Complex a, Fraction b)
    { 
      return a + (Complex)b.ToDouble();
    }
    /// <summary>
    /// Complex difference
    /// </summary>
    public static Complex operator -(Fraction a, Complex b)
    { 
      return (Complex)a.ToDouble() - b;
    }
    /// <summary>
    /// Complex difference
    /// </summary>
    public static Complex operator -(Complex a, Fraction b)
    { 
      return a - (Complex)b.ToDouble();
    }
    /// <summary>
    /// Complex product
    /// </summary>
    public static Complex operator *(Fraction a, Complex b)
    { 
      return (Complex)a.ToDouble() * b;
    }
    /// <summary>
    /// Complex product
    /// </summary>
    public static Complex operator *(Complex a, Fraction b)
    { 
      return a * (Complex)b.ToDouble();
    }
    /// <summary>
    /// Complex quotient
    /// </summary>
    public static Complex operator /(Fraction a, Complex b)
    { 
      return (Complex)a.ToDouble() / b;
    }
    /// <summary>
    /// Complex quotient
    /// </summary>
    public static Complex operator /(Complex a, Fraction b)
    { 
      return a / (Complex)b.ToDouble();
    }
		}
}
