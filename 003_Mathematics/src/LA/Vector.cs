/*
 * Wraps a double array as a vector with arithmetic operators, norms and equality within a
 * tolerance. The struct holds only a reference to Data, so copies of a Vector share one array:
 * in-place methods such as Scale or AddValue change every copy, while the operators allocate new
 * arrays. A default instance has null Data and reports Length 0. Binary operations throw
 * EVectorDimensions when lengths differ.
 */
using System;

namespace Mathematics.LA
{
	public struct Vector
	{
		/// <summary>
		/// Equality tolerance per element, 1e-14 until set through Precision.
		/// </summary>
		static Vector() 
		{ 
			FPrecision = 1e-14; 
		}

		public Vector(int l) 
		{
			Data = new double[l];
		}

		public Vector(int l, double value)
		{
			Data = new double[l];
			for (int i = 0; i < l; i++)
				Data[i] = value;
		}

		/// <summary>
		/// Keeps the given array, not a copy, so later edits to it show in the vector.
		/// </summary>
		public Vector(double[] a) 
		{ 
			Data = a; 
		}

		/// <summary>
		/// Allocates and copies, so the new vector is independent of Source.
		/// </summary>
		public Vector(Vector Source) 
		{
			Data = new double[Source.Length];
			Array.Copy(Source.Data, Data, Source.Length);
		}

		// Generate random vector
		public Vector(bool random, int l) 
		{
			// Entries come from Random.NextDouble, so each lies in [0, 1).
			var r = new Random();
			Data = new double[l];
			for (int i = 0; i < l; i++)
				Data[i] = r.NextDouble();
		}

		#region Properties

		public int Length
		{
			get 
			{ 
				// Null Data counts as length 0, so loops bounded by Length do nothing.
				if(Data == null) 
					return 0;

				return Data.Length; 
			}
		}

		private static double FPrecision;
					
		public static double Precision
		{
			get { return FPrecision; }
			set
			{
				// Zero or negative values are ignored and the old tolerance stays.
				if (value > 0.0)
					FPrecision = value;
			}
		}

		#endregion

		#region Vector function

		/// <summary>
		/// The length of the vector
		/// </summary>
		public double Norm()
		{
			// Square root of the sum of squares: [3,4] gives 5, an empty vector 0.
			double s = 0.0, x;
			int length = Length;
			for (int i = 0; i < length; i++)
			{
				x = Data[i];
				s += x * x;
			}
			return Math.Sqrt(s); 
		}

		/// <summary>
		/// Divide the vector by its length
		/// </summary>
		public void Normalize()
		{
			double f = Norm();
			// A zero vector is left unchanged instead of dividing by zero.
			if (f == 0.0)
				return;

			// One reciprocal, then multiplications: [3,4] becomes [0.6,0.8].
			f = 1.0 / f;
			int length = Length;
			for (int i = 0; i < length; i++)
				Data[i] = Data[i] * f;
		}

		/// <summary>
		/// Multiply the vector by a number
		/// </summary>
		public void Scale(double f)
		{
			int max = Length;
			for (int i = 0; i < max; i++)
				Data[i] = Data[i] * f;
		}

		/// <summary>
		/// Invert the vector with a negative number
		/// </summary>
		public void Inverse()
		{
			int max = Length;
			for (int i = 0; i < max; i++)
				Data[i] = -Data[i];
		}

		/// <summary>
		/// The smallest vector element
		/// </summary>
		public double Min()
		{
			int length = Length;
			if (length == 0)
				return Double.NaN;

			double min = Double.NaN, cv;
			int i;
            // The first non-NaN entry is the starting minimum; if all are NaN the result stays
            // NaN. Example: [NaN,3,1] starts at 3 and ends at 1.
            for (i = 0; i < length; i++)
            {
                cv = Data[i];
                if (!Double.IsNaN(cv))
                {
                    min = cv;
                    break;
                }
            }
            if (!Double.IsNaN(min))
                for (i++; i < length; i++)
                {
                    cv = Data[i];
                    if (!Double.IsNaN(cv) && cv < min)
                        min = cv;
                }

			return min;
		}

