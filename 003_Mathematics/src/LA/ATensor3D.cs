/*
 * Holds a 3x3 skew-symmetric tensor as its three strictly-lower entries and rebuilds the full
 * matrix on demand through GetRow, GetColumn, the indexer and the explicit cast to Tensor3D.
 * Operations that keep the result skew (sum, difference, negation, scaling, interpolation, odd
 * powers) return ATensor3D. Products and any mix with a general Tensor3D or a symmetric STensor3D
 * expand into a full Tensor3D. Equality comes in two strengths: the == operators compare exactly,
 * while Equals and Equal allow a per-component gap of Tensor3D.TensorPrecision.
 */
using System;

namespace Mathematics.LA
{
	/// <summary>
	/// A vector in 3D can be treated as a 3D skew-symmetric tensor.
	/// It is sometimes convenient to treat the (three-dimensional) skew-symmetric tensor 
	/// as an axial vector. This may be done because a skew-symmetric tensor has as many 
	/// independent components as an axial vector. An axial vector has components
	/// ( v1, v2, v3 )  and it may be represented as
	/// 
	///     [ 0, -v3,  v2]
	/// v^ =[v3,   0, -v1]
	///     [-v2,  v1,  0]
	/// </summary>
	public struct ATensor3D
	{
		public static readonly ATensor3D Zero;
		public static readonly ATensor3D NaN;
		public static readonly ATensor3D Infinity;
		public static readonly ATensor3D NegInfinity;
		/// <summary>
		/// Each constant sets all three stored components to one value, so Infinity, for example,
		/// is +infinity in X21, X31 and X32, while its zero diagonal stays zero when it is
		/// expanded.
		/// </summary>
		static ATensor3D()
		{
			Zero = new ATensor3D(0.0);
			NaN = new ATensor3D(double.NaN);
			Infinity = new ATensor3D(double.PositiveInfinity);
			NegInfinity = new ATensor3D(double.NegativeInfinity);
		}

		/// <summary>
		/// Only the entries below the diagonal are stored; entry (i,j) above the diagonal is read
		/// as the negation of (j,i), and the diagonal is always zero.
		/// </summary>
		public double X21, X31, X32;
		/// <summary>
		/// Indices are 1-based; row 1 is (0, -X21, -X31) because its upper entries mirror the
		/// stored column-1 entries with the opposite sign.
		/// </summary>
		public Vector3D GetRow(int index)
		{
			switch (index)
			{
				case 1: return new Vector3D(0.0, -X21, -X31);		// x11, x12, x13
				case 2: return new Vector3D(X21, 0.0, -X32);
				case 3: return new Vector3D(X31, X32, 0.0);
				default: throw(new System.Exception("Tensor row index is out of range."));
			}
		}
		/// <summary>
		/// Column k equals row k negated, because the transpose of a skew tensor is its negation;
		/// index 0 or 4 throws.
		/// </summary>
		public Vector3D GetColumn(int index)
		{
			switch (index)
			{
				case 1: return new Vector3D(0.0, X21, X31);			// x11, x21, x31
				case 2: return new Vector3D(-X21, 0.0, X32);
				case 3: return new Vector3D(-X31, -X32, 0.0);
				default: throw(new System.Exception("Tensor column index is out of range."));
			}
		}
		public double this[int index1, int index2]
		{
			get
			{
				// A bad row index throws the row message at once, while a valid row with a bad
				// column leaves the inner switch through break and reaches the column exception
				// below.
				switch (index1)
				{
					case 1:
						switch (index2)
						{
							case 1: return 0.0;
							case 2: return -X21;
							case 3: return -X31;
						}
						break;
					case 2:
						switch (index2)
						{
							case 1: return X21;
							case 2: return 0.0;
							case 3: return -X32;
						}
						break;
					case 3:
						switch (index2)
						{
							case 1: return X31;
							case 2: return X32;
							case 3: return 0.0;
						}
						break;
					default: throw(new System.Exception("Tensor row index is out of range."));
				}
				throw(new System.Exception("Tensor column index is out of range."));
			}
		}

		public ATensor3D(double x)
		{
			X21 = x;
			X31 = x;
			X32 = x;
		}
		public ATensor3D(double x21, double x31, double x32)
		{
			X21 = x21;
			X31 = x31;
			X32 = x32;
		}

