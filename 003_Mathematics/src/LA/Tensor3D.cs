/*
 * Holds a 3x3 tensor of doubles as nine public fields X11..X33, indexed by row and column, and
 * provides component access, symmetric and antisymmetric parts, invariants, tensor and vector
 * products, inversion and a principal-value solver. The indexer, GetRow/SetRow and
 * GetColumn/SetColumn use 1-based indices and throw IndexOutOfRangeException outside 1..3.
 * Invariant3 is the determinant and drives both the Cramer's-rule SolveVectorSystem and Inversed,
 * which the division operators and negative Power build on; a failed inversion surfaces as a NaN
 * tensor. Equality is exact for == and != but tolerance-based in Equals, which uses the shared
 * static TensorPrecision. PrincipalValuesSymmetric takes the roots of the characteristic cubic
 * from the three invariants and asks PrincipalDirection for each root's direction.
 */
using System;
using System.Globalization;
using System.Numerics;

namespace Mathematics.LA
{
	/// <summary>	
	/// Defines a tensor with dimension 3x3.
	/// </summary>
	public struct Tensor3D
	{
        /// <summary>
        /// Shared by every instance, so changing TensorPrecision changes the result of every later
        /// Equals call; the default is 1e-15.
        /// </summary>
        private static double FTensorPrecision = 1e-15;

		/// <summary>
		/// Built with the one-argument constructor, so all nine components hold the given value;
		/// Identity instead lists ones on the diagonal and zeros elsewhere.
		/// </summary>
		public static readonly Tensor3D Zero = new Tensor3D(0);
		public static readonly Tensor3D Identity = new Tensor3D(1, 0, 0, 0, 1, 0, 0, 0, 1);
		/// <summary>
		/// Inversed and the tensor division operators return or leave this value to signal failure;
		/// IsNaN detects it.
		/// </summary>
		public static readonly Tensor3D NaN = new Tensor3D(Double.NaN);
		public static readonly Tensor3D Infinity = new Tensor3D(Double.PositiveInfinity);
		public static readonly Tensor3D NegInfinity = new Tensor3D(Double.NegativeInfinity);

		/// <summary>	
		/// Indicates the value (positive or zero) of the tensor precision used for comparing two instances of the type <see cref="Tensor3D"/>.
		/// </summary>
		private static void SetTensorPrecision(double Value)
		{
			// The value should be either positive or equal to zero.
			if (Value >= 0.0)
			{
				// Assign the specified value to the private declared static field FTensorPrecision.
				FTensorPrecision = Value;
			}
		}
		/// <summary>
		/// Setting a negative value is silently ignored, because SetTensorPrecision stores only
		/// values &gt;= 0; setting -1 leaves the previous precision in place.
		/// </summary>
		public static double TensorPrecision
		{
			get 
            { 
                return FTensorPrecision; 
            }
			set 
            { 
                SetTensorPrecision(value); 
            }
		}
        
        /// <summary>
        /// Components are named X&lt;row&gt;&lt;column&gt;, so X23 is row 2, column 3; because this
        /// is a mutable struct, in-place methods such as Scale change only the variable they are
        /// called on.
        /// </summary>
        public double X11;
        
        public double X12;
        
        public double X13;
        
        public double X21;
        
        public double X22;
        
        public double X23;
        
        public double X31;
        
        public double X32;
        
        public double X33;

        /// <summary>
        /// Indices are 1-based: this[2, 3] reads X23. An out-of-range second index leaves the inner
        /// switch through break and reaches the same throw as a bad first index.
        /// </summary>
        public double this[int index1, int index2]
        {
            get
            {
                switch (index1)
                {
                    case 1:

                        switch (index2)
                        {
                            case 1: return X11;
                            case 2: return X12;
                            case 3: return X13;
                        }

                        break;

                    case 2:

                        switch (index2)
                        {
                            case 1: return X21;
                            case 2: return X22;
                            case 3: return X23;
                        }

                        break;

                    case 3:

                        switch (index2)
                        {
                            case 1: return X31;
                            case 2: return X32;
                            case 3: return X33;
                        }

                        break;
                }
                
                throw new IndexOutOfRangeException("Tensor indexes " + index1 + ':' + index2);
            }
            // Same 1-based mapping as the getter; this[3, 1] = 5 writes X31, and an invalid pair
            // throws without changing any component.
            set
            {
                switch (index1)
                {
                    case 1:

                        switch (index2)
                        {
                            case 1: X11 = value; return;
                            case 2: X12 = value; return;
                            case 3: X13 = value; return;
                        }

                        break;

                    case 2:

                        switch (index2)
                        {
                            case 1: X21 = value; return;
                            case 2: X22 = value; return;
                            case 3: X23 = value; return;
                        }

                        break;

                    case 3:

                        switch (index2)
                        {
                            case 1: X31 = value; return;
                            case 2: X32 = value; return;
                            case 3: X33 = value; return;
                        }

                        break;
                }

                throw new IndexOutOfRangeException("Tensor indexes " + index1 + ':' + index2);
            }
        }