		/// <summary>
		/// The largest vector element
		/// </summary>
		public double Max()
		{
			int length = Length;
			if (length == 0)
				return Double.NaN;

			double max = Double.NaN, cv;
            int i;
            for (i = 0; i < length; i++)
            {
                cv = Data[i];
                if (!Double.IsNaN(cv))
                {
                    max = cv;
                    break;
                }
            }
            // Same scan as Min with the comparison reversed; NaN entries are skipped.
            if (!Double.IsNaN(max))
                for (i++; i < length; i++)
                {
                    cv = Data[i];
                    if (!Double.IsNaN(cv) && cv > max)
                        max = cv;
                }

			return max;
		}
        #endregion

        #region Operations
        public static Vector operator +(Vector v1, Vector v2)
        {
            //addition

            int length = v1.Length;
            if (length != v2.Length)
                throw new EVectorDimensions(length, v2.Length);

            Vector s;
            s.Data = new double[length];
            for (int i = 0; i < length; i++)
                s.Data[i] = v1.Data[i] + v2.Data[i];

            return s;
        }

        public static Vector operator -(Vector v1, Vector v2)
        {
            //subtraction

            int length = v1.Length;
            if (length != v2.Length)
                throw new EVectorDimensions(length, v2.Length);

            Vector s;
            s.Data = new double[length];
            for (int i = 0; i < length; i++)
                s.Data[i] = v1.Data[i] - v2.Data[i];

            return s;
        }

        public static Vector operator -(Vector v)
        {
            // Returns a new negated vector, while Inverse negates in place.
            int length = v.Length;
            Vector vv;
            vv.Data = new double[length];
            for (int i = 0; i < length; i++)
                vv.Data[i] = -v.Data[i];

            return vv;
        }

        //v * x
        public static Vector operator *(Vector v, double x)
        {
            int length = v.Length;
            Vector s;
            s.Data = new double[length];
            for (int i = 0; i < length; i++)
                s.Data[i] = v.Data[i] * x;

            return s;
        }
        //x * v
        public static Vector operator *(double x, Vector v)
        {
            int length = v.Length;
            Vector s;
            s.Data = new double[length];
            for (int i = 0; i < length; i++)
                s.Data[i] = v.Data[i] * x;

            return s;
        }
        //v1 * v2
        public static double operator *(Vector v1, Vector v2)
        {
            // Dot product: [1,2] and [3,4] give 11.
            int length = v1.Length;
            if (length != v2.Length)
                throw new EVectorDimensions(length, v2.Length);

            double s = 0.0;

            for (int i = 0; i < length; i++)
                s += v1.Data[i] * v2.Data[i];

            return s;
        }


        public static Vector operator /(Vector v, double x)
        {
            // Multiplies by the reciprocal: v / 4 scales by 0.25.
            return v * (1 / x);
        }

        public static bool operator ==(Vector v1, Vector v2)
        {
            int length = v1.Length;
            if (length != v2.Length)
                return false;

            // Equal when each pair of entries differs by at most FPrecision; lengths must match
            // exactly.
            for (int i = 0; i < length; i++)
                if (Math.Abs(v1.Data[i] - v2.Data[i]) > FPrecision)
                    return false;

            return true;
        }

        public static bool operator !=(Vector v1, Vector v2)
        {
            return !(v1 == v2);
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is Vector))
                return false;

            // Unboxes and reuses the tolerance-based == comparison.
            Vector vec = (Vector)obj;
            return (this == vec);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


        #endregion

        /// <summary>
        /// Adds into this vector's own array, changing every copy that shares it.
        /// </summary>
        public void AddValue(Vector v)
        {
            int length = Length;
            if (length != v.Length)
                throw new EVectorDimensions(length, v.Length);

            for (int i = 0; i < length; i++)
                Data[i] += v.Data[i];
        }

        /// <summary>
        /// In place: weight 2 with v = [1,1] adds [2,2].
        /// </summary>
        public void AddValue(Vector v, double weight)
        {
            int length = Length;
            if (length != v.Length)
                throw new EVectorDimensions(length, v.Length);

            for (int i = 0; i < length; i++)
                Data[i] += weight * v.Data[i];
        }

        /// <summary>
        /// Entry-by-entry product, unlike operator *, which returns the dot product.
        /// </summary>
        public static Vector Multiplication(Vector v1, Vector v2)
        {
            int length = v1.Length;
            if (length != v2.Length)
                throw new EVectorDimensions(length, v2.Length);

            Vector s;
            s.Data = new double[length];
            for (int i = 0; i < length; i++)
                s.Data[i] = v1.Data[i] * v2.Data[i];

            return s;
        }

        /// <summary>
        /// Public and replaceable; the operators assign it directly on fresh instances.
        /// </summary>
        public double[] Data;

    }
}