		/// <summary>
		/// The trace of a skew tensor is zero because the diagonal is zero.
		/// </summary>
		public double Invariant1()
		{
			return 0.0;
		}
		/// <summary>
		/// Sum of the three principal 2x2 minors; each minor such as [[0,-X21],[X21,0]] has
		/// determinant X21², giving X21²+X31²+X32². For example, (1,2,2) gives 9.
		/// </summary>
		public double Invariant2()
		{
			return Math.Pow(X21, 2) + Math.Pow(X31, 2) + Math.Pow(X32, 2);
		}
		/// <summary>
		/// The determinant of any 3x3 skew matrix is zero.
		/// </summary>
		public double Invariant3()
		{
			return 0.0;
		}

		/// <summary>
		/// Mutates this value in place, unlike operator *, which returns a new tensor.
		/// </summary>
		public void Scale(double r)
		{
			X21 = X21 * r;
			X31 = X31 * r;
			X32 = X32 * r;
		}
		public ATensor3D Transposed()
		{
			// Transposing a skew tensor only flips the sign of every stored entry, so the result
			// equals unary minus.
			ATensor3D ret;
			ret.X21 = -X21;
			ret.X31 = -X31;
			ret.X32 = -X32;
			return ret;
		}

		public bool IsZero()
		{
			// Exact comparison; a component of 1e-300 counts as nonzero.
			if (X21 == 0.0 && X31 == 0.0 && X32 == 0.0) return true;
			return false;
		}
		public bool IsNaN()
		{
			// True if any single component is NaN.
			if (!double.IsNaN(X21) && 
				!double.IsNaN(X31) && 
				!double.IsNaN(X32)) return false;
			return true;
		}
		public bool IsInfinite()
		{
			if (!double.IsInfinity(X21) && 
				!double.IsInfinity(X31) && 
				!double.IsInfinity(X32)) return false;
			return true;
		}

		/// <summary>
		/// TT
		/// </summary>
		private STensor3D SelfProduct()
		{
			// Square of this tensor, which is symmetric, so only six entries are filled. For
			// example, X11 is row 1 (0,-X21,-X31) dotted with column 1 (0,X21,X31), which is
			// -X21²-X31².
			STensor3D ret;
			ret.X11 = -X21*X21 - X31*X31;
			ret.X21 = -X32*X31;
			ret.X22 = -X21*X21 - X32*X32;
			ret.X31 = X32*X21;
			ret.X32 = -X31*X21;
			ret.X33 = -X31*X31 - X32*X32;
			return ret;
		}

		/// <summary>
		/// TS
		/// </summary>
		private ATensor3D SymProduct(STensor3D s)
		{
			ATensor3D ret;

			// Each entry is the matching entry of S·A for S = s; Power passes an even power of
			// this tensor, which commutes with it, so the result is this tensor raised to one
			// higher, odd power and is again skew.
			ret.X21 = s.X22*X21 + s.X32*X31;
			ret.X31 = s.X32*X21 + s.X33*X31;
			ret.X32 = -s.X31*X21 + s.X33*X32;

			return ret;
		}

		public Tensor3D Power(int n)
		{
			STensor3D sl;
			// n = 0 returns the identity; negative powers are answered with Tensor3D.NaN rather
			// than computed.
			if (n == 0) 
			{
				return Tensor3D.Identity;
			}
			if (n < 0) 
			{
				return Tensor3D.NaN;
			}
			// Squaring first turns the problem into the symmetric power (A²)^(n/2). For n = 5, n/2
			// = 2 gives A⁴; n is odd, so one more factor of A is applied through SymProduct to
			// give A⁵. For n = 4 the even branch returns (A²)² directly.
			sl = SelfProduct();
			sl = sl.Power(n/2);
			if (n%2 == 0 )
			{
				return (Tensor3D)sl;
			}
			else
			{
				return (Tensor3D)SymProduct(sl);
			}
		}


