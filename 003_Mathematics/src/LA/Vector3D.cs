// Vector class
//
// ERRORS:
//      Throws a 'System.IndexOutOfRangeException' when the index is
//      out of range (using the indexer)
//


using System;
using System.Globalization;


namespace Mathematics.LA
	{
	// **************************************
	// *** class Vector mode public        ***
	// **************************************
	 /// <summary>
    /// Simple class implementing operations on 3D vector
    /// </summary>
	public struct Vector3D{
		// *** static members and values ***
		private static double FVectorPrecision = 1e-15;      // defines the default exactness of and overload
                                                        // the operators | and &

		// *** static members ***
		private static void SetVectorPrecision(double Value)
			{
			// Negative values are silently ignored, keeping the previous precision. NaN also fails
			// this test and is ignored.
			if(Value >= 0)
				FVectorPrecision = Value;
			}

		// *** static properties ***
		public static double VectorPrecision
			{
			// Process-wide static shared by Equals, Collinear, Ortogonal and the | and &
			// operators; changing it alters all of them at once.
			get { return FVectorPrecision; }
			set { SetVectorPrecision(value); }
			}

    #region Static Fields

    /// <summary>
    /// Gets the zero vector (0, 0, 0).
    /// </summary>
    public static readonly Vector3D Zero = new Vector3D(0.0);

    /// <summary>
    /// Gets the unit vector (1, 1, 1).
    /// </summary>
    public static readonly Vector3D Unit = new Vector3D(1.0);

    /// <summary>
    /// Gets the unit vector in the x direction (1, 0, 0).
    /// </summary>
    public static readonly Vector3D Ort1 = new Vector3D(1.0, 0, 0);

    /// <summary>
    /// Gets the unit vector in the y direction (0, 1, 0).
    /// </summary>
    public static readonly Vector3D Ort2 = new Vector3D(0, 1.0, 0);

    /// <summary>
    /// Gets the unit vector in the z direction (0, 0, 1).
    /// </summary>
    public static readonly Vector3D Ort3 = new Vector3D(0, 0, 1.0);

    /// <summary>
    /// Gets the vector whose components are all <see cref="double.NaN"/>.
    /// </summary>
    public static readonly Vector3D NaN = new Vector3D(double.NaN);

    /// <summary>
    /// Gets the vector whose components are all <see cref="double.PositiveInfinity"/>.
    /// </summary>
    public static readonly Vector3D Infinity =
        new Vector3D(double.PositiveInfinity);

    /// <summary>
    /// Gets the vector whose components are all <see cref="double.NegativeInfinity"/>.
    /// </summary>
    public static readonly Vector3D NegInfinity =
        new Vector3D(double.NegativeInfinity);  
      #endregion

		// *** instance fields ***
		public double X1;
		public double X2;
		public double X3;

		// *** instance properties ***
		// *** operators ***
		public double this[int index]
			{
			get {
				// The indices are 1-based, matching X1..X3; index 0 throws.
				switch(index)
					{
					case 1: return X1;
					case 2: return X2;
					case 3: return X3;
					default:
						throw new IndexOutOfRangeException("Vector index " + index);
					}
				}
			set {
				switch(index)
					{
					case 1: X1 = value; break;
					case 2: X2 = value; break;
					case 3: X3 = value; break;
					default:
						throw new IndexOutOfRangeException("Vector index " + index);
					}
				}
			}

		// *** characteristic methods ***
		public double Length()
			{ // returns the length of the vector
			return (Math.Sqrt(X1 * X1 + X2 * X2 + X3 * X3));
			}

		public double Length2D()
			{ // returns the length of the project into 2D
			// Ignores X3, so this is the length of the projection onto the X1-X2 plane.
			return (Math.Sqrt(X1 * X1 + X2 * X2)); // [x 2]-Vektor
			}

		public bool IsZero()
			{
			// Exact comparison: -0.0 counts as zero, while tiny rounding residues do not.
			return ((X1 == 0) && (X2 == 0) && (X3 == 0));
			}

		public bool IsNaN()
			{
			return (double.IsNaN(X1) || double.IsNaN(X2) || double.IsNaN(X3));
			}

		public bool IsInfinite()
			{
			return (double.IsInfinity(X1) || double.IsInfinity(X2) || double.IsInfinity(X3));
			}

		public void Normalize()
			{ // normalizes a vector
			double Sum = Math.Sqrt(X1 * X1 + X2 * X2 + X3 * X3);
			// Exact zero check; any nonzero length, however small, is normalised. An infinite
			// component gives infinite length, and the scaling then yields NaN or zero components.
			if(Sum == 0)
				return; // vector is of length 0 and can not be normalized
			// Uses one reciprocal and three multiplications; the result can differ from dividing
			// each component in the last bit.
			Sum = 1 / Sum;
			X1 *= Sum;
			X2 *= Sum;
			X3 *= Sum;
			}

		public void Inverse()
			{ // reverses the direction of a vector
			X1 = -X1;
			X2 = -X2;
			X3 = -X3;
			}

		///@FUNCTIONS:BEG

		// ****************************************
		// *** methods defined in the header    ***
		// ***       no file access            ***
		// ****************************************
		public Vector3D(double x1,double x2,double x3){ X1=x1; X2=x2; X3=x3;}
		public Vector3D(double x){ X1=x; X2=x; X3=x;}
		// *** Scale ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Scales a vector. Each component of a vector is multiplied by the specified scalar.
    /// </summary>
    ///@jadd /// <param name="r">Value of scale factor.</param>
    public void Scale(double r) {
			X1 *= r;
			X2 *= r;
			X3 *= r;
    }

		///@jadd /// 
    ///@jadd /// <summary>
    /// Calculates sines and cosines of all three components of this vector (in radians).
    /// </summary>
    ///@jadd /// <param name="sines">Vector to be filled with sines of all three components (in radians).</param>
    ///@jadd /// <param name="cosines">Vector to be filled with cosines of all three components (in radians).</param>
    public void SinCos(ref Vector3D sines, ref Vector3D cosines) {
			// Each component is an angle in radians; its sine goes into sines and its cosine into
			// cosines.
			Functions.SinCosTrigonometric(X1, out sines.X1, out cosines.X1);
			Functions.SinCosTrigonometric(X2, out sines.X2, out cosines.X2);
			Functions.SinCosTrigonometric(X3, out sines.X3, out cosines.X3);
    }
		
		// *** Dot ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Dot product of two 3D vectors.
    /// </summary>
    ///@jadd /// <param name="v1">First vector.</param>
    ///@jadd /// <param name="v2">Second vector.</param>
    ///@jadd /// <returns></returns>
		public static double Dot(Vector3D v1,Vector3D v2){
			return v1.X1 * v2.X1 + v1.X2 * v2.X2 + v1.X3 * v2.X3;
		}
		
		// *** Cross ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Cross product between two vectors.
    /// </summary>
    ///@jadd /// <param name="v1">First vector.</param>
    ///@jadd /// <param name="v2">Second vector.</param>
    ///@jadd /// <returns>Cross product of the vectors.</returns>
		public static Vector3D Cross(Vector3D v1,Vector3D v2){
			return new Vector3D(
				v1.X2*v2.X3-v1.X3*v2.X2,
				v1.X3*v2.X1-v1.X1*v2.X3,
				v1.X1*v2.X2-v1.X2*v2.X1
			);
		}
		
		// *** MultiplyComponents ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Multiply Components of Vector.
    /// </summary>
    ///@jadd /// <param name="v1">First vector.</param>
    ///@jadd /// <param name="v2">Second vector.</param>
    ///@jadd /// <returns>multiplyComponents of the vectors.</returns>
    public static Vector3D MultiplyComponents(Vector3D v1, Vector3D v2) {
			return new Vector3D(
				(v1.X1 * v2.X1),
				(v1.X2 * v2.X2),
				(v1.X3 * v2.X3)
      );
    }

		// *** DivisionComponents ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Divide components of vector.
    /// </summary>
    ///@jadd /// <param name="v1">First vector.</param>
    ///@jadd /// <param name="v2">Second vector.</param>
    ///@jadd /// <returns>DivisionComponents of the vectors.</returns>
    public static Vector3D DivideComponents(Vector3D v1, Vector3D v2) {
			// No check on the divisor components: a zero gives infinity, or NaN when the dividend
			// is also 0.
			return new Vector3D(
				(v1.X1 / v2.X1),
				(v1.X2 / v2.X2),
				(v1.X3 / v2.X3)
      );
    }

		// *** Distance ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Distance between two points as vectors.
    /// </summary>
    ///@jadd /// <param name="p1">First vector.</param>
    ///@jadd /// <param name="p2">Second vector.</param>
    ///@jadd /// <returns></returns>
		public static double Distance(Vector3D p1,Vector3D p2){
			return (p2 - p1).Length();
		}

		// *** Normal ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Normal of a vector.
    /// </summary>
    ///@jadd /// <param name="v1">First vector.</param>
    ///@jadd /// <param name="v2">Second vector.</param>
    ///@jadd /// <returns></returns>
		public static Vector3D Normal(Vector3D v1,Vector3D v2){
			// The * operator between two vectors is the cross product, not a component product.
			// Parallel inputs give a zero vector, which Normalize leaves unchanged, so the result
			// is then (0,0,0).
			Vector3D Normal = v1 * v2;
			Normal.Normalize();
			return Normal;
		}

		// *** Direction ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Normalized difference between vectors/points.
    /// </summary>
    ///@jadd /// <param name="p1">First vector.</param>
    ///@jadd /// <param name="p2">Second vector.</param>
    ///@jadd /// <returns></returns>
		public static Vector3D Direction(Vector3D p1,Vector3D p2){
			// Equal points give a zero difference, which Normalize leaves as (0,0,0) instead of
			// producing NaN.
			Vector3D Dir = p2 - p1;
			Dir.Normalize();
			return Dir;
		}

		// *** Projection ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Project a vector onto another vector.
    /// </summary>
    ///@jadd /// <param name="v1">Vector to be projected.</param>
    ///@jadd /// <param name="direction">Normalized vector onto which <paramref name="v1"/> will be projected.</param>
    ///@jadd /// <returns></returns>
		public static Vector3D Projection(Vector3D v1,Vector3D direction){
			// Returns the true projection only when direction has length 1. Otherwise the result
			// is scaled by the square of its length: direction (2,0,0) and v1 (1,0,0) give
			// (4,0,0).
			return direction * Dot(v1,direction);
		}

		// *** Interpolate ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Linear interpolation between vectors.
    /// </summary>
    ///@jadd /// <param name="v1">First vector. If <paramref name="ratio"/> = 0, it will be returned.</param>
    ///@jadd /// <param name="v2">Second vector. If <paramref name="ratio"/> = 1, it will be returned.</param>
    ///@jadd /// <param name="ratio">Interpolation ratio.</param>
    ///@jadd /// <returns></returns>
		public static Vector3D Interpolate(Vector3D v1,Vector3D v2,double ratio){
			// The ratio is not clamped: values outside 0..1 extrapolate along the line, so ratio 2
			// gives 2*v2 - v1.
			return v1*(1-ratio) + v2*ratio;
		}

		// *** Angle ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Angle (in radians) between vectors.
    /// </summary>
    ///@jadd /// <param name="v1">First vector.</param>
    ///@jadd /// <param name="v2">Second vector.</param>
    ///@jadd /// <returns>Angle (in radians) between <paramref name="v1"/> and <paramref name="v2"/>.</returns>
		public static double Angle(Vector3D v1,Vector3D v2){
			// No guard for a zero-length vector: the division gives NaN, and Acos then returns
			// NaN. Rounding can push the ratio just past ±1 for parallel vectors, and Acos also
			// returns NaN there.
			return Math.Acos(Vector3D.Dot(v1,v2) / (v1.Length() * v2.Length()));
		}

		// *** Collinear ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Determines whether two vectors are collinear within the given precision.
    /// </summary>
    ///@jadd /// <param name="v1">First vector.</param>
    ///@jadd /// <param name="v2">Second vector.</param>
    ///@jadd /// <param name="precision">Precision to determine whether the vectors are collinear.</param>
    ///@jadd /// <returns></returns>
		public static bool Collinear(Vector3D v1,Vector3D v2,double precision){
			// The length of the cross product is |v1||v2|sin(angle), so this test depends on
			// magnitude as well as direction. Long vectors need a larger precision, and a zero
			// vector counts as collinear with everything.
			return ((v1*v2).Length() <= precision);
		}

		// *** Collinear ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Determines whether two vectors are collinear within the precision specified by <see cref="VectorPrecision"/>.
    /// </summary>
    ///@jadd /// <param name="v1">First vector.</param>
    ///@jadd /// <param name="v2">Second vector.</param>
    ///@jadd /// <returns></returns>
		public static bool Collinear(Vector3D v1,Vector3D v2){
			return ((v1*v2).Length() <= FVectorPrecision);
		}

		// *** Ortogonal ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Determines whether two vectors are ortogonal within the given precision.
    /// </summary>
    ///@jadd /// <param name="v1">First vector.</param>
    ///@jadd /// <param name="v2">Second vector.</param>
    ///@jadd /// <param name="precision">Precision to determine whether the vectors are ortogonal.</param>
    ///@jadd /// <returns></returns>
		public static bool Ortogonal(Vector3D v1,Vector3D v2,double precision){
			// |Dot| equals |v1||v2|cos(angle), so the tolerance grows with magnitude. A zero
			// vector counts as orthogonal to everything.
			return (Math.Abs(Vector3D.Dot(v1,v2)) <= precision);
		}

		// *** Ortogonal ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Determines whether two vectors are ortogonal within the precision specified by <see cref="VectorPrecision"/>.
    /// </summary>
    ///@jadd /// <param name="v1">First vector.</param>
    ///@jadd /// <param name="v2">Second vector.</param>
    ///@jadd /// <returns></returns>
		public static bool Ortogonal(Vector3D v1,Vector3D v2){
			return (Math.Abs(Vector3D.Dot(v1,v2)) <= FVectorPrecision);
		}

		// *** operator '==' ***
		public static bool operator==(Vector3D v1,Vector3D v2){
			return ((v1.X1 == v2.X1) && (v1.X2 == v2.X2) && (v1.X3 == v2.X3));
		}

		// *** operator '!=' ***
		public static bool operator!=(Vector3D v1,Vector3D v2){
			// Written as a grouped form but equal to the negation of operator==, so a vector
			// holding NaN is never == to itself and always != to itself.
			return (!((v1.X1 == v2.X1) && (v1.X2 == v2.X2)) || !(v1.X3 == v2.X3));
		}

		// *** operator '+' ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Sum of two vectors.
    /// </summary>
    ///@jadd /// <param name="v1">First vector.</param>
    ///@jadd /// <param name="v2">Second vector.</param>
    ///@jadd /// <returns>Sum of the vectors.</returns>
		public static Vector3D operator+(Vector3D v1,Vector3D v2){
			return new Vector3D(v1.X1 + v2.X1,v1.X2 + v2.X2,v1.X3 + v2.X3);
		}

		// *** operator '-' ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Difference between two vectors.
    /// </summary>
    ///@jadd /// <param name="v1">First vector.</param>
    ///@jadd /// <param name="v2">Second vector.</param>
    ///@jadd /// <returns>Difference between the two vectors.</returns>
		public static Vector3D operator-(Vector3D v1,Vector3D v2){
			return new Vector3D(v1.X1 - v2.X1,v1.X2 - v2.X2,v1.X3 - v2.X3);
		}

		// *** unary operator '-' ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Unary negation of a vector; returns a new vector with components with switched signs.
    /// </summary>
    ///@jadd /// <param name="v">Vector to be inverted.</param>
    ///@jadd /// <returns>Inverted vector.</returns>
		public static Vector3D operator-(Vector3D v){
			return new Vector3D(-v.X1,-v.X2,-v.X3);
		}

		// *** operator '*' ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Multiply a vector by a scalar.
    /// </summary>
    ///@jadd /// <param name="v1">Scalar.</param>
    ///@jadd /// <param name="v2">Vector.</param>
    ///@jadd /// <returns>Vector with all components multiplied by scalar.</returns>
		public static Vector3D operator*(double v1,Vector3D v2){
			return new Vector3D(v1 * v2.X1,v1 * v2.X2,v1 * v2.X3);
		}

		///@jadd /// 
    ///@jadd /// <summary>
    /// Multiply vector by a scalar.
    /// </summary>
    ///@jadd /// <param name="v1">Vector.</param>
    ///@jadd /// <param name="v2">Scalar.</param>
    ///@jadd /// <returns>Vector with all components multiplied by scalar.</returns>
		public static Vector3D operator*(Vector3D v1,double v2){
			return new Vector3D(v1.X1 * v2,v1.X2 * v2,v1.X3 * v2);
		}
		
		// *** operator '*' ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Cross product of vectors.
    /// </summary>
    ///@jadd /// <param name="v1">First vector.</param>
    ///@jadd /// <param name="v2">Second vector.</param>
    ///@jadd /// <returns>Cross product of the vectors.</returns>
		public static Vector3D operator*(Vector3D v1,Vector3D v2){
			return new Vector3D(
				v1.X2*v2.X3-v1.X3*v2.X2,
				v1.X3*v2.X1-v1.X1*v2.X3,
				v1.X1*v2.X2-v1.X2*v2.X1
			);
		}

		// *** operator '/' ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Divides a vector by scalar.
    /// </summary>
    ///@jadd /// <param name="v1">Vector to be divided.</param>
    ///@jadd /// <param name="v2">Divisor.</param>
    ///@jadd /// <returns>Vector with all components divided by scalar.</returns>
		public static Vector3D operator/(Vector3D v1,double v2){
			// Multiplies by the reciprocal instead of dividing each component. Division by 0 gives
			// infinite components, or NaN where a component is 0.
			return v1 * (1.0/v2);
		}

		// *** operator '|' ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Determines whether two vectors are collinear within the precision specified by <see cref="VectorPrecision"/>.
    /// </summary>
    ///@jadd /// <param name="v1">First vector.</param>
    ///@jadd /// <param name="v2">Second vector.</param>
    ///@jadd /// <returns></returns>
		public static bool operator|(Vector3D v1,Vector3D v2){
			// Same test as Collinear(v1, v2); the non-short-circuit | operator on vectors means
			// collinearity, not a bitwise OR.
			return ((v1*v2).Length() <= FVectorPrecision);
		}
		
		// *** operator '&' ***
		///@jadd /// 
    ///@jadd /// <summary>
    /// Determines whether two vectors are ortogonal within the precision specified by <see cref="VectorPrecision"/>.
    /// </summary>
    ///@jadd /// <param name="v1">First vector.</param>
    ///@jadd /// <param name="v2">Second vector.</param>
    ///@jadd /// <returns></returns>
		public static bool operator&(Vector3D v1,Vector3D v2){
			// Same test as Ortogonal(v1, v2); & on vectors means orthogonality.
			return Math.Abs(Vector3D.Dot(v1,v2)) <= FVectorPrecision;
		}
		
		// Methods
		///@jadd /// 
    ///@jadd /// <summary>
    /// String representation of a vector with respect to given culture.
    /// </summary>
    ///@jadd /// <param name="culture">Culture to be used for formatting floating point numbers.</param>
    ///@jadd /// <returns></returns>
		public string ToString(CultureInfo culture){
			string S;
			// Components are separated by spaces, not commas, so cultures with a decimal comma
			// still give readable output.
			S = "(" + X1.ToString(culture);
			S = S + " " + X2.ToString(culture);
			S = S + " " + X3.ToString(culture) +")";
			return S;
		}
		public override string ToString(){
			// Depends on the current culture, so the output differs between machines; pass
			// CultureInfo.InvariantCulture for stable text.
			return ToString(CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Equality by tolerance: each component may differ by at most VectorPrecision (default
		/// 1e-15), whereas operator== compares exactly. A NaN component makes this return false,
		/// even against itself. A boxed value of any other type, or null, gives false.
		/// </summary>
		public override bool Equals(object obj){
			if(obj == null || (!(obj is Vector3D)))
				return false;
			Vector3D v = (Vector3D)obj;
			return (Math.Abs(X1 - v.X1) <= FVectorPrecision 
				&& Math.Abs(X2 - v.X2) <= FVectorPrecision
				&& Math.Abs(X3 - v.X3) <= FVectorPrecision);
		}

		/// <summary>
		/// Combines the three component hashes with bitwise OR, so equal vectors always get equal
		/// hashes. Bits only accumulate, which pushes many values toward the same hash; (1,2,3) and
		/// (3,2,1) always collide. Equals here uses a tolerance, so two vectors that Equals accepts
		/// can still hash differently when their components differ by less than VectorPrecision.
		/// </summary>
		public override int GetHashCode(){
			return X1.GetHashCode() | X2.GetHashCode() | X3.GetHashCode();
		}

		///@jadd /// 
    ///@jadd /// <summary>
    /// Calculates area of triangle (in 3D). This is the half of the length of a cross product of two triangle sides.
    /// </summary>
    ///@jadd /// <param name="p1">First point of triangle.</param>
    ///@jadd /// <param name="p2">Second point of triangle.</param>
    ///@jadd /// <param name="p3">Third point of triangle.</param>
    ///@jadd /// <returns>Double.</returns>
    public static double TriangleArea(Vector3D p1,Vector3D p2,Vector3D p3)
    {
        // Half the cross product length of two edges from p1. For (0,0,0),(1,0,0),(0,1,0) the
        // cross product is (0,0,1), giving 0.5. Collinear or repeated points give 0.
        return 0.5 * ((p2 - p1) * (p3 - p1)).Length();
    }
		
		///@jadd /// 
    ///@jadd /// <summary>
    /// Calculates area of quad (in 3D).
    /// </summary>
    ///@jadd /// <param name="p1">First point of quad.</param>
    ///@jadd /// <param name="p2">Second point of quad.</param>
    ///@jadd /// <param name="p3">Third point of quad.</param>
    ///@jadd /// <param name="p4">Fourth point of quad.</param>
    ///@jadd /// <returns>Double.</returns>
    public static double QuadArea(Vector3D p1, Vector3D p2, Vector3D p3, Vector3D p4)
    {
        // Splits the quad along the diagonal p1-p3 into triangles (p1,p2,p3) and (p3,p4,p1) and
        // adds their areas. Points in order around a planar quad give the true area; for the unit
        // square (0,0,0),(1,0,0),(1,1,0),(0,1,0) each half is 0.5, giving 1.
        return 0.5 * (((p2 - p1) * (p3 - p1)).Length() + ((p4 - p3) * (p1 - p3)).Length());
		}

///@FUNCTIONS:END
		}
	}