        /// <summary>
        /// Returns the row as a new Vector3D; GetRow(2) gives (X21, X22, X23).
        /// </summary>
        public Vector3D GetRow(int index)
        {
            switch(index)
            {
                case 1: return new Vector3D(X11, X12, X13);
                case 2: return new Vector3D(X21, X22, X23);
                case 3: return new Vector3D(X31, X32, X33);
                             
                default: throw new IndexOutOfRangeException("Tensor row index " + index);
            }
        }

        /// <summary>
        /// Overwrites the three components of the chosen row from Value.X1..X3, leaving the other
        /// rows unchanged.
        /// </summary>
        public void SetRow(int index, Vector3D Value)
        {
            switch (index)
            {
                case 1: 
                    X11 = Value.X1;
                    X12 = Value.X2;
                    X13 = Value.X3;
                    break;

                case 2:
                    X21 = Value.X1;
                    X22 = Value.X2;
                    X23 = Value.X3;
                    break;

                case 3: 
                    X31 = Value.X1;
                    X32 = Value.X2;
                    X33 = Value.X3;
                    break;

                default: throw new IndexOutOfRangeException("Tensor row index " + index);
            }
        }

        /// <summary>
        /// Column k is (X1k, X2k, X3k); Inversed relies on this layout through SetColumn to place
        /// each solved vector.
        /// </summary>
        public Vector3D GetColumn(int index)
        {
            switch(index)
            {
                case 1: return new Vector3D(X11, X21, X31);
                case 2: return new Vector3D(X12, X22, X32);
                case 3: return new Vector3D(X13, X23, X33);                
                             
                default: throw new IndexOutOfRangeException("Tensor column index " + index);
            }
        }

        /// <summary>
        /// Writes Value.X1..X3 down the chosen column, top to bottom; the other columns are
        /// unchanged.
        /// </summary>
        public void SetColumn(int index, Vector3D Value)
        {
            switch (index)
            {
                case 1:
                    X11 = Value.X1;
                    X21 = Value.X2;
                    X31 = Value.X3;
                    break;

                case 2: 
                    X12 = Value.X1;
                    X22 = Value.X2;
                    X32 = Value.X3;
                    break;

                case 3:
                    X13 = Value.X1;
                    X23 = Value.X2;
                    X33 = Value.X3;
                    break;

                default: throw new IndexOutOfRangeException("Tensor column index " + index);
            }
        }

        /// <summary>	
        /// Initialization of a new instance of the type <see cref="Tensor3D"/>.
        /// </summary>
        public Tensor3D(double a11, double a12, double a13, double a21, double a22, double a23, double a31, double a32, double a33)
        {
            this.X11 = a11;
            this.X12 = a12;
            this.X13 = a13;
            this.X21 = a21;
            this.X22 = a22;
            this.X23 = a23;
            this.X31 = a31;
            this.X32 = a32;
            this.X33 = a33;
        }

        /// <summary>
        /// Fills every component with x; this is how Zero, NaN, Infinity and NegInfinity are made.
        /// </summary>
        public Tensor3D(double x)
        {
            X11 = X12 = X13 = X21 = X22 = X23 = X31 = X32 = X33 = x;
        }

        /// <summary>
        /// Trace, the sum of the diagonal entries; Identity gives 3.
        /// </summary>
        public double Invariant1()
        {
            return X11 + X22 + X33;
        }

        /// <summary>
        /// Sum of the three principal 2x2 minors (rows and columns 1-2, 1-3, 2-3); for Identity
        /// each minor is 1, giving 3.
        /// </summary>
        public double Invariant2()
        {
            return (X11 * X22 - X21 * X12) + (X11 * X33 - X31 * X13) + (X22 * X33 - X32 * X23);
        }

        /// <summary>
        /// Determinant expanded as six triple products. It is the denominator of Cramer's rule in
        /// SolveVectorSystem and the zero test in Inversed; Identity gives 1, and a tensor with two
        /// equal rows gives 0.
        /// </summary>
        public double Invariant3()
        {
            return (X11 * X22 * X33 + X21 * X32 * X13 + X12 * X23 * X31 - X31 * X22 * X13 - X11 * X32 * X23 - X12 * X21 * X33);
        }

        /// <summary>
        /// Multiplies every component in place; unlike operator *, it changes this value instead of
        /// returning a new tensor.
        /// </summary>
        public void Scale(double r)
        {
            X11 *= r;
            X12 *= r;
            X13 *= r;
            X21 *= r;
            X22 *= r;
            X23 *= r;
            X31 *= r;
            X32 *= r;
            X33 *= r;
        }

        /// <summary>
        /// Copies the lower triangle (X21, X31, X32) over the upper one, so the previous upper
        /// values are lost; the diagonal is kept.
        /// </summary>
        public void ExtendSymmetric()
        {
            X12 = X21;
            X13 = X31;
            X23 = X32;
        }