		//vtens
		public static bool operator == (ATensor3D t1, ATensor3D t2)
		{
			// Exact bitwise-value comparison, so two NaN tensors are never equal here.
			return t1.X21 == t2.X21 && t1.X31 == t2.X31 && t1.X32 == t2.X32;
		}
		//tensneq
		public static bool operator != (ATensor3D t1, ATensor3D t2)
		{
			return !(t1 == t2);
		}
		//tensequ
		public override bool Equals(object obj)
		{
			if (obj != null && obj is ATensor3D)
			{
				ATensor3D t = (ATensor3D)obj;
				// Unlike ==, this allows each component to differ by up to
				// Tensor3D.TensorPrecision, so Equals and == can disagree on nearly equal tensors.
				return Math.Abs(X21 - t.X21) <= Tensor3D.TensorPrecision &&
					Math.Abs(X31 - t.X31) <= Tensor3D.TensorPrecision &&
					Math.Abs(X32 - t.X32) <= Tensor3D.TensorPrecision;
			}
			return false;

		}

		public override int GetHashCode()
		{
			return X21.GetHashCode() | X31.GetHashCode() | X32.GetHashCode();
		}

		//tenscsum
		public static ATensor3D operator + (ATensor3D t1, ATensor3D t2)
		{
			ATensor3D ret;
			ret.X21 = t1.X21 + t2.X21;
			ret.X31 = t1.X31 + t2.X31;
			ret.X32 = t1.X32 + t2.X32;
			return ret;
		}
		//tensinvd
		public static ATensor3D operator - (ATensor3D t1, ATensor3D t2)
		{
			ATensor3D ret;
			ret.X21 = t1.X21 - t2.X21;
			ret.X31 = t1.X31 - t2.X31;
			ret.X32 = t1.X32 - t2.X32;
			return ret;
		}
		//tensinv
		public static ATensor3D operator - (ATensor3D t)
		{
			ATensor3D ret;
			ret.X21 = -t.X21;
			ret.X31 = -t.X31;
			ret.X32 = -t.X32;
			return ret;
		}

		//tensrmul
		public static ATensor3D operator * (ATensor3D t, double x)
		{
			ATensor3D ret;
			ret.X21 = t.X21*x;
			ret.X31 = t.X31*x;
			ret.X32 = t.X32*x;
			return ret;
		}
		//tensmul
		public static ATensor3D operator * (double x, ATensor3D t)
		{
			return (t*x);
		}
		//vtenrdiv
		public static ATensor3D operator / (ATensor3D t, double x)
		{
			ATensor3D ret;
			// Divides by multiplying with the reciprocal; x = 0 makes m infinite, so nonzero
			// components become ±infinity and zero components become NaN.
			double m = 1.0/x;
			ret.X21 = t.X21*m;
			ret.X31 = t.X31*m;
			ret.X32 = t.X32*m;
			return ret;
		}

		//daxanx
		public static Vector3D operator * (ATensor3D t, Vector3D v)
		{
			Vector3D ret;
			// Matrix times column vector. With the layout in the summary (X21=v3, X31=-v2, X32=v1)
			// this equals the cross product of the axial vector with v.
			ret.X1 = -t.X21*v.X2 - t.X31*v.X3;
			ret.X2 = t.X21*v.X1 - t.X32*v.X3;
			ret.X3 = t.X31*v.X1 + t.X32*v.X2;
			return ret;
		}
		//antxdax
		public static Vector3D operator * (Vector3D v, ATensor3D t)
		{
			Vector3D ret;
			// Row vector times matrix, which for a skew tensor is the negation of t*v.
			ret.X1 = v.X2*t.X21 + v.X3*t.X31;
			ret.X2 = -v.X1*t.X21 + v.X3*t.X32;
			ret.X3 = -v.X1*t.X31 - v.X2*t.X32;
			return ret;
		}
		//antxant
		public static Tensor3D operator * (ATensor3D t1, ATensor3D t2)
		{
			Tensor3D ret;
			// Full 3x3 product of two expanded skew matrices; the result is general, so it is
			// returned as Tensor3D.
			ret.X11 = -t1.X21*t2.X21 - t1.X31*t2.X31;
			ret.X12 = -t1.X31*t2.X32;
			ret.X13 = t1.X21*t2.X32;
			ret.X21 = -t1.X32*t2.X31;
			ret.X22 = -t1.X21*t2.X21 - t1.X32*t2.X32;
			ret.X23 = -t1.X21*t2.X31;
			ret.X31 = t1.X32*t2.X21;
			ret.X32 = -t1.X31*t2.X21;
			ret.X33 = -t1.X31*t2.X31 - t1.X32*t2.X32;
			return ret;
		}


