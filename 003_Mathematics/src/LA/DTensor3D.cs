using System;

namespace Mathematics.LA
{
    // Diagonal second rank dimensional tensor

    /// <summary>
    /// diagonal 3D tensor: tensor components are F2*F1 (F1 and F2 are units) 
    /// </summary>
    public struct DTensor3D
    {
        /// <summary>
        /// Only the three diagonal entries are stored. Every off-diagonal entry of this tensor is
        /// zero by construction, and the fields are public and mutable.
        /// </summary>
        public double X11; // X
        public double X22; // Y
        public double X33; // Z
        // fields
        public static readonly DTensor3D Zero;
        /// <summary>
        /// DTensor3D is a struct, so reading one of these shared constants yields a copy, and
        /// changing that local copy never alters the constant.
        /// </summary>
        public static readonly DTensor3D Identity;
        public static readonly DTensor3D NaN;
        public static readonly DTensor3D Infinity;
        public static readonly DTensor3D NegInfinity;

        // static constructor
        static DTensor3D()
        {
            // Runs once, before the first use of any static member, so the constants are set
            // before Inversed, Power or SolveVectorSystem start from them.
            Zero = new DTensor3D(0.0);
            Identity = new DTensor3D(1.0);
            NaN = new DTensor3D(Double.NaN);
            Infinity = new DTensor3D(Double.PositiveInfinity);
            NegInfinity = new DTensor3D(Double.NegativeInfinity);
        }
        
        /// <summary>
        /// Initalizes this tensor with specified diagonal values.
        /// </summary>
        /// <param name="x">double value for all diagonal entries.</param>
        public DTensor3D(double x)
        {
            // Sets all three entries to the same value, giving a scalar multiple of the identity;
            // 1.0 gives Identity.
            X11 = X22 = X33 = x;
        }

        /// <summary>
        /// Initalizes this tensor with specified diagonal values.
        /// </summary>
        /// <param name="x11">Diagonal value for X coordinate.</param>
        /// <param name="x22">Diagonal value for Y coordinate.</param>
        /// <param name="x33">Diagonal value for Z coordinate.</param>
        public DTensor3D(double x11, double x22, double x33)
        {
            X11 = x11; X22 = x22; X33 = x33;
        }

        /// <summary>
        /// Gets row of this tensor according to specified index.
        /// </summary>
        /// <param name="index">1 for first row, 2 for second row, 3 for third row.</param>
        /// <returns>Corresponding row of this tensor.</returns>
        public Vector3D GetRow(int index)
        {
            // Indices are 1-based. Because the tensor is diagonal, row i and column i are the same
            // vector: the i-th diagonal entry at position i and zeros elsewhere.
            switch (index)
            {
                case 1: return new Vector3D(X11, 0, 0);
                case 2: return new Vector3D(0, X22, 0);
                case 3: return new Vector3D(0, 0, X33);
                // Any index outside 1..3, including 0, throws a general Exception.
                default: throw new Exception("Tensor row index is out of range.");
            }
        }
        /// <summary>
        /// Gets column of this tensor according to specified index.
        /// </summary>
        /// <param name="index">1 for first column, 2 for second column, 3 for third column.</param>
        /// <returns>Corresponding column of this tensor.</returns>
        public Vector3D GetColumn(int index)
        {
            // Identical to GetRow, because a diagonal tensor equals its own transpose.
            switch (index)
            {
                case 1: return new Vector3D(X11, 0, 0);
                case 2: return new Vector3D(0, X22, 0);
                case 3: return new Vector3D(0, 0, X33);
                default: throw new Exception("Tensor column index is out of range.");
            }
        }

        /// <summary>
        /// Gets specified diagonal tensors value.
        /// </summary>
        /// <param name="index1">Row index: 1 for first row, 2 for second row, 3 for third row.</param>
        /// <param name="index2">Column index: 1 for first column, 2 for second column, 3 for third column.</param>
        /// <returns>Matrix entry Aij.</returns>
        public double this[int index1, int index2]
        {
            get
            {
                // The row index is validated first, so (4, 9) reports a row error even though the
                // column is also invalid.
                switch (index1)
                {
                    case 1:
                        switch (index2)
                        {
                            case 1: return X11;
                            case 2: return 0;
                            case 3: return 0;
                        }
                        // An unmatched column index leaves the inner switch and breaks out here,
                        // reaching the column error thrown after the outer switch.
                        break;
                    case 2:
                        switch (index2)
                        {
                            case 1: return 0;
                            case 2: return X22;
                            case 3: return 0;
                        }
                        break;
                    case 3:
                        switch (index2)
                        {
                            case 1: return 0;
                            case 2: return 0;
                            case 3: return X33;
                        }
                        break;
                    default:
                        throw new Exception("Tensor row index is out of range.");
                }
                // Reached only from a valid row with a column outside 1..3.
                throw new Exception("Tensor column index is out of range.");
            } // get

        } // index

        /// <summary>
        /// Calculates first invariant of the Tensor.
        /// </summary>
        /// <returns>Sum of the diagonal entries of this tensor.</returns>
        public double Invariant1()
        {
            // Trace. For (1, 2, 3) this gives 6.
            return X11 + X22 + X33;
        }

        /// <summary>
        /// Calculates second invariant of the tensor.
        /// </summary>
        /// <returns>Second invariant of this tensor.</returns>
        public double Invariant2()
        {
            // Sum of the principal 2x2 minors, which for a diagonal tensor are products of entry
            // pairs. For (1, 2, 3) this gives 2 + 3 + 6 = 11.
            return X11 * X22 + X11 * X33 + X22 * X33;
        }

        /// <summary>
        /// Calculates third invariant of the tensor.
        /// </summary>
        /// <returns>Determinant of this tensor.</returns>
        public double Invariant3()
        {
            // The determinant of a diagonal tensor is the product of its entries; for (1, 2, 3) it
            // is 6. A zero entry makes it zero, which is also the case in which Inversed reports
            // failure.
            return X11 * X22 * X33;
        } // I3

        /// <summary>
        /// Scales by r this Tensor.
        /// </summary>
        /// <param name="r">Scale factor.</param>
        public void Scale(double r)
        {
            // Mutates this instance in place. Called on a readonly field such as Identity, the
            // call acts on a temporary copy and the field keeps its value.
            X11 *= r; X22 *= r; X33 *= r;
        } // Scale