        /// <summary>
        /// Rebuilds the upper triangle as the negated lower triangle and zeroes the diagonal, so
        /// IsAntisymmetric then holds unless a component is NaN.
        /// </summary>
        public void ExtendAntisymmetric()
        {
            X12 = -X21;
            X13 = -X31;
            X23 = -X32;

            X11 = X22 = X33 = 0;
        }

        /// <summary>
        /// Zeroes all six off-diagonal components in place and keeps the diagonal.
        /// </summary>
        public void MakeDiagonal()
        {
            X12 = X13 = X21 = X23 = X31 = X32 = 0;
        }
        
        /// <summary>	
        /// Returns the symmetric part of the tensor.
        /// </summary>
		public Tensor3D Symmetric()
		{
            // Each off-diagonal pair is replaced by its average; X12 = 2, X21 = 4 gives 3 in both
            // places. Symmetric() + Antisymmetric() reproduces the original tensor.
            double a = .5 * (X12 + X21);
            double b = .5 * (X13 + X31);
            double c = .5 * (X23 + X32);

			return new Tensor3D(X11, a, b, a, X22, c, b, c, X33);
		}

        public Tensor3D Antisymmetric()
        {
            // Half-differences with a zero diagonal: X12 = 2, X21 = 4 gives a = -1, so the result
            // holds -1 at (1,2) and 1 at (2,1).
            double a = .5 * (X12 - X21);
            double b = .5 * (X13 - X31);
            double c = .5 * (X23 - X32);

            return new Tensor3D(0, a, b, -a, 0, c, -b, -c, 0);
        }

        /// <summary>	
        /// Checks whether the tensor is symmetric.
        /// </summary>
        /// <returns>True if the tensor is symmetric; otherwise, false.</returns>
        public bool IsSymmetric()
        {
            // Exact floating-point comparison that ignores TensorPrecision, so a one-ulp rounding
            // difference between X12 and X21 makes it false.
            return X12 == X21 && X13 == X31 && X23 == X32;
        }

        /// <summary>	
        /// Checks whether the tensor is antisymmetric.
        /// </summary>
        /// <returns>True if the tensor is antisymmetric; otherwise, false.</returns>
        public bool IsAntisymmetric()
        {
            // Also exact: the diagonal must be exactly zero and each pair must be exact negatives.
            return X12 == -X21 && X13 == -X31 && X23 == -X32 && X11 == 0 && X22 == 0 && X33 == 0;
        }

        /// <summary>	
        /// Checks whether the tensor is diagonal.
        /// </summary>
        /// <returns>True if the tensor is diagonal; otherwise, false.</returns>
        public bool IsDiagonal()
        {
            return X12 == 0 && X13 == 0 && X21 == 0 && X23 == 0 && X31 == 0 && X32 == 0;
        }

        /// <summary>
        /// Tests whether a tensor is a zero tensor.
        /// </summary>
        /// <returns>True if the tensor is zero tensor; otherwise, false.</returns>
        public bool IsZero()
        {
            return X11 == 0 && X12 == 0 && X13 == 0 && X21 == 0 && X22 == 0 && X23 == 0 && X31 == 0 && X32 == 0 && X33 == 0;
        }

        /// <summary>
        /// Checks if a tensor is a "not a number" (NaN) tensor.
        /// </summary>
        /// <returns>True if the tensor is NaN tensor; otherwise, false.</returns>
        public bool IsNaN()
        {
            // True if any single component is NaN, not only when all of them are.
            return Double.IsNaN(X11) || Double.IsNaN(X12) || Double.IsNaN(X13) || Double.IsNaN(X21) || Double.IsNaN(X22) || Double.IsNaN(X23) || Double.IsNaN(X31) || Double.IsNaN(X32) || Double.IsNaN(X33);
        }

        /// <summary>	
        /// A test for an infinite tensor.        
        /// </summary>
        public bool IsInfinite()
        {
            // Either sign of infinity in any component counts; NaN components do not.
            return Double.IsInfinity(X11) || Double.IsInfinity(X12) || Double.IsInfinity(X13) ||
                   Double.IsInfinity(X21) || Double.IsInfinity(X22) || Double.IsInfinity(X23) ||
                   Double.IsInfinity(X31) || Double.IsInfinity(X32) || Double.IsInfinity(X33);
        }
    
        public Tensor3D Transposed()
        {
            // Swaps each Xij with Xji; the diagonal stays in place.
            return new Tensor3D(X11, X21, X31, X12, X22, X32, X13, X23, X33);
        }