		// v*X^(transp)
		public static Vector3D TransposedVectorProduct(ATensor3D tt, Vector3D v)	//daxanx
		{
			Vector3D ret;
			// Every term is the negation of operator *(ATensor3D, Vector3D), which is
			// transpose(tt)·v.
			ret.X1 = tt.X21*v.X2 + tt.X31*v.X3;
			ret.X2 = -tt.X21*v.X1 + tt.X32*v.X3;
			ret.X3 = -tt.X31*v.X1 -tt.X32*v.X2;
			return ret;
		}
		//X^(transp)*v
		public static Vector3D VectorTransposedProduct(Vector3D v, ATensor3D tt)	//antxdax
		{
			Vector3D ret;
			// Gives the same components as tt*v, since the row vector vᵀ·ttᵀ is the transpose of
			// tt·v.
			ret.X1 = -v.X2*tt.X21 - v.X3*tt.X31;
			ret.X2 = v.X1*tt.X21 - v.X3*tt.X32;
			ret.X3 = v.X1*tt.X31 + v.X2*tt.X32;
			return ret;
		}

		//X^(transp)*X
		public static Tensor3D Transposed1Product(ATensor3D t1t, ATensor3D t2)	//antxant
		{
			Tensor3D ret;
			// Every entry is the negation of t1t*t2, because transposing the skew left factor only
			// flips its sign.
			ret.X11 = t1t.X21*t2.X21 + t1t.X31*t2.X31;
			ret.X12 = t1t.X31*t2.X32;
			ret.X13 = -t1t.X21*t2.X32;
			ret.X21 = t1t.X32*t2.X31;
			ret.X22 = t1t.X21*t2.X21 + t1t.X32*t2.X32;
			ret.X23 = t1t.X21*t2.X31;
			ret.X31 = -t1t.X32*t2.X21;
			ret.X32 = t1t.X31*t2.X21;
			ret.X33 = t1t.X31*t2.X31 + t1t.X32*t2.X32;
			return ret;
		}
		//X*X^(transp)
		public static Tensor3D Transposed2Product(ATensor3D t1, ATensor3D t2t)	//antxant
		{
			Tensor3D ret;
			// Uses the same formulas as Transposed1Product: transposing either skew factor negates
			// the product t1*t2.
			ret.X11 = t1.X21*t2t.X21 + t1.X31*t2t.X31;
			ret.X12 = t1.X31*t2t.X32;
			ret.X13 = -t1.X21*t2t.X32;
			ret.X21 = t1.X32*t2t.X31;
			ret.X22 = t1.X21*t2t.X21 + t1.X32*t2t.X32;
			ret.X23 = t1.X21*t2t.X31;
			ret.X31 = -t1.X32*t2t.X21;
			ret.X32 = t1.X31*t2t.X21;
			ret.X33 = t1.X31*t2t.X31 + t1.X32*t2t.X32;
			return ret;
		}

		/// <summary>
		/// tnt - component-wise multiplication of 3d arrays:
		/// 1,2 -> 2,1
		/// 1,3 -> 3,1
		/// 2,3 -> 3,2
		/// </summary>
		public static STensor3D MultiplyComponents(ATensor3D t1, ATensor3D t2)
		{
			STensor3D ret;		
			// For each stored entry, the matching upper entries multiply to the same value
			// ((-a)·(-b) = ab), so the product is symmetric and can be returned as STensor3D with
			// a zero diagonal.
			ret.X11 = 0.0;
			ret.X21 = t1.X21*t2.X21;
			ret.X22 = 0.0;
			ret.X31 = t1.X31*t2.X31;
			ret.X32 = t1.X32*t2.X32;
			ret.X33 = 0.0;
			return ret;
		}

		/// <summary>
		/// antinterp
		/// </summary>
		public static ATensor3D Interpolate(ATensor3D t1, ATensor3D t2, double f)
		{
			// f = 0 returns t1 and f = 1 returns t2; f = 0.25 gives 0.75·t1 + 0.25·t2, and values
			// of f outside [0,1] extrapolate.
			return (t1*(1-f) + t2*f);
		}


		//==================  Цепочка преобразований между типами тензоров  =========================

		public static explicit operator Tensor3D (ATensor3D t)
		{
			Tensor3D ret;
			// Expands to the full matrix, writing upper entries as negated lower ones and zeros on
			// the diagonal.
			ret.X11 = 0.0; ret.X12 = -t.X21; ret.X13 = -t.X31;
			ret.X21 = t.X21; ret.X22 = 0.0; ret.X23 = -t.X32;
			ret.X31 = t.X31; ret.X32 = t.X32; ret.X33 = 0.0;
			return ret;
		}