        /// <summary>
        /// Determines whether this tensor is zero.
        /// </summary>
        /// <returns>true if this tensor is zero; 
        /// false otherwise.</returns>
        public bool IsZero()
        {
            // Exact comparison. A -0.0 entry counts as zero, while a NaN entry makes the result
            // false.
            return X11 == 0 && X22 == 0 && X33 == 0;
        } // IsZero

        /// <summary>
        /// Determines whether this tensor is not number.
        /// </summary>
        /// <returns>true if this tensor is NaN; false otherwise.</returns>
        public bool IsNaN()
        {
            // True if any single entry is NaN, not only when all of them are.
            return Double.IsNaN(X11) || Double.IsNaN(X22) || Double.IsNaN(X33);
        } // IsNaN

        /// <summary>
        /// Determines whether this tensor is infinity.
        /// </summary>
        /// <returns>true if this tensor is infinity; false otherwise.</returns>
        public bool IsInfinite()
        {
            // True if any entry is positive or negative infinity; NaN entries do not count.
            return Double.IsInfinity(X11) || Double.IsInfinity(X22) || Double.IsInfinity(X33);
        } // IsInfinity

        /// <summary>
        /// Calculates and returns inverse of the given tensor.
        /// Even if inverse is invalid, if each component is non-zero inverse is calculated.
        /// </summary>
        /// <param name="inverse">Inverse of this matrix.</param>
        /// <returns>true if calculation is success; false otherwise.</returns>
        public bool Inversed(out DTensor3D inverse)
        {
            // Once false, success stays false, so one zero entry is enough to report failure.
            bool success = true;
            
            // Each entry is inverted on its own. Starting from NaN means a zero entry stays NaN
            // while the other entries still receive their reciprocals. For (2, 0, 4) the result is
            // (0.5, NaN, 0.25) and the method returns false.
            inverse = NaN;

            if (X11 != 0)
                inverse.X11 = 1 / X11;
            else success = false;

            if (X22 != 0)
                inverse.X22 = 1 / X22;
            else success = false;

            if (X33 != 0)
                inverse.X33 = 1 / X33;
            else success = false;

            return success;
        } // Inversed

        /// <summary>
        /// Calculates power of the DTensor depending on the integer exponent.
        /// </summary>
        /// <param name="n">Integer exponent that tensor is rised to.</param>
        /// <returns>Integer exponent of the tensor.</returns>
        public DTensor3D Power(int n)
        {
            // With n = 0 the result is Identity for any tensor, including the zero tensor, so each
            // entry follows 0^0 = 1.
            DTensor3D r = DTensor3D.Identity;

            if (n != 0)
            {
                // Math.Abs throws OverflowException for int.MinValue, so n must be greater than
                // that.
                int p = System.Math.Abs(n);

                // Repeated multiplication takes |n| passes. For (2, 3, 4) with n = 2 the result is
                // (4, 9, 16).
                for (int i = 1; i <= p; i++)
                    r *= this;

                // A negative exponent inverts the positive power, so (2, 4, 5) with n = -1 gives
                // (0.5, 0.25, 0.2).
                if (n < 0)
                {
                    DTensor3D s;

                    // If any entry of the power is zero, the whole result becomes NaN rather than
                    // the partly filled tensor that Inversed produces. For (2, 0, 1) with n = -1,
                    // every entry is NaN.
                    if (r.Inversed(out s))
                        r = s;
                    else
                        r = DTensor3D.NaN;
                }
            } // if n != 0

            return r;
        } // Power

        /// <summary>
        /// Compares two diagonal tensors and returns whether they are equal.
        /// </summary>
        /// <param name="t1">First diagonal tensor.</param>
        /// <param name="t2">Second diagonal tensor.</param>
        /// <returns>true if tensors are equal; false otherwise.</returns>
        public static bool operator ==(DTensor3D t1, DTensor3D t2)
        {
            // Exact component comparison, unlike Equals, which allows a difference of up to
            // Tensor3D.TensorPrecision per entry. A tensor with a NaN entry is unequal to itself
            // under ==.
            return t1.X11 == t2.X11 && t1.X22 == t2.X22 && t1.X33 == t2.X33;
        } // ==

        /// <summary>
        /// Compares two diagonal tensors and returns whether they are unequal.
        /// </summary>
        /// <param name="t1">First diagonal tensor.</param>
        /// <param name="t2">Second diagonal tensor.</param>
        /// <returns>true if tensors are not equal; false otherwise.</returns>
        public static bool operator !=(DTensor3D t1, DTensor3D t2)
        {
            // Defined through ==, so the two operators never agree on the same pair.
            return !(t1 == t2);
        } // !=

        /// <summary>
        /// Compares this tensor with given parameter.
        /// </summary>
        /// <param name="obj">Object to be compared.</param>
        /// <returns>true if object equals with this tensor; false otherwise.</returns>
        public override bool Equals(object obj)
        {
            // Only a boxed DTensor3D can match. A Tensor3D or STensor3D with the same entries
            // returns false here.
            if (obj == null || !(obj is DTensor3D))
                return false;
            DTensor3D t2 = (DTensor3D)obj;
            // Tolerant comparison: each entry may differ by up to Tensor3D.TensorPrecision. This
            // relation is not transitive, and it can return true where == returns false.
            return (
                System.Math.Abs(X11 - t2.X11) <= Tensor3D.TensorPrecision &&
                System.Math.Abs(X22 - t2.X22) <= Tensor3D.TensorPrecision &&
                System.Math.Abs(X33 - t2.X33) <= Tensor3D.TensorPrecision
                );
        } // Equals

        /// <summary>
        /// Gets the hashcode of this tensor.
        /// </summary>
        /// <returns>Hashcode of this tensor.</returns>
        public override int GetHashCode()
        {
            return
                X11.GetHashCode() |
                X22.GetHashCode() |
                X33.GetHashCode();
        } // GetHashCode

        /// <summary>
        /// Adds given two tensors.
        /// </summary>
        /// <param name="t1">First tensor.</param>
        /// <param name="t2">Second tensor.</param>
        /// <returns>Addition of two tensors (t1+t2).</returns>
        public static DTensor3D operator +(DTensor3D t1, DTensor3D t2)
        {
            DTensor3D s;

            s.X11 = t1.X11 + t2.X11;
            s.X22 = t1.X22 + t2.X22;
            s.X33 = t1.X33 + t2.X33;

            return s;
        } // +