        /// <summary>
        /// Calculates the inverse tensor of this one.
        /// </summary>
        /// <returns>
        /// Returns <see cref="bool"/>. Result is true if the operation is succeeded.
        /// </returns>
        public bool Inversed(out Tensor3D inverse)
        {
            // Pre-set to NaN so every early false return leaves the caller holding a NaN tensor;
            // the tensor division operators pass this value on.
            inverse = Tensor3D.NaN;

            // Computed once and passed to each SolveVectorSystem call, so the determinant is not
            // recomputed three times.
            double det = Invariant3();
            Vector3D v;
            bool res;

            // Only an exact zero determinant is rejected; a tiny nonzero one goes ahead and can
            // produce very large entries.
            if (det == 0) return false;

            // Solves this * x = Vector3D.Ort1, then Ort2 and Ort3, by Cramer's rule; each solution
            // becomes column 1, 2 or 3 of inverse.
            res = SolveVectorSystem(det, this, Vector3D.Ort1, out v);
            if (!res) return false;
            inverse.SetColumn(1, v);

            res = SolveVectorSystem(det, this, Vector3D.Ort2, out v);
            if (!res) return false;
            inverse.SetColumn(2, v);

            res = SolveVectorSystem(det, this, Vector3D.Ort3, out v);
            if (!res) return false;
            inverse.SetColumn(3, v);

            return true;
        }

        /// <summary>
        /// Element-wise product of matching components, not the matrix product that operator *
        /// computes.
        /// </summary>
        public static Tensor3D MultiplyComponents(Tensor3D t1, Tensor3D t2)
        {
            return new Tensor3D(t1.X11 * t2.X11, t1.X12 * t2.X12, t1.X13 * t2.X13,
                                t1.X21 * t2.X21, t1.X22 * t2.X22, t1.X23 * t2.X23,
                                t1.X31 * t2.X31, t1.X32 * t2.X32, t1.X33 * t2.X33);
        }

        /// <summary>
        /// Element-wise quotient; a zero component in t2 yields an infinity or NaN in that position
        /// under IEEE division, with no exception.
        /// </summary>
        public static Tensor3D DivideComponents(Tensor3D t1, Tensor3D t2)
        {
            return new Tensor3D(t1.X11 / t2.X11, t1.X12 / t2.X12, t1.X13 / t2.X13,
                                t1.X21 / t2.X21, t1.X22 / t2.X22, t1.X23 / t2.X23,
                                t1.X31 / t2.X31, t1.X32 / t2.X32, t1.X33 / t2.X33);
        }

        /// <summary>
        /// Linear blend: f = 0 gives t1, f = 1 gives t2 and f = 0.5 their average; an f outside
        /// 0..1 extrapolates.
        /// </summary>
        public static Tensor3D Interpolate(Tensor3D t1, Tensor3D t2, double f)
        {
            return t1 * (1 - f) + t2 * f;
        }

        /// <summary>
        /// Exact component comparison that ignores TensorPrecision; any NaN component makes ==
        /// false and != true.
        /// </summary>
        public static bool operator ==(Tensor3D t1, Tensor3D t2)
		{                    
            return t1.X11 == t2.X11 && t1.X12 == t2.X12 && t1.X13 == t2.X13 &&
                   t1.X21 == t2.X21 && t1.X22 == t2.X22 && t1.X23 == t2.X23 &&
                   t1.X31 == t2.X31 && t1.X32 == t2.X32 && t1.X33 == t2.X33;
		}

        public static bool operator !=(Tensor3D t1, Tensor3D t2)
        {
            return t1.X11 != t2.X11 || t1.X12 != t2.X12 || t1.X13 != t2.X13 ||
                   t1.X21 != t2.X21 || t1.X22 != t2.X22 || t1.X23 != t2.X23 ||
                   t1.X31 != t2.X31 || t1.X32 != t2.X32 || t1.X33 != t2.X33;
        }

        public static Tensor3D operator +(Tensor3D t1, Tensor3D t2)
		{
            return new Tensor3D(t1.X11 + t2.X11, t1.X12 + t2.X12, t1.X13 + t2.X13,
                                t1.X21 + t2.X21, t1.X22 + t2.X22, t1.X23 + t2.X23,
                                t1.X31 + t2.X31, t1.X32 + t2.X32, t1.X33 + t2.X33);
		}

        public static Tensor3D operator -(Tensor3D t1, Tensor3D t2)
        {
            return new Tensor3D(t1.X11 - t2.X11, t1.X12 - t2.X12, t1.X13 - t2.X13,
                                t1.X21 - t2.X21, t1.X22 - t2.X22, t1.X23 - t2.X23,
                                t1.X31 - t2.X31, t1.X32 - t2.X32, t1.X33 - t2.X33);
        }

        public static Tensor3D operator -(Tensor3D t) 
		{ 
			return new Tensor3D(-t.X11, -t.X12, -t.X13, -t.X21, -t.X22, -t.X23, -t.X31, -t.X32, -t.X33); 
		}

        public static Tensor3D operator *(double x, Tensor3D t2)
		{
			return new Tensor3D(t2.X11 * x, t2.X12 * x, t2.X13 * x, t2.X21 * x, t2.X22 * x, t2.X23 * x, t2.X31 * x, t2.X32 * x, t2.X33 * x);	    
		}