		public static explicit operator ATensor3D (Tensor3D t)
		{
			// Only the lower triangle is copied below, so this check is what keeps upper-triangle
			// and diagonal data from being dropped.
			if (!t.IsAntisymmetric())
			{
				throw(new Exception("Tensor is not antisymmetric and cannot be explicitely converted."));
			}
			ATensor3D ret;
			ret.X21 = t.X21; ret.X31 = t.X31; ret.X32 = t.X32;
			return ret;
		}

		public static bool operator == (Tensor3D t1, ATensor3D t2)
		{
			// Exact comparison against the expanded form, so the general tensor must have an
			// exactly zero diagonal and exactly mirrored upper entries.
			return (t1.X11 == 0.0 && t1.X12 == -t2.X21 && t1.X13 == -t2.X31 &&
				t1.X21 == t2.X21 && t1.X22 == 0.0 && t1.X23 == -t2.X32 &&
				t1.X31 == t2.X31 && t1.X32 == t2.X32 && t1.X33 == 0.0);
		}
		public static bool operator != (Tensor3D t1, ATensor3D t2)
		{
			return !(t1 == t2);
		}

		public static bool operator == (ATensor3D t1, Tensor3D t2)
		{
			return (t2.X11 == 0.0 && t2.X12 == -t1.X21 && t2.X13 == -t1.X31 &&
				t2.X21 == t1.X21 && t2.X22 == 0.0 && t2.X23 == -t1.X32 &&
				t2.X31 == t1.X31 && t2.X32 == t1.X32 && t2.X33 == 0.0);
		}
		public static bool operator != (ATensor3D t1, Tensor3D t2)
		{
			return !(t1 == t2);
		}


		public static bool Equal(ATensor3D t1, Tensor3D t2)
		{
			// Tolerance-based counterpart of the == above, checking all nine entries against
			// Tensor3D.TensorPrecision.
			if (Math.Abs(t2.X11) <= Tensor3D.TensorPrecision 
				&& Math.Abs(-t1.X21 - t2.X12) <= Tensor3D.TensorPrecision
				&& Math.Abs(-t1.X31 - t2.X13) <= Tensor3D.TensorPrecision
				&& Math.Abs(t1.X21 - t2.X21) <= Tensor3D.TensorPrecision
				&& Math.Abs(t2.X22) <= Tensor3D.TensorPrecision
				&& Math.Abs(-t1.X32 - t2.X23) <= Tensor3D.TensorPrecision
				&& Math.Abs(t1.X31 - t2.X31) <= Tensor3D.TensorPrecision
				&& Math.Abs(t1.X32 - t2.X32) <= Tensor3D.TensorPrecision
				&& Math.Abs(t2.X33) <= Tensor3D.TensorPrecision)
			{
				return true;
			}
			return false;
		}

		public static Tensor3D operator + (Tensor3D t1, ATensor3D t2)
		{
			Tensor3D ret;
			ret.X11 = t1.X11;
			// Upper entries subtract the stored value because the skew tensor's upper entries are
			// its negated lower ones; the diagonal passes through unchanged.
			ret.X12 = t1.X12 - t2.X21;
			ret.X13 = t1.X13 - t2.X31;
			ret.X21 = t1.X21 + t2.X21;
			ret.X22 = t1.X22;
			ret.X23 = t1.X23 - t2.X32;
			ret.X31 = t1.X31 + t2.X31;
			ret.X32 = t1.X32 + t2.X32;
			ret.X33 = t1.X33;
			return ret;
		}
		public static Tensor3D operator + (ATensor3D t1, Tensor3D t2)
		{
			Tensor3D ret;
			ret.X11 = t2.X11;
			ret.X12 = t2.X12 - t1.X21;
			ret.X13 = t2.X13 - t1.X31;
			ret.X21 = t2.X21 + t1.X21;
			ret.X22 = t2.X22;
			ret.X23 = t2.X23 - t1.X32;
			ret.X31 = t2.X31 + t1.X31;
			ret.X32 = t2.X32 + t1.X32;
			ret.X33 = t2.X33;
			return ret;
		}