        /// <summary>
        /// Subtracts given two tensors.
        /// </summary>
        /// <param name="t1">First tensor.</param>
        /// <param name="t2">Second tensor.</param>
        /// <returns>Difference of the given two tensors (t1-t2).</returns>
        public static DTensor3D operator -(DTensor3D t1, DTensor3D t2)
        {
            DTensor3D s;

            s.X11 = t1.X11 - t2.X11;
            s.X22 = t1.X22 - t2.X22;
            s.X33 = t1.X33 - t2.X33;

            return s;
        } // -

        /// <summary>
        /// Additive inverse of a tensor.
        /// </summary>
        /// <param name="t">Tensor.</param>
        /// <returns>Additive inverse (negative) of the tensor.</returns>
        public static DTensor3D operator -(DTensor3D t)
        {
            DTensor3D s;

            s.X11 = -t.X11;
            s.X22 = -t.X22;
            s.X33 = -t.X33;

            return s;
        } // -

        /// <summary>
        /// Calculates the scalar multiplication of the given tensor
        /// by a scalar.
        /// </summary>
        /// <param name="t">Tensor.</param>
        /// <param name="x">Scalar.</param>
        /// <returns>Scalar multiplication of the tensor by a scalar (t*x).</returns>
        public static DTensor3D operator *(DTensor3D t, double x)
        {
            DTensor3D s;

            s.X11 = t.X11 * x;
            s.X22 = t.X22 * x;
            s.X33 = t.X33 * x;

            return s;
        } // *

        /// <summary>
        /// Scalar multiplication of a diagonal tensor by a scalar.
        /// </summary>
        /// <param name="x">Scalar.</param>
        /// <param name="t">Tensor.</param>
        /// <returns>Scalar multiplication of the tensor by a scalar (x*t).</returns>
        public static DTensor3D operator *(double x, DTensor3D t)
        {
            DTensor3D s;

            s.X11 = t.X11 * x;
            s.X22 = t.X22 * x;
            s.X33 = t.X33 * x;

            return s;
        } // *

        /// <summary>
        /// Scalar division of a diagonal tensor by a scalar.
        /// </summary>
        /// <param name="t">Tensor.</param>
        /// <param name="x">Scalar.</param>
        /// <returns>Scalar division of a tensor by a scalar (t/x).</returns>
        public static DTensor3D operator /(DTensor3D t, double x)
        {
            DTensor3D s;

            // Divides by multiplying with the reciprocal. x = 0 therefore yields infinite or NaN
            // entries instead of an exception, and results may differ from a direct t.X11 / x in
            // the last bit.
            double y = 1.0 / x;

            s.X11 = t.X11 * y;
            s.X22 = t.X22 * y;
            s.X33 = t.X33 * y;

            return s;
        } // /

        /// <summary>
        /// Scalar division of a diagonal tensor by a scalar.
        /// </summary>
        /// <param name="x">Scalar.</param>
        /// <param name="t">Tensor.</param>
        /// <returns>Scalar division of a tensor by a scalar (x/t).</returns>
        public static DTensor3D operator /(double x, DTensor3D t)
        {
            DTensor3D s;

            // Entry-wise x / Xii, which equals x times the inverse. Unlike Inversed, it never
            // reports failure; a zero entry just gives an infinite or NaN result. For x = 6 and
            // (1, 2, 3) the result is (6, 3, 2).
            s.X11 = x / t.X11;
            s.X22 = x / t.X22;
            s.X33 = x / t.X33;

            return s;
        } // /

        /// <summary>
        /// Calculates reciprocal vector division.
        /// </summary>
        /// <param name="v">Vector.</param>
        /// <param name="t">Tensor.</param>
        /// <returns>Vector r=v/t.</returns>
        public static Vector3D operator /(Vector3D v, DTensor3D t)
        {
            Vector3D r;

            // Solves t * r = v component by component. A zero diagonal entry produces an infinite
            // or NaN component; SolveVectorSystem does the same work but reports failure.
            r.X1 = v.X1 / t.X11;
            r.X2 = v.X2 / t.X22;
            r.X3 = v.X3 / t.X33;

            return r;
        } // /

        /// <summary>
        /// Divides each element of the tensor with each corresponding element of another tensor.
        /// </summary>
        /// <param name="t1">First tensor.</param>
        /// <param name="t2">Second tensor.</param>
        /// <returns>Division of the given two tensors (t1/t2).</returns>
        public static DTensor3D operator /(DTensor3D t1, DTensor3D t2)
        {
            DTensor3D s;

            // The entry-wise quotient equals t1 times the inverse of t2 for diagonal tensors. Zero
            // entries in t2 are not checked.
            s.X11 = t1.X11 / t2.X11;
            s.X22 = t1.X22 / t2.X22;
            s.X33 = t1.X33 / t2.X33;

            return s;
        } // /

        /// <summary>
        /// Defines a vector mapping (multiplication with the tensor) (t*v).
        /// </summary>
        /// <param name="t">Tensor.</param>
        /// <param name="v">Vector.</param>
        /// <returns>Vector that is multiplicated with the tensor.</returns>
        public static Vector3D operator *(DTensor3D t, Vector3D v)
        {
            Vector3D r;

            // Scales each component by the matching diagonal entry. For a diagonal tensor, t * v
            // and v * t give the same vector.
            r.X1 = t.X11 * v.X1;
            r.X2 = t.X22 * v.X2;
            r.X3 = t.X33 * v.X3;

            return r;
        } // *

        /// <summary>
        /// Defines a vector mapping (multiplication with the tensor) (v*t).
        /// </summary>
        /// <param name="v">Vector.</param>
        /// <param name="t">Tensor.</param>
        /// <returns>Vector that is multiplicated with the tensor.</returns>
        public static Vector3D operator *(Vector3D v, DTensor3D t)
        {
            Vector3D r;

            r.X1 = v.X1 * t.X11;
            r.X2 = v.X2 * t.X22;
            r.X3 = v.X3 * t.X33;

            return r;
        } // *