        public static Tensor3D operator *(Tensor3D t1, double x)
		{
			return new Tensor3D(t1.X11 * x, t1.X12 * x, t1.X13 * x, t1.X21 * x, t1.X22 * x, t1.X23 * x, t1.X31 * x, t1.X32 * x, t1.X33 * x);	    
		}
        
        /// <summary>
        /// Matrix product: entry (i, j) is row i of t1 dotted with column j of t2, for example X12
        /// = t1.X11*t2.X12 + t1.X12*t2.X22 + t1.X13*t2.X32. The order of the operands matters.
        /// </summary>
        public static Tensor3D operator *(Tensor3D t1, Tensor3D t2)
        {
            return new Tensor3D(t1.X11 * t2.X11 + t1.X12 * t2.X21 + t1.X13 * t2.X31,
                                t1.X11 * t2.X12 + t1.X12 * t2.X22 + t1.X13 * t2.X32,
                                t1.X11 * t2.X13 + t1.X12 * t2.X23 + t1.X13 * t2.X33,
                                t1.X21 * t2.X11 + t1.X22 * t2.X21 + t1.X23 * t2.X31,
                                t1.X21 * t2.X12 + t1.X22 * t2.X22 + t1.X23 * t2.X32,
                                t1.X21 * t2.X13 + t1.X22 * t2.X23 + t1.X23 * t2.X33,
                                t1.X31 * t2.X11 + t1.X32 * t2.X21 + t1.X33 * t2.X31,
                                t1.X31 * t2.X12 + t1.X32 * t2.X22 + t1.X33 * t2.X32,
                                t1.X31 * t2.X13 + t1.X32 * t2.X23 + t1.X33 * t2.X33);
        }

        /// <summary>
        /// Computes transpose(t1t) * t2 without building the transpose: entry (i, j) dots column i
        /// of t1t with column j of t2.
        /// </summary>
        public static Tensor3D Transposed1Product(Tensor3D t1t, Tensor3D t2)
        {
            return new Tensor3D(t1t.X11 * t2.X11 + t1t.X21 * t2.X21 + t1t.X31 * t2.X31,
                                t1t.X11 * t2.X12 + t1t.X21 * t2.X22 + t1t.X31 * t2.X32,
                                t1t.X11 * t2.X13 + t1t.X21 * t2.X23 + t1t.X31 * t2.X33,
                                t1t.X12 * t2.X11 + t1t.X22 * t2.X21 + t1t.X32 * t2.X31,
                                t1t.X12 * t2.X12 + t1t.X22 * t2.X22 + t1t.X32 * t2.X32,
                                t1t.X12 * t2.X13 + t1t.X22 * t2.X23 + t1t.X32 * t2.X33,
                                t1t.X13 * t2.X11 + t1t.X23 * t2.X21 + t1t.X33 * t2.X31,
                                t1t.X13 * t2.X12 + t1t.X23 * t2.X22 + t1t.X33 * t2.X32,
                                t1t.X13 * t2.X13 + t1t.X23 * t2.X23 + t1t.X33 * t2.X33);
        }

        /// <summary>
        /// Computes t1 * transpose(t2t): entry (i, j) dots row i of t1 with row j of t2t.
        /// </summary>
        public static Tensor3D Transposed2Product(Tensor3D t1, Tensor3D t2t)
        {
            return new Tensor3D(t1.X11 * t2t.X11 + t1.X12 * t2t.X12 + t1.X13 * t2t.X13,
                                t1.X11 * t2t.X21 + t1.X12 * t2t.X22 + t1.X13 * t2t.X23,
                                t1.X11 * t2t.X31 + t1.X12 * t2t.X32 + t1.X13 * t2t.X33,
                                t1.X21 * t2t.X11 + t1.X22 * t2t.X12 + t1.X23 * t2t.X13,
                                t1.X21 * t2t.X21 + t1.X22 * t2t.X22 + t1.X23 * t2t.X23,
                                t1.X21 * t2t.X31 + t1.X22 * t2t.X32 + t1.X23 * t2t.X33,
                                t1.X31 * t2t.X11 + t1.X32 * t2t.X12 + t1.X33 * t2t.X13,
                                t1.X31 * t2t.X21 + t1.X32 * t2t.X22 + t1.X33 * t2t.X23,
                                t1.X31 * t2t.X31 + t1.X32 * t2t.X32 + t1.X33 * t2t.X33);
        }

        /// <summary>
        /// Column-vector product: component i is row i of t dotted with v.
        /// </summary>
        public static Vector3D operator *(Tensor3D t, Vector3D v)
        { 
            return new Vector3D(t.X11 * v.X1 + t.X12 * v.X2 + t.X13 * v.X3,
                                t.X21 * v.X1 + t.X22 * v.X2 + t.X23 * v.X3,
                                t.X31 * v.X1 + t.X32 * v.X2 + t.X33 * v.X3);
        }