		public static Tensor3D operator - (Tensor3D t1, ATensor3D t2)
		{
			Tensor3D ret;
			ret.X11 = t1.X11;
			ret.X12 = t1.X12 + t2.X21;
			ret.X13 = t1.X13 + t2.X31;
			ret.X21 = t1.X21 - t2.X21;
			ret.X22 = t1.X22;
			ret.X23 = t1.X23 + t2.X32;
			ret.X31 = t1.X31 - t2.X31;
			ret.X32 = t1.X32 - t2.X32;
			ret.X33 = t1.X33;
			return ret;
		}
		public static Tensor3D operator - (ATensor3D t1, Tensor3D t2)
		{
			Tensor3D ret;
			// The skew tensor contributes zero on the diagonal, so only the negated diagonal of t2
			// remains.
			ret.X11 = -t2.X11;
			ret.X12 = -t1.X21 - t2.X12;
			ret.X13 = -t1.X31 - t2.X13;
			ret.X21 = t1.X21 - t2.X21;
			ret.X22 = - t2.X22;
			ret.X23 = -t1.X32 - t2.X23;
			ret.X31 = t1.X31 - t2.X31;
			ret.X32 = t1.X32 - t2.X32;
			ret.X33 = -t2.X33;
			return ret;
		}

		public static Tensor3D operator * (Tensor3D t1, ATensor3D t2)
		{
			Tensor3D ret;
			// Full product T·A with A expanded; for example, X11 = row 1 of t1 dotted with column
			// 1 of A (0,X21,X31).
			ret.X11 = t1.X12*t2.X21 + t1.X13*t2.X31;
			ret.X12 = -t1.X11*t2.X21 + t1.X13*t2.X32;
			ret.X13 = -t1.X11*t2.X31 - t1.X12*t2.X32;
			ret.X21 = t1.X22*t2.X21 + t1.X23*t2.X31;
			ret.X22 = -t1.X21*t2.X21 + t1.X23*t2.X32;
			ret.X23 = -t1.X21*t2.X31 - t1.X22*t2.X32;
			ret.X31 = t1.X32*t2.X21 + t1.X33*t2.X31;
			ret.X32 = -t1.X31*t2.X21 + t1.X33*t2.X32;
			ret.X33 = -t1.X31*t2.X31 - t1.X32*t2.X32;
			return ret;
		}
		public static Tensor3D operator * (ATensor3D t1, Tensor3D t2)
		{
			Tensor3D ret;
			// Full product A·T, with row 1 of A being (0,-X21,-X31).
			ret.X11 = -t1.X21*t2.X21 - t1.X31*t2.X31;
			ret.X12 = -t1.X21*t2.X22 - t1.X31*t2.X32;
			ret.X13 = -t1.X21*t2.X23 - t1.X31*t2.X33;
			ret.X21 = t1.X21*t2.X11 - t1.X32*t2.X31;
			ret.X22 = t1.X21*t2.X12 - t1.X32*t2.X32;
			ret.X23 = t1.X21*t2.X13 - t1.X32*t2.X33;
			ret.X31 = t1.X31*t2.X11 + t1.X32*t2.X21;
			ret.X32 = t1.X31*t2.X12 + t1.X32*t2.X22;
			ret.X33 = t1.X31*t2.X13 + t1.X32*t2.X23;
			return ret;
		}

		public static Tensor3D operator / (ATensor3D t1, Tensor3D t2)
		{
			Tensor3D t3;
			// Right division, t1 times the inverse of t2; if Inversed reports failure,
			// Tensor3D.NaN is returned instead of throwing.
			if (t2.Inversed(out t3))
			{
				return (t1*t3);
			}
			else
			{
				return Tensor3D.NaN;
			}
		}