        /// <summary>
        /// Multiplies each element of one tensor with corresponding element of another tensor.
        /// </summary>
        /// <param name="t1">First tensor.</param>
        /// <param name="t2">Second tensor.</param>
        /// <returns>Multiplication of the two tensors (t1*t2).</returns>
        public static DTensor3D operator *(DTensor3D t1, DTensor3D t2)
        {
            DTensor3D s;

            // The entry-wise product is the ordinary matrix product for diagonal tensors, and it
            // is commutative.
            s.X11 = t1.X11 * t2.X11;
            s.X22 = t1.X22 * t2.X22;
            s.X33 = t1.X33 * t2.X33;

            return s;
        } // *

        /// <summary>
        /// Calculates the specified value between the two tensors.
        /// The valid range of f is (0,1), otherwise the method can return
        /// points outside the range of the two points.
        /// </summary>
        /// <param name="t1">First tensor.</param>
        /// <param name="t2">Second tensor.</param>
        /// <param name="f">Specified calculation ratio.</param>
        /// <returns>Tensor at the desired value.</returns>
        public static DTensor3D Interpolate(DTensor3D t1, DTensor3D t2, double f)
        {
            // Linear blend: f = 0 gives t1 and f = 1 gives t2. For t1 = Zero, t2 = (10, 20, 30)
            // and f = 0.25, the result is (2.5, 5, 7.5).
            return (t1 * (1 - f) + t2 * f);
        } // Interpolate

        /// <summary>
        /// Solves A * x = b using inverse multiply method.
        /// </summary>
        /// <param name="A">Tensor quantity A.</param>
        /// <param name="b">Vector quantity b.</param>
        /// <param name="x">Result.</param>
        /// <returns>true if (nolinear) system is succesfully solved; false otherwise.</returns>
        public static bool SolveVectorSystem(DTensor3D A, Vector3D b, out Vector3D x)
        {
            bool r = true;
            // The result starts as NaN, so a component whose pivot is zero stays NaN while the
            // other components are still solved.
            x = Vector3D.NaN;

            // For A = (2, 0, 5) and b = (4, 1, 10), x becomes (2, NaN, 2) and the method returns
            // false.
            if (A.X11 != 0)
                x.X1 = b.X1 / A.X11;
            else r = false;
            if (A.X22 != 0)
                x.X2 = b.X2 / A.X22;
            else r = false;
            if (A.X33 != 0)
                x.X3 = b.X3 / A.X33;
            else r = false;

            return r;
        } // SolveVectorSystem

        /// <summary>
        /// Explicitely converts DTensor3D to Tensor3D.
        /// </summary>
        /// <param name="t">Diagonal tensor to be converted.</param>
        /// <returns>Tensor3D from the diagonal tensor.</returns>
        public static explicit operator Tensor3D(DTensor3D t)
        {
            Tensor3D s;

            // Off-diagonal entries are set to zero explicitly, since every field of s must be
            // assigned before it is returned.
            s.X11 = t.X11; s.X12 = 0; s.X13 = 0;
            s.X21 = 0; s.X22 = t.X22; s.X23 = 0;
            s.X31 = 0; s.X32 = 0; s.X33 = t.X33;

            return s;
        } // (Tensor3D)

        /// <summary>
        /// Explicitly converts Tensor3D to DTensor3D.
        /// </summary>
        /// <param name="t">Tensor3D to be converted.</param>
        /// <returns>DTensor3D from the Tensor3D.</returns>
        public static explicit operator DTensor3D(Tensor3D t)
        {
            // A full tensor converts only when IsDiagonal holds; otherwise this throws instead of
            // dropping the off-diagonal values.
            if (!t.IsDiagonal())
                throw new Exception("Tensor is not diagonal and cannot be explicitely converted.");

            DTensor3D s;

            s.X11 = t.X11; s.X22 = t.X22; s.X33 = t.X33;

            return s;
        } // (DTensor3D)

        /// <summary>
        /// Compares diagonal tensor with (full) tensor and returns whether they are equal.
        /// </summary>
        /// <param name="t1">Tensor.</param>
        /// <param name="t2">Diagonal tensor.</param>
        /// <returns>true if tensors are equal; false otherwise.</returns>
        public static bool operator ==(Tensor3D t1, DTensor3D t2)
        {
            // Exact comparison: any off-diagonal entry of t1 that is not exactly zero, however
            // small, makes the tensors unequal. Equal is the tolerant form.
            return t1.X11 == t2.X11 && t1.X12 == 0 && t1.X13 == 0 &&
                t1.X21 == 0 && t1.X22 == t2.X22 && t1.X23 == 0 &&
                t1.X31 == 0 && t1.X32 == 0 && t1.X33 == t2.X33;
        } // ==

        /// <summary>
        /// Compares diagonal tensor with (full) tensor and returns whether they are unequal.
        /// </summary>
        /// <param name="t1">Tensor.</param>
        /// <param name="t2">Diagonal tensor.</param>
        /// <returns>true if tensors are unequal; false otherwise.</returns>
        public static bool operator !=(Tensor3D t1, DTensor3D t2)
        {
            return !(t1 == t2);
        } // !=

        /// <summary>
        /// Compares (full) tensor with diagonal tensor and returns whether they are equal.
        /// </summary>
        /// <param name="t1">Diagonal tensor.</param>
        /// <param name="t2">Tensor.</param>
        /// <returns>true if tensors are equal; false otherwise.</returns>
        public static bool operator ==(DTensor3D t1, Tensor3D t2)
        {
            return t2.X11 == t1.X11 && t2.X12 == 0 && t2.X13 == 0 &&
                t2.X21 == 0 && t2.X22 == t1.X22 && t2.X23 == 0 &&
                t2.X31 == 0 && t2.X32 == 0 && t2.X33 == t1.X33;
        } // ==

        /// <summary>
        /// Compares (full) tensor with diagonal tensor and returns whether they are unequal.
        /// </summary>
        /// <param name="t1">Diagonal tensor.</param>
        /// <param name="t2">Tensor.</param>
        /// <returns>true if tensors are unequal; false otherwise.</returns>
        public static bool operator !=(DTensor3D t1, Tensor3D t2)
        {
            return !(t1 == t2);
        } // !=