        /// <summary>
        /// Row-vector product: component j is v dotted with column j of t, which equals
        /// transpose(t) * v.
        /// </summary>
        public static Vector3D operator *(Vector3D v, Tensor3D t)
        {
            return new Vector3D(v.X1 * t.X11 + v.X2 * t.X21 + v.X3 * t.X31,
                                v.X1 * t.X12 + v.X2 * t.X22 + v.X3 * t.X32,
                                v.X1 * t.X13 + v.X2 * t.X23 + v.X3 * t.X33);
        }

        /// <summary>
        /// Calculates the product: (TransposedTensor . Vector).
        /// </summary>
        /// <param name="tt">Transposed tensor.</param>
        /// <param name="v">Vector.</param>
        public static Vector3D TransposedVectorProduct(Tensor3D tt, Vector3D v)
        {
            // Component i dots column i of tt with v, giving transpose(tt) * v; the result matches
            // v * tt.
            return new Vector3D(tt.X11 * v.X1 + tt.X21 * v.X2 + tt.X31 * v.X3,
                                tt.X12 * v.X1 + tt.X22 * v.X2 + tt.X32 * v.X3,
                                tt.X13 * v.X1 + tt.X23 * v.X2 + tt.X33 * v.X3);
        }

        /// <summary>
        /// Calculates the product: (Vector . TransposedTensor).
        /// </summary>
        /// <param name="v">Vector.</param>
        /// <param name="tt">Transposed tensor.</param>
        public static Vector3D VectorTransposedProduct(Vector3D v, Tensor3D tt)
        {
            // Component i dots v with row i of tt; the result matches tt * v.
            return new Vector3D(v.X1 * tt.X11 + v.X2 * tt.X12 + v.X3 * tt.X13,
                                v.X1 * tt.X21 + v.X2 * tt.X22 + v.X3 * tt.X23,
                                v.X1 * tt.X31 + v.X2 * tt.X32 + v.X3 * tt.X33);
        }

        /// <summary>
        /// Multiplies by the reciprocal, so r = 0 gives infinite or NaN components instead of an
        /// exception.
        /// </summary>
        public static Tensor3D operator /(Tensor3D t1, double r)
        {
            return t1 * (1/r);
        }

        /// <summary>
        /// Returns r times the inverse of t2. If inversion fails, Inversed has already set res to
        /// NaN and the scaling is skipped, so the NaN tensor is returned.
        /// </summary>
        public static Tensor3D operator /(double r, Tensor3D t2)
        {
            Tensor3D res;
            if (t2.Inversed(out res))
            {
                res.Scale(r);
            }
            return res;
        }

        /// <summary>
        /// Row vector times the inverse of t2, which is the x that solves x * t2 = v1; a singular
        /// t2 yields Vector3D.NaN.
        /// </summary>
        public static Vector3D operator /(Vector3D v1, Tensor3D t2)
        {
            Tensor3D res;
            if (t2.Inversed(out res))
            {
                return v1 * res;
            }
            else return Vector3D.NaN;
        }

        /// <summary>
        /// Right division t1 * inverse(t2); swapping the operands gives a different result because
        /// the matrix product does not commute.
        /// </summary>
        public static Tensor3D operator /(Tensor3D t1, Tensor3D t2)
        {
            Tensor3D res;
            if (t2.Inversed(out res))
            {
                return t1 * res;
            }
            else return Tensor3D.NaN;
        }

        /// <summary>
        /// Repeated multiplication starting from Identity: n = 0 returns Identity, and n = 3 gives
        /// T*T*T after three loop passes. A negative n first builds T^|n| and then inverts it, so n
        /// = -2 gives inverse(T*T), and a singular result gives NaN. The cost grows linearly with
        /// |n|.
        /// </summary>
        public Tensor3D Power(int n)
        {
            Tensor3D res = Tensor3D.Identity;

            if (n != 0)
            {
                // For n = int.MinValue, Math.Abs throws OverflowException.
                int n1 = Math.Abs(n);

                for (int i = 1; i <= n1; i++)
                {
                    res *= this;
                }

                if (n < 0)
                {
                    Tensor3D invT;
                    if (res.Inversed(out invT))
                    {
                        res = invT;
                    }
                    else
                    {
                        res = Tensor3D.NaN;
                    }
                }
            }

            return res;
        }

        public override bool Equals(object obj)
        {
            // Null and any object that is not a Tensor3D are never equal to this one.
            if (obj == null || !(obj is Tensor3D)) return false;
            else
            {
                Tensor3D t = (Tensor3D)obj;
                // Each component must lie within TensorPrecision: with the default 1e-15,
                // components 0 and 1e-16 count as equal here, while == reports them as different.
                // A NaN component makes the result false.
                return Math.Abs(X11 - t.X11) <= FTensorPrecision &&
                       Math.Abs(X12 - t.X12) <= FTensorPrecision &&
                       Math.Abs(X13 - t.X13) <= FTensorPrecision &&
                       Math.Abs(X21 - t.X21) <= FTensorPrecision &&
                       Math.Abs(X22 - t.X22) <= FTensorPrecision &&
                       Math.Abs(X23 - t.X23) <= FTensorPrecision &&
                       Math.Abs(X31 - t.X31) <= FTensorPrecision &&
                       Math.Abs(X32 - t.X32) <= FTensorPrecision &&
                       Math.Abs(X33 - t.X33) <= FTensorPrecision;
            }
        }