		public static Tensor3D operator + (STensor3D t1, ATensor3D t2)
		{
			Tensor3D ret;
			ret.X11 = t1.X11;
			// STensor3D stores only its lower triangle, so the upper entry (1,2) of the symmetric
			// operand is read from its X21 field.
			ret.X12 = t1.X21 - t2.X21;
			ret.X13 = t1.X31 - t2.X31;
			ret.X21 = t1.X21 + t2.X21;
			ret.X22 = t1.X22;
			ret.X23 = t1.X32 - t2.X32;
			ret.X31 = t1.X31 + t2.X31;
			ret.X32 = t1.X32 + t2.X32;
			ret.X33 = t1.X33;
			return ret;
		}
		public static Tensor3D operator + (ATensor3D t1, STensor3D t2)
		{
			Tensor3D ret;
			ret.X11 = t2.X11;
			ret.X12 = t2.X21 - t1.X21;
			ret.X13 = t2.X31 - t1.X31;
			ret.X21 = t2.X21 + t1.X21;
			ret.X22 = t2.X22;
			ret.X23 = t2.X32 - t1.X32;
			ret.X31 = t2.X31 + t1.X31;
			ret.X32 = t2.X32 + t1.X32;
			ret.X33 = t2.X33;
			return ret;
		}

		public static Tensor3D operator - (STensor3D t1, ATensor3D t2)
		{
			Tensor3D ret;
			ret.X11 = t1.X11;
			ret.X12 = t1.X21 + t2.X21;
			ret.X13 = t1.X31 + t2.X31;
			ret.X21 = t1.X21 - t2.X21;
			ret.X22 = t1.X22;
			ret.X23 = t1.X32 + t2.X32;
			ret.X31 = t1.X31 - t2.X31;
			ret.X32 = t1.X32 - t2.X32;
			ret.X33 = t1.X33;
			return ret;
		}
		public static Tensor3D operator - (ATensor3D t1, STensor3D t2)
		{
			Tensor3D ret;
			// As with the general tensor, the diagonal of the result is only the negated diagonal
			// of the symmetric operand.
			ret.X11 = -t2.X11;
			ret.X12 = -t1.X21 - t2.X21;
			ret.X13 = -t1.X31 - t2.X31;
			ret.X21 = t1.X21 - t2.X21;
			ret.X22 = - t2.X22;
			ret.X23 = -t1.X32 - t2.X32;
			ret.X31 = t1.X31 - t2.X31;
			ret.X32 = t1.X32 - t2.X32;
			ret.X33 = -t2.X33;
			return ret;
		}

		public static Tensor3D operator * (STensor3D t1, ATensor3D t2)
		{
			Tensor3D ret;
			// Same as T·A, but every upper entry of the symmetric operand is read from its
			// mirrored lower field.
			ret.X11 = t1.X21*t2.X21 + t1.X31*t2.X31;
			ret.X12 = -t1.X11*t2.X21 + t1.X31*t2.X32;
			ret.X13 = -t1.X11*t2.X31 - t1.X21*t2.X32;
			ret.X21 = t1.X22*t2.X21 + t1.X32*t2.X31;
			ret.X22 = -t1.X21*t2.X21 + t1.X32*t2.X32;
			ret.X23 = -t1.X21*t2.X31 - t1.X22*t2.X32;
			ret.X31 = t1.X32*t2.X21 + t1.X33*t2.X31;
			ret.X32 = -t1.X31*t2.X21 + t1.X33*t2.X32;
			ret.X33 = -t1.X31*t2.X31 - t1.X32*t2.X32;
			return ret;
		}
		public static Tensor3D operator * (ATensor3D t1, STensor3D t2)
		{
			Tensor3D ret;
			ret.X11 = -t1.X21*t2.X21 - t1.X31*t2.X31;
			ret.X12 = -t1.X21*t2.X22 - t1.X31*t2.X32;
			ret.X13 = -t1.X21*t2.X32 - t1.X31*t2.X33;
			ret.X21 = t1.X21*t2.X11 - t1.X32*t2.X31;
			ret.X22 = t1.X21*t2.X21 - t1.X32*t2.X32;
			ret.X23 = t1.X21*t2.X31 - t1.X32*t2.X33;
			ret.X31 = t1.X31*t2.X11 + t1.X32*t2.X21;
			ret.X32 = t1.X31*t2.X21 + t1.X32*t2.X22;
			ret.X33 = t1.X31*t2.X31 + t1.X32*t2.X32;
			return ret;
		}

		public static Tensor3D operator / (ATensor3D t1, STensor3D t2)
		{
			STensor3D t3;
			// The inverse of a symmetric tensor is obtained as an STensor3D and then multiplied on
			// the right; failure yields Tensor3D.NaN.
			if (t2.Inversed(out t3))
			{
				return (t1*t3);
			}
			else
			{
				return Tensor3D.NaN;
			}
		}


		//==================  !Цепочка преобразований между типами тензоров  =========================
	}
}