        /// <summary>
        /// Compares diagonal tensor and tensor and returns whether they are equal.
        /// </summary>
        /// <param name="t1">Diagonal tensor.</param>
        /// <param name="t2">Tensor.</param>
        /// <returns>true if tensors are equal; false otherwise.</returns>
        public static bool Equal(DTensor3D t1, Tensor3D t2)
        {
            // Tolerant counterpart of ==. Each diagonal difference and each off-diagonal entry of
            // t2 may be at most Tensor3D.TensorPrecision in magnitude.
            return
                Math.Abs(t1.X11 - t2.X11) <= Tensor3D.TensorPrecision &&
                Math.Abs(t2.X12) <= Tensor3D.TensorPrecision &&
                Math.Abs(t2.X13) <= Tensor3D.TensorPrecision &&
                Math.Abs(t2.X21) <= Tensor3D.TensorPrecision &&
                Math.Abs(t1.X22 - t2.X22) <= Tensor3D.TensorPrecision &&
                Math.Abs(t2.X23) <= Tensor3D.TensorPrecision &&
                Math.Abs(t2.X31) <= Tensor3D.TensorPrecision &&
                Math.Abs(t2.X32) <= Tensor3D.TensorPrecision &&
                Math.Abs(t1.X33 - t2.X33) <= Tensor3D.TensorPrecision;
        } // Equal


        /// <summary>
        /// Additive replacement operator of (full) tensor and diagonal tensor.
        /// </summary>
        /// <param name="t1">Tensor.</param>
        /// <param name="t2">Diagonal tensor.</param>
        /// <returns>Additive replacement of the (full) tensor {t1=t1+t2}.</returns>
        public static Tensor3D operator +(Tensor3D t1, DTensor3D t2)
        {
            // Starts from a copy of t1, so its off-diagonal entries carry over unchanged and only
            // the diagonal is shifted.
            Tensor3D t = t1;
            t.X11 += t2.X11;
            t.X22 += t2.X22;
            t.X33 += t2.X33;

            return t;
        } // +

        /// <summary>
        /// Additive replacement operator of diagonal tensor and (full) tensor.
        /// </summary>
        /// <param name="t1">Diagonal tensor.</param>
        /// <param name="t2">Tensor.</param>
        /// <returns>Additive replacement of the diagonal tensor {t1=t1+t2}.</returns>
        public static Tensor3D operator +(DTensor3D t1, Tensor3D t2)
        {
            // Addition is commutative, so this mirrors Tensor3D + DTensor3D.
            Tensor3D t = t2;
            t.X11 += t1.X11;
            t.X22 += t1.X22;
            t.X33 += t1.X33;

            return t;
        } // +

        /// <summary>
        /// Subtractive replacement operator of (full) tensor and diagonal tensor.
        /// </summary>
        /// <param name="t1">Tensor.</param>
        /// <param name="t2">Diagonal tensor.</param>
        /// <returns>Difference of the (full) tensor {t1=t1-t2}.</returns>
        public static Tensor3D operator -(Tensor3D t1, DTensor3D t2)
        {
            Tensor3D t = t1;
            t.X11 -= t2.X11;
            t.X22 -= t2.X22;
            t.X33 -= t2.X33;

            return t;
        } // -

        /// <summary>
        /// Difference operator of diagonal tensor and (full) tensor.
        /// </summary>
        /// <param name="t1">Diagonal tensor.</param>
        /// <param name="t2">Tensor.</param>
        /// <returns>Difference of the diagonal tensor {t1=t1-t2}.</returns>
        public static Tensor3D operator -(DTensor3D t1, Tensor3D t2)
        {
            Tensor3D t;
            // Every off-diagonal entry comes only from t2 and is negated.
            t.X11 = t1.X11 - t2.X11; t.X12 = -t2.X12; t.X13 = -t2.X13;
            t.X21 = -t2.X21; t.X22 = t1.X22 - t2.X22; t.X23 = -t2.X23;
            t.X31 = -t2.X31; t.X32 = -t2.X32; t.X33 = t1.X33 - t2.X33;

            return t;
        } // -

        /// <summary>
        /// Multiplicative operator applied on (full) tensor and diagonal tensor.
        /// </summary>
        /// <param name="t1">Tensor.</param>
        /// <param name="t2">Diagonal tensor.</param>
        /// <returns>Multiplication of the (full) tensor {t1*t2}.</returns>
        public static Tensor3D operator *(Tensor3D t1, DTensor3D t2)
        {
            Tensor3D t;
            // Right multiplication by a diagonal tensor scales column j of t1 by the j-th diagonal
            // entry. With t1 all ones and t2 = (1, 2, 3), each row becomes (1, 2, 3).
            t.X11 = t1.X11 * t2.X11; t.X12 = t1.X12 * t2.X22; t.X13 = t1.X13 * t2.X33;
            t.X21 = t1.X21 * t2.X11; t.X22 = t1.X22 * t2.X22; t.X23 = t1.X23 * t2.X33;
            t.X31 = t1.X31 * t2.X11; t.X32 = t1.X32 * t2.X22; t.X33 = t1.X33 * t2.X33;

            return t;
        } // *

        /// <summary>
        /// Multiplicative operator applied on diagonal tensor and (full) tensor
        /// </summary>
        /// <param name="t1">Diagonal tensor.</param>
        /// <param name="t2">Tensor.</param>
        /// <returns>Multiplication of the diagonal tensor {t1*t2}.</returns>
        public static Tensor3D operator *(DTensor3D t1, Tensor3D t2)
        {
            Tensor3D t;
            // Left multiplication scales row i of t2 by the i-th diagonal entry. With t2 all ones
            // and t1 = (1, 2, 3), the rows become (1, 1, 1), (2, 2, 2) and (3, 3, 3).
            t.X11 = t1.X11 * t2.X11; t.X12 = t1.X11 * t2.X12; t.X13 = t1.X11 * t2.X13;
            t.X21 = t1.X22 * t2.X21; t.X22 = t1.X22 * t2.X22; t.X23 = t1.X22 * t2.X23;
            t.X31 = t1.X33 * t2.X31; t.X32 = t1.X33 * t2.X32; t.X33 = t1.X33 * t2.X33;

            return t;
        } // *