        public override int GetHashCode()
        {
            // Combines the nine component hashes with bitwise OR.
            return X11.GetHashCode() | X12.GetHashCode() | X13.GetHashCode() | 
                   X21.GetHashCode() | X22.GetHashCode() | X23.GetHashCode() | 
                   X31.GetHashCode() | X32.GetHashCode() | X33.GetHashCode();
        }

        /// <summary>
        /// Writes the nine components row by row, space-separated inside parentheses, each
        /// formatted with the given culture; Identity gives (1 0 0 0 1 0 0 0 1).
        /// </summary>
        public string ToString(CultureInfo culture)
        {
            string res = "(" + X11.ToString(culture) + ' ' + X12.ToString(culture) + ' ' + X13.ToString(culture) + ' ' +
                               X21.ToString(culture) + ' ' + X22.ToString(culture) + ' ' + X23.ToString(culture) + ' ' +
                               X31.ToString(culture) + ' ' + X32.ToString(culture) + ' ' + X33.ToString(culture) + ')';
            return res;
        }

        public override string ToString()
        {
            // Uses the current thread culture, so the decimal separator follows the machine's
            // settings.
            return this.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Cramer's rule with a determinant supplied by the caller: component k is the determinant
        /// of a with column k replaced by b, divided by det. The caller must pass det equal to
        /// a.Invariant3(), and only an exact zero is rejected. For example, a = Identity, det = 1
        /// and b = (2, 3, 4) give x = (2, 3, 4).
        /// </summary>
        public static bool SolveVectorSystem(double det, Tensor3D a, Vector3D b, out Vector3D x)
        {
            // x starts as Vector3D.NaN, so a false return leaves NaN in it.
            x = Vector3D.NaN;

            if (det == 0) 
                return false;

            double ys;
            Tensor3D t1 = new Tensor3D(b.X1, a.X12, a.X13, b.X2, a.X22, a.X23, b.X3, a.X32, a.X33);
            ys = t1.Invariant3();
            x.X1 = ys / det;
            
            t1 = new Tensor3D(a.X11, b.X1, a.X13, a.X21, b.X2, a.X23, a.X31, b.X3, a.X33);
            ys = t1.Invariant3();
            x.X2 = ys / det;

            t1 = new Tensor3D(a.X11, a.X12, b.X1, a.X21, a.X22, b.X2, a.X31, a.X32, b.X3);
            ys = t1.Invariant3();
            x.X3 = ys / det;
            return true;
        }

        /// <summary>
        /// Same Cramer's rule as the overload above, but it computes the determinant from a itself.
        /// </summary>
        public static bool SolveVectorSystem(Tensor3D a, Vector3D b, out Vector3D x)
        {
            x = Vector3D.NaN;

            double det = a.Invariant3();

            if (det == 0)
                return false;

            double ys;
            Tensor3D t1 = new Tensor3D(b.X1, a.X12, a.X13, b.X2, a.X22, a.X23, b.X3, a.X32, a.X33);
            ys = t1.Invariant3();
            x.X1 = ys / det;
            
            t1 = new Tensor3D(a.X11, b.X1, a.X13, a.X21, b.X2, a.X23, a.X31, b.X3, a.X33);
            ys = t1.Invariant3();
            x.X2 = ys / det;

            t1 = new Tensor3D(a.X11, a.X12, b.X1, a.X21, a.X22, b.X2, a.X31, a.X32, b.X3);
            ys = t1.Invariant3();
            x.X3 = ys / det;
            return true;
        }

        /// <summary>
        /// Looks for a nonzero n with (t - v*I) n = 0, the direction belonging to the principal
        /// value v. It fixes one component of n at 1 and solves for the other two from a pair of
        /// rows of the shifted tensor, trying other row pairs and then other fixed components until
        /// a Functions.SolveLinearSystem2 call reports success.
        /// </summary>
        public static bool PrincipalDirection(Tensor3D t, double v, out Vector3D n)
        {
		    bool res;	
		    // m is a copy of the struct t, so shifting its diagonal leaves t unchanged.
		    Tensor3D m = t;

		    m.X11 -= v;
		    m.X22 -= v;
		    m.X33 -= v;
        
		    double a, b;

            // With n = (1, a, b), row i gives mi2*a + mi3*b = -mi1. The three calls pair rows 1-2,
            // 2-3 and 1-3, and || stops at the first that succeeds, keeping its a and b.
            res = Functions.SolveLinearSystem2(m.X12, m.X13, m.X22, m.X23, -m.X11, -m.X21, out a, out b) || Functions.SolveLinearSystem2(m.X22, m.X23, m.X32, m.X33, -m.X21, -m.X31, out a, out b) || Functions.SolveLinearSystem2(m.X12, m.X13, m.X32, m.X33, -m.X11, -m.X31, out a, out b);
            if (res)
            {
                n.X1 = 1;
                n.X2 = a;
                n.X3 = b;
            }
            else
            {
                // First fallback with n = (a, 1, b): columns 1 and 3 hold the unknowns and column
                // 2 moves to the right-hand side, again over row pairs 1-2, 2-3 and 1-3.
                res = Functions.SolveLinearSystem2(m.X11, m.X13, m.X21, m.X23, -m.X12, -m.X22, out a, out b) || Functions.SolveLinearSystem2(m.X21, m.X23, m.X31, m.X33, -m.X22, -m.X32, out a, out b) || Functions.SolveLinearSystem2(m.X11, m.X13, m.X31, m.X33, -m.X12, -m.X32, out a, out b);
                if (res)
                {
                    n.X1 = a;
                    n.X2 = 1;
                    n.X3 = b;
                }
                else
                {
                    // Last fallback with n = (a, b, 1); a direction whose first and second
                    // components are both zero can only be written this way.
                    res = Functions.SolveLinearSystem2(m.X11, m.X12, m.X21, m.X22, -m.X13, -m.X23, out a, out b) || Functions.SolveLinearSystem2(m.X21, m.X22, m.X31, m.X32, -m.X23, -m.X33, out a, out b) || Functions.SolveLinearSystem2(m.X11, m.X12, m.X31, m.X32, -m.X13, -m.X33, out a, out b);
                    if (res)
                    {
                        n.X1 = a;
                        n.X2 = b;
                        n.X3 = 1;
                    }
                    else
                    {
                        // No row pair could be solved, so the direction is reported as
                        // Vector3D.NaN and false is returned.
                        n = Vector3D.NaN;
                    }
                }
            }

            if (res)
            {
                // Only a found direction goes to Normalize; before this call the vector carries a
                // 1 in whichever component was fixed.
                n.Normalize();
            }

            return res;
        }

        /// <summary>
        /// Principal values are the roots of the characteristic cubic x^3 - I1 x^2 + I2 x - I3 = 0,
        /// built from the three invariants. On success values holds the sorted roots on its
        /// diagonal and half-differences of the roots below it, n1..n3 hold the directions, and
        /// n12, n13, n23 hold the normalized pairwise sums of directions. The result is false if
        /// the cubic cannot be solved or any direction cannot be found, but in the second case
        /// values is still filled.
        /// </summary>
        public static bool PrincipalValuesSymmetric(Tensor3D t, double precision, out Tensor3D values, out Vector3D n1, out Vector3D n2, out Vector3D n3, out Vector3D n12, out Vector3D n13, out Vector3D n23)
        {
            values = Tensor3D.Zero;

            double i1 = t.Invariant1();
            double i2 = t.Invariant2();
            double i3 = t.Invariant3();

            double x1, x2, x3;

            // precision is passed straight to Functions.SolveCubicEquation; the leading 1 and the
            // alternating signs follow the characteristic polynomial.
            bool res = Functions.SolveCubicEquation(1, -i1, i2, -i3, precision, out x1, out x2, out x3);
            if (res)
            {
                // The roots are sorted before use so that x1..x3 and n1..n3 share the same order.
                Functions.Sort3(ref x1, ref x2, ref x3);

                values.X11 = x1;
                values.X22 = x2;
                values.X33 = x3;

                // A failed direction clears res but does not stop the method, so the remaining
                // directions and the values are still computed.
                if (!PrincipalDirection(t, x1, out n1))
                {
                    res = false;
                }

                if (!PrincipalDirection(t, x2, out n2))
                {
                    res = false;
                }

                if (!PrincipalDirection(t, x3, out n3))
                {
                    res = false;
                }

                // Half-differences of the sorted roots go in the lower triangle; roots 5, 3, 1
                // give X21 = 1, X31 = -2, X32 = 1. The upper triangle stays zero.
                values.X21 = (x1 - x2) / 2;
                values.X31 = (x3 - x1) / 2;
                values.X32 = (x2 - x3) / 2;

                // Each is the normalized sum of two directions; a NaN direction from a failed
                // PrincipalDirection makes that sum NaN too.
                n12 = n1 + n2; n12.Normalize();
                n13 = n1 + n3; n13.Normalize();
                n23 = n2 + n3; n23.Normalize();
            }
            else
            {
                // The cubic was not solved: values becomes NaN, the directions fall back to
                // Vector3D.Ort1..Ort3, and the pairwise vectors to Vector3D.Zero.
                values = Tensor3D.NaN;
                n1 = Vector3D.Ort1;
                n2 = Vector3D.Ort2;
                n3 = Vector3D.Ort3;
                n12 = Vector3D.Zero;
                n13 = Vector3D.Zero;
                n23 = Vector3D.Zero;            
            }

            return res;
        }
	}
}