        /// <summary>
        /// Divisive replacement operator of (full) tensor and diagonal tensor.
        /// </summary>
        /// <param name="t1">Tensor.</param>
        /// <param name="t2">Diagonal tensor.</param>
        /// <returns>Multiplication of the (full) tensor {t1/t2}.</returns>
        public static Tensor3D operator /(Tensor3D t1, DTensor3D t2)
        {
            // Computes t1 times the inverse of t2 by scaling column j by 1/Xjj. All nine entries
            // of the Identity start are overwritten. A zero entry in t2 yields infinite or NaN
            // entries in that column, not an exception.
            Tensor3D t = Tensor3D.Identity;

            double v = 1 / t2.X11;

            t.X11 = t1.X11 * v; t.X21 = t1.X21 * v; t.X31 = t1.X31 * v;

            v = 1 / t2.X22;

            t.X12 = t1.X12 * v; t.X22 = t1.X22 * v; t.X32 = t1.X32 * v;

            v = 1 / t2.X33;

            t.X13 = t1.X13 * v; t.X23 = t1.X23 * v; t.X33 = t1.X33 * v;

            return t;
        } // /

        /// <summary>
        /// Divisive replacement operator of diagonal tensor and (full) tensor.
        /// </summary>
        /// <param name="t1">Diagonal tensor.</param>
        /// <param name="t2">Tensor.</param>
        /// <returns>Division of the diagonal tensor {t1/t2}.</returns>
        public static Tensor3D operator /(DTensor3D t1, Tensor3D t2)
        {
            Tensor3D t;

            // Full division needs the inverse of t2. If Inversed fails, every entry of the result
            // is NaN.
            if (t2.Inversed(out t))
                return t1 * t;
            else
                return Tensor3D.NaN;
        } // /

        /// <summary>
        /// Explicitely converts DTensor3D to STensor3D.
        /// </summary>
        /// <param name="t">Tensor to be converted.</param>
        /// <returns>STensor3D from the DTensor3D.</returns>
        public static explicit operator STensor3D(DTensor3D t)
        {
            STensor3D s;

            // STensor3D stores only the lower triangle (X11, X21, X22, X31, X32, X33); the upper
            // entries follow by symmetry.
            s.X11 = t.X11; s.X21 = 0; s.X22 = t.X22; s.X31 = 0; s.X32 = 0; s.X33 = t.X33;

            return s;
        } // (STensor3D)

        /// <summary>
        /// Explicitly converts STensor3D to DTensor3D.
        /// </summary>
        /// <param name="t">Tensor3D to be converted.</param>
        /// <returns>DTensor3D from the Tensor3D.</returns>
        public static explicit operator DTensor3D(STensor3D t)
        {
            // Throws unless the symmetric tensor is diagonal, so off-diagonal values are never
            // dropped.
            if (!t.IsDiagonal())
                throw new Exception("Tensor is not diagonal and cannot be explicitely converted.");

            DTensor3D s;

            s.X11 = t.X11; s.X22 = t.X22; s.X33 = t.X33;

            return s;
        } // (DTensor3D)

        /// <summary>
        /// Compares symmetric tensor with diagonal tensor and returns whether they are equal.
        /// </summary>
        /// <param name="t1">Symmetric tensor.</param>
        /// <param name="t2">Diagonal tensor.</param>
        /// <returns>true if tensors are equal; false otherwise.</returns>
        public static bool operator ==(STensor3D t1, DTensor3D t2)
        {
            // Exact comparison, as in the Tensor3D overloads; Equal allows a tolerance.
            return t1.X11 == t2.X11 && t1.X21 == 0 && t1.X22 == t2.X22 &&
                t1.X31 == 0 && t1.X32 == 0 && t1.X33 == t2.X33;
        } // ==

        /// <summary>
        /// Compares symmetric tensor with diagonal tensor and returns whether they are unequal.
        /// </summary>
        /// <param name="t1">Symmetric tensor.</param>
        /// <param name="t2">Diagonal tensor.</param>
        /// <returns>true if tensors are unequal; false otherwise.</returns>
        public static bool operator !=(STensor3D t1, DTensor3D t2)
        {
            return !(t1 == t2);
        } // !=

        /// <summary>
        /// Compares diagonal tensor with symmetric tensor and returns whether they are equal.
        /// </summary>
        /// <param name="t1">Diagonal tensor.</param>
        /// <param name="t2">Symmetric tensor.</param>
        /// <returns>true if tensors are equal; false otherwise.</returns>
        public static bool operator ==(DTensor3D t1, STensor3D t2)
        {
            return t2.X11 == t1.X11 && t2.X21 == 0 && t2.X22 == t1.X22 &&
                t2.X31 == 0 && t2.X32 == 0 && t2.X33 == t1.X33;
        } // ==

        /// <summary>
        /// Compares diagonal tensor with symmetric tensor and returns whether they are unequal.
        /// </summary>
        /// <param name="t1">Diagonal tensor.</param>
        /// <param name="t2">Symmetric tensor.</param>
        /// <returns>true if tensors are unequal; false otherwise.</returns>
        public static bool operator !=(DTensor3D t1, STensor3D t2)
        {
            return !(t1 == t2);
        } // !=

        /// <summary>
        /// Compares symmetric tensors and diagonal tensor and returns whether they are equal.
        /// </summary>
        /// <param name="t1">Diagonal tensor.</param>
        /// <param name="t2">Symmetric tensor.</param>
        /// <returns>true if tensors are equal; false otherwise.</returns>
        public static bool Equal(DTensor3D t1, STensor3D t2)
        {
            // Only the stored lower off-diagonal entries are tested, since the upper ones mirror
            // them.
            return
                Math.Abs(t1.X11 - t2.X11) <= Tensor3D.TensorPrecision &&
                Math.Abs(t2.X21) <= Tensor3D.TensorPrecision &&
                Math.Abs(t1.X22 - t2.X22) <= Tensor3D.TensorPrecision &&
                Math.Abs(t2.X31) <= Tensor3D.TensorPrecision &&
                Math.Abs(t2.X32) <= Tensor3D.TensorPrecision &&
                Math.Abs(t1.X33 - t2.X33) <= Tensor3D.TensorPrecision;
        } // Equal

        /// <summary>
        /// Additive operator of symmetric tensors and diagonal tensor.
        /// </summary>
        /// <param name="t1">Symmetric tensor.</param>
        /// <param name="t2">Diagonal tensor.</param>
        /// <returns>Additive multiplication of the (symmetric) tensor {t1=t1+t2}.</returns>
        public static STensor3D operator +(STensor3D t1, DTensor3D t2)
        {
            STensor3D t;
            // Adding a diagonal tensor changes only the diagonal, so the sum stays symmetric and
            // can be returned as STensor3D.
            t.X11 = t1.X11 + t2.X11; t.X21 = t1.X21; t.X22 = t1.X22 + t2.X22;
            t.X31 = t1.X31; t.X32 = t1.X32; t.X33 = t1.X33 + t2.X33;

            return t;
        } // +

        /// <summary>
        /// Additive operator of diagonal tensor and symmetric tensor.
        /// </summary>
        /// <param name="t1">Diagonal tensor.</param>
        /// <param name="t2">Symmetric tensor.</param>
        /// <returns>Additive multiplication of the diagonal tensor {t1=t1+t2}.</returns>
        public static STensor3D operator +(DTensor3D t1, STensor3D t2)
        {
            STensor3D t;
            t.X11 = t2.X11 + t1.X11; t.X21 = t2.X21; t.X22 = t2.X22 + t1.X22;
            t.X31 = t2.X31; t.X32 = t2.X32; t.X33 = t2.X33 + t1.X33;

            return t;
        } // +

        /// <summary>
        /// Subtractive replacement operator of (symmetric) tensor and diagonal tensor.
        /// </summary>
        /// <param name="t1">Symmetric tensor.</param>
        /// <param name="t2">Diagonal tensor.</param>
        /// <returns>Subtractive multiplication of the (symmetric) tensor {t1=t1-t2}.</returns>
        public static STensor3D operator -(STensor3D t1, DTensor3D t2)
        {
            STensor3D t;
            t.X11 = t1.X11 - t2.X11; t.X21 = t1.X21; t.X22 = t1.X22 - t2.X22;
            t.X31 = t1.X31; t.X32 = t1.X32; t.X33 = t1.X33 - t2.X33;

            return t;
        } // -

        /// <summary>
        /// Subtractive replacement operator of diagonal tensor and (symmetric) tensor.
        /// </summary>
        /// <param name="t1">Diagonal tensor.</param>
        /// <param name="t2">Symmetric tensor.</param>
        /// <returns>Subtractive multiplication of the diagonal tensor {t1=t1-t2}.</returns>
        public static STensor3D operator -(DTensor3D t1, STensor3D t2)
        {
            STensor3D t;
            // Off-diagonal entries are the negated entries of t2, which keeps the result
            // symmetric.
            t.X11 = t1.X11 - t2.X11; t.X21 = -t2.X21; t.X22 = t1.X22 - t2.X22;
            t.X31 = -t2.X31; t.X32 = -t2.X32; t.X33 = t1.X33 - t2.X33;

            return t;
        } // -

        /// <summary>
        /// Multiplicative operator of (symmetric) tensor and diagonal tensor.
        /// </summary>
        /// <param name="t1">Symmetric tensor.</param>
        /// <param name="t2">Diagonal tensor.</param>
        /// <returns>Multiplication of the (symmetric) tensor {t1*t2}.</returns>
        public static Tensor3D operator *(STensor3D t1, DTensor3D t2)
        {
            Tensor3D t;
            // The product is generally not symmetric, so a full Tensor3D is returned, with upper
            // entries read from the mirrored lower fields. With D = (1, 2, 3) and S21 = 1, X12 is
            // 2 while X21 is 1.
            t.X11 = t1.X11 * t2.X11; t.X12 = t1.X21 * t2.X22; t.X13 = t1.X31 * t2.X33;
            t.X21 = t1.X21 * t2.X11; t.X22 = t1.X22 * t2.X22; t.X23 = t1.X32 * t2.X33;
            t.X31 = t1.X31 * t2.X11; t.X32 = t1.X32 * t2.X22; t.X33 = t1.X33 * t2.X33;

            return t;
        } // *

        /// <summary>
        /// Multiplicative operator of diagonal tensor and (symmetric) tensor.
        /// </summary>
        /// <param name="t1">Diagonal tensor.</param>
        /// <param name="t2">Symmetric tensor.</param>
        /// <returns>Multiplication of the diagonal tensor {t1*t2}.</returns>
        public static Tensor3D operator *(DTensor3D t1, STensor3D t2)
        {
            Tensor3D t;
            // Rows of the symmetric tensor are scaled by the diagonal entries. X12, X13 and X23
            // are taken from the mirrored lower fields.
            t.X11 = t1.X11 * t2.X11; t.X12 = t1.X11 * t2.X21; t.X13 = t1.X11 * t2.X31;
            t.X21 = t1.X22 * t2.X21; t.X22 = t1.X22 * t2.X22; t.X23 = t1.X22 * t2.X32;
            t.X31 = t1.X33 * t2.X31; t.X32 = t1.X33 * t2.X32; t.X33 = t1.X33 * t2.X33;

            return t;
        } // *

        /// <summary>
        /// Divisive operator of (symmetric) tensor and diagonal tensor.
        /// </summary>
        /// <param name="t1">Symmetric tensor.</param>
        /// <param name="t2">Diagonal tensor.</param>
        /// <returns>Division of the (symmetric) tensor {t1/t2}.</returns>
        public static Tensor3D operator /(STensor3D t1, DTensor3D t2)
        {
            // Column j is divided by the j-th diagonal entry. As in the Tensor3D overload, the
            // Identity start is fully overwritten, and zero entries give infinities or NaN.
            Tensor3D t = Tensor3D.Identity;

            double v = 1 / t2.X11;

            t.X11 = t1.X11 * v; t.X21 = t1.X21 * v; t.X31 = t1.X31 * v;

            v = 1 / t2.X22;

            t.X12 = t1.X21 * v; t.X22 = t1.X22 * v; t.X32 = t1.X32 * v;

            v = 1 / t2.X33;

            t.X13 = t1.X31 * v; t.X23 = t1.X32 * v; t.X33 = t1.X33 * v;

            return t;
        } // /

        /// <summary>
        /// Divisive operator of diagonal tensor and (symmetric) tensor.
        /// </summary>
        /// <param name="t1">Diagonal tensor.</param>
        /// <param name="t2">Symmetric tensor.</param>
        /// <returns>Division of the diagonal tensor {t1/t2}.</returns>
        public static Tensor3D operator /(DTensor3D t1, STensor3D t2)
        {
            // On failure of Inversed the whole result is NaN.
            STensor3D t;

            if (t2.Inversed(out t))
                return t1 * t;
            else
                return Tensor3D.NaN;
        } // /

        /// <summary>
        /// Additive operator of (antisymmetric) tensor and diagonal tensor.
        /// </summary>
        /// <param name="t1">Antisymmetric tensor.</param>
        /// <param name="t2">Diagonal tensor.</param>
        /// <returns>Additive multiplication of the (antisymmetric) tensor {t1=t1+t2}.</returns>
        public static Tensor3D operator +(ATensor3D t1, DTensor3D t2)
        {
            Tensor3D t;
            // ATensor3D supplies only X21, X31 and X32. The upper entries are their negatives and
            // its diagonal is zero, so the diagonal of the sum comes from t2 alone.
            t.X11 = t2.X11; t.X12 = -t1.X21; t.X13 = -t1.X31;
            t.X21 = t1.X21; t.X22 = t2.X22; t.X23 = -t1.X32;
            t.X31 = t1.X31; t.X32 = t1.X32; t.X33 = t2.X33;

            return t;
        } // +

        /// <summary>
        /// Additive operator of diagonal tensor and (antisymmetric) tensor.
        /// </summary>
        /// <param name="t1">Diagonal tensor.</param>
        /// <param name="t2">Antisymmetric tensor.</param>
        /// <returns>Additive multiplication of the diagonal tensor {t1=t1+t2}.</returns>
        public static Tensor3D operator +(DTensor3D t1, ATensor3D t2)
        {
            Tensor3D t;
            t.X11 = t1.X11; t.X12 = -t2.X21; t.X13 = -t2.X31;
            t.X21 = t2.X21; t.X22 = t1.X22; t.X23 = -t2.X32;
            t.X31 = t2.X31; t.X32 = t2.X32; t.X33 = t1.X33;

            return t;
        } // +

        /// <summary>
        /// Subtractive operator of (antisymmetric) tensor and diagonal tensor.
        /// </summary>
        /// <param name="t1">Antisymmetric tensor.</param>
        /// <param name="t2">Diagonal tensor.</param>
        /// <returns>Subtractive multiplication of the (antisymmetric) tensor {t1=t1-t2}.</returns>
        public static Tensor3D operator -(ATensor3D t1, DTensor3D t2)
        {
            Tensor3D t;
            // The diagonal is the negated diagonal of t2; the off-diagonal entries come from t1
            // unchanged.
            t.X11 = -t2.X11; t.X12 = -t1.X21; t.X13 = -t1.X31;
            t.X21 = t1.X21; t.X22 = -t2.X22; t.X23 = -t1.X32;
            t.X31 = t1.X31; t.X32 = t1.X32; t.X33 = -t2.X33;

            return t;
        } // -

        /// <summary>
        /// Subtractive operator of diagonal tensor and (antisymmetric) tensor.
        /// </summary>
        /// <param name="t1">Diagonal tensor.</param>
        /// <param name="t2">Antisymmetric tensor.</param>
        /// <returns>Subtractive multiplication of the diagonal tensor {t1=t1-t2}.</returns>
        public static Tensor3D operator -(DTensor3D t1, ATensor3D t2)
        {
            Tensor3D t;
            // Subtracting the antisymmetric part flips its signs: the lower entries become
            // negative and the upper ones positive.
            t.X11 = t1.X11; t.X12 = t2.X21; t.X13 = t2.X31;
            t.X21 = -t2.X21; t.X22 = t1.X22; t.X23 = t2.X32;
            t.X31 = -t2.X31; t.X32 = -t2.X32; t.X33 = t1.X33;

            return t;
        } // -

        /// <summary>
        /// Multiplicative operator of (antisymmetric) tensor and diagonal tensor.
        /// </summary>
        /// <param name="t1">Antisymmetric tensor.</param>
        /// <param name="t2">Diagonal tensor.</param>
        /// <returns>Multiplication of the (antisymmetric) tensor {t1*t2}.</returns>
        public static Tensor3D operator *(ATensor3D t1, DTensor3D t2)
        {
            Tensor3D t;
            // Column j of the antisymmetric tensor is scaled by the j-th diagonal entry. The
            // diagonal stays zero, but the result is in general no longer antisymmetric.
            t.X11 = 0; t.X12 = -t1.X21 * t2.X22; t.X13 = -t1.X31 * t2.X33;
            t.X21 = t1.X21 * t2.X11; t.X22 = 0; t.X23 = -t1.X32 * t2.X33;
            t.X31 = t1.X31 * t2.X11; t.X32 = t1.X32 * t2.X22; t.X33 = 0;

            return t;
        } // *

        /// <summary>
        /// Multiplicative operator of diagonal tensor and (antisymmetric) tensor.
        /// </summary>
        /// <param name="t1">Diagonal tensor.</param>
        /// <param name="t2">Antisymmetric tensor.</param>
        /// <returns>Multiplication of the diagonal tensor {t1*t2}.</returns>
        public static Tensor3D operator *(DTensor3D t1, ATensor3D t2)
        {
            Tensor3D t;
            // Row i of the antisymmetric tensor is scaled by the i-th diagonal entry, with the
            // diagonal left at zero.
            t.X11 = 0; t.X12 = -t1.X11 * t2.X21; t.X13 = -t1.X11 * t2.X31;
            t.X21 = t1.X22 * t2.X21; t.X22 = 0; t.X23 = -t1.X22 * t2.X32;
            t.X31 = t1.X33 * t2.X31; t.X32 = t1.X33 * t2.X32; t.X33 = 0;

            return t;
        } // *

        /// <summary>
        /// Divisive operator of (antisymmetric) tensor and diagonal tensor.
        /// </summary>
        /// <param name="t1">Antisymmetric tensor.</param>
        /// <param name="t2">Diagonal tensor.</param>
        /// <returns>Division of the (antisymmetric) tensor {t1/t2}.</returns>
        public static Tensor3D operator /(ATensor3D t1, DTensor3D t2)
        {
            Tensor3D t;
            // Column j is divided directly by the j-th diagonal entry. A zero entry gives infinite
            // or NaN values in that column, while the diagonal stays exactly zero.
            t.X11 = 0; t.X12 = -t1.X21 / t2.X22; t.X13 = -t1.X31 / t2.X33;
            t.X21 = t1.X21 / t2.X11; t.X22 = 0; t.X23 = -t1.X32 / t2.X33;
            t.X31 = t1.X31 / t2.X11; t.X32 = t1.X32 / t2.X22; t.X33 = 0;

            return t;
        } // /
    }
}
