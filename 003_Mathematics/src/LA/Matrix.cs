/*
 * Dense real matrices are stored as a jagged array of rows, with row and column access, minors,
 * transposes, reductions and arithmetic operators. The arithmetic operators, GetMinor, Transposed
 * and LS allocate new rows, while Scale, Transpose, SetColumn and both AddValue overloads change
 * Data in place. Because Matrix is a struct holding an array reference, copies of it share the
 * same rows. Inversion and determinants are delegated to LES, with failure reported through the
 * shared 1x1 NaN matrix or a NaN value. ColumnCount is read from the last row, so every routine
 * expects rows of equal length.
 */
using System;

namespace Mathematics.LA
{

	public struct Matrix
	{
		/// <summary>
		/// Shared 1x1 matrix whose only entry is NaN; Inversed returns it on failure.
		/// </summary>
		private static Matrix FNaN;
		/// <summary>
		/// Absolute per-element tolerance used by ==, 1e-14 unless changed.
		/// </summary>
		private static double FPrecision;
		public Double[][] Data;

		public static double Precision
		{
			get { return FPrecision; }
			// Zero or negative values are ignored, so the tolerance stays positive.
			set { if (value > 0) FPrecision = value; }
		}

		public static Matrix NaN
		{
			get { return FNaN; }
		}

		static Matrix()
		{
			FNaN = new Matrix(1, Double.NaN);
			FPrecision = 1.0E-14;
		}

		public static bool IsNaN(Matrix x)
		{
			// Any 1x1 matrix holding NaN matches, not only the shared instance.
			return (x.RowCount == 1 && x.ColumnCount == 1 && Double.IsNaN(x.Data[0][0]));
		}

		public Matrix(Int32 m, Int32 n)
		{
			Data = new Double[m][];
			for (Int32 row = 0; row < m; row++)
				Data[row] = new Double[n];
		}

		public Matrix(Int32 m, Int32 n, double value)
		{
			Data = new Double[m][];
			for (Int32 row = 0; row < m; row++)
			{
				Data[row] = new Double[n];
				for (Int32 column = 0; column < n; column++)
					Data[row][column] = value;
			}
		}

		/// <summary>
		/// Square n x n matrix with value on the diagonal and zeros elsewhere; new Matrix(3, 1.0)
		/// is the 3x3 identity.
		/// </summary>
		public Matrix(Int32 n, double value)
		{
			Data = new Double[n][];
			for (Int32 i = 0; i < n; i++)
			{
				Data[i] = new Double[n];
				Data[i][i] = value;
			}
		}

		public Matrix(double[][] a)
		{
			// Keeps the caller's array itself, so later changes through either reference are seen
			// by both.
			Data = a;
		}

		public Matrix(double[,] a)
		{
			// A null or empty array leaves Data null, which RowCount and ColumnCount report as 0.
			Data = null;
			if (a == null) return;
			Int32 m = a.GetLength(0), n = a.GetLength(1);
			if (m == 0 || n == 0) return;
			Data = new Double[m][];
			for (Int32 row = 0; row < m; row++)
			{
				Data[row] = new Double[n];
				for (Int32 column = 0; column < n; column++)
					Data[row][column] = a[row, column];
			}
		}

		public Matrix(Matrix Source)
		{
			Int32 m = Source.RowCount, n = Source.ColumnCount;
			Data = new Double[m][];
			for (Int32 i = 0; i < m; i++)
			{
				Data[i] = new double[n];
				// Each row is copied into a new array, so the copy owns its rows.
				Array.Copy(Source.Data[i], Data[i], n);
			}
		}

		public Matrix(bool random, Int32 m, Int32 n)
		{
			Data = new Double[m][];
			// A new Random is created on each call; values lie in [0, 1).
			Random r = new Random();
			for (Int32 row = 0; row < m; row++)
			{
				Data[row] = new Double[n];
				for (Int32 column = 0; column < n; column++)
					Data[row][column] = r.NextDouble();
			}
		}

		public Int32 RowCount { get { return (Data == null ? 0 : Data.Length); } }

		public Int32 ColumnCount
		{
			get
			{
				// Only the last row's length is read; ragged rows are not detected.
				Int32 m = RowCount;
				if (m == 0)
					return 0;
				else
					return Data[m - 1].Length;
			}
		}

		public Vector GetRow(Int32 index)
		{
			if (index < 0 || index >= RowCount)
				throw new ERowIndex(index);
			return new Vector(new Vector(Data[index]));
		}

		public void SetRow(Int32 index, Vector Value)
		{
			if (index < 0 || index >= RowCount)
				throw new ERowIndex(index);
			if (Value.Length != ColumnCount)
				throw new EVectorDimensions(Value.Length, ColumnCount);
			// The row is replaced by a fresh copy of Value.Data, so later changes to Value do not
			// reach this matrix.
			Data[index] = new Double[Value.Length];
			Array.Copy(Value.Data, Data[index], Value.Length);
		}

		public Vector GetColumn(Int32 index)
		{
			if (index < 0 || index >= ColumnCount)
				throw new EColumnIndex(index);
			Int32 count = RowCount;
			Double[] c = new Double[count];
			for (Int32 row = 0; row < count; row++)
				c[row] = Data[row][index];
			return new Vector(c);
		}

		public void SetColumn(Int32 index, Vector Value)
		{
			if (index < 0 || index >= ColumnCount)
				throw new EColumnIndex(index);
			if (Value.Length != RowCount)
				throw new EVectorDimensions(Value.Length, RowCount);
			Int32 count = RowCount;
			// Writes into the existing row arrays, so any matrix sharing those rows sees the
			// change.
			for (Int32 row = 0; row < count; row++)
				Data[row][index] = Value.Data[row];
		}

		public Matrix GetMinor(Int32 row, Int32 column)
		{
			Int32 m = RowCount - 1, n = ColumnCount - 1;
			if (row < 0 || row > m)
				throw new ERowIndex(row);
			if (column < 0 || column > n)
				throw new EColumnIndex(column);
			// Rows before the removed row are copied straight, rows after it are read one lower (k
			// = i + 1), and columns at or past the removed one are read one to the right. Removing
			// row 1, column 1 of a 3x3 keeps Data[0][0], Data[0][2], Data[2][0] and Data[2][2].
			Double[][] a = new Double[m][];
			for (Int32 i = 0; i < row; i++)
			{
				a[i] = new Double[n];
				for (Int32 j = 0; j < column; j++)
					a[i][j] = Data[i][j];
				for (Int32 j = column; j < n; j++)
					a[i][j] = Data[i][j + 1];
			}
			for (Int32 i = row; i < m; i++)
			{
				a[i] = new Double[n];
				Int32 k = i + 1;
				for (Int32 j = 0; j < column; j++)
					a[i][j] = Data[k][j];
				for (Int32 j = column; j < n; j++)
					a[i][j] = Data[k][j + 1];
			}
			return new Matrix(a);
		}

		public Matrix Transposed()
		{
			Int32 m = RowCount - 1, n = ColumnCount - 1;
			// The result has ColumnCount rows and RowCount columns; a 2x3 matrix gives a 3x2 one.
			Double[][] a = new double[n + 1][];
			for (Int32 i = 0; i <= n; i++)
			{
				a[i] = new double[m + 1];
				for (Int32 j = 0; j <= m; j++)
					a[i][j] = Data[j][i];
			}
			return new Matrix(a);
		}

		public void Transpose()
		{
			Int32 m = RowCount - 1, n = ColumnCount - 1;
			// Transposing in place needs a square matrix, since the row arrays keep their length.
			if (m != n)
				throw new EMatrixDimensions(m + 1, n + 1);
			Double t;
			// Each entry above the diagonal is swapped once with its mirror; the diagonal stays
			// put.
			for (Int32 i = 0; i < m; i++)
				for (Int32 j = i + 1; j <= m; j++)
				{
					t = Data[i][j];
					Data[i][j] = Data[j][i];
					Data[j][i] = t;
				}
		}

		public Matrix Inversed()
		{
			if (RowCount != ColumnCount)
				throw new EMatrixDimensions(RowCount, ColumnCount);
			Double[][] m;
			// On failure the shared NaN matrix is returned, so callers must test the result with
			// IsNaN.
			if (LES.InverseMatrix(Data, out m))
				return new Matrix(m);
			else
				return NaN;
		}

		public Double Determinant()
		{
			if (RowCount != ColumnCount)
				throw new EMatrixDimensions(RowCount, ColumnCount);
			Double d;
			// A failed LES computation is reported as NaN, not as an exception.
			if (!LES.Determinant(Data, out d))
				d = Double.NaN;
			return d;
		}

		public void Scale(Double f)
		{
			Int32 m = RowCount - 1, n = ColumnCount - 1;
			for (Int32 i = 0; i <= m; i++)
				for (Int32 j = 0; j <= n; j++)
					Data[i][j] = f * Data[i][j];
		}

		public Double Min()
		{
			Int32 rows = RowCount;
			if (rows == 0) return Double.NaN;
			Int32 cols = ColumnCount;
			if (cols == 0) return Double.NaN;
			// The first pass takes the first non-NaN entry as a seed; the second skips NaNs and
			// keeps anything smaller. For [[NaN, 3], [1, NaN]] the seed is 3 and the result is 1;
			// an all-NaN matrix gives NaN.
			Double min = Double.NaN;
			for (Int32 row = 0; row < rows; row++)
			{
				for (Int32 col = 0; col < cols; col++)
				{
					double data = Data[row][col];
					if (!Double.IsNaN(data))
					{
						min = data;
						break;
					}
				}
				if (!Double.IsNaN(min))
					break;
			}
			if (!Double.IsNaN(min))
				for (Int32 row = 0; row < rows; row++)
					for (Int32 col = 0; col < cols; col++)
					{
						double data = Data[row][col];
						if (!(Double.IsNaN(data) || data >= min))
							min = data;
					}
			return min;
		}

		public Double Max()
		{
			Int32 rows = RowCount;
			if (rows == 0) return Double.NaN;
			Int32 cols = ColumnCount;
			if (cols == 0) return Double.NaN;
			// Same two-pass scheme as Min, keeping larger values instead.
			Double Max = Double.NaN;
			for (Int32 row = 0; row < rows; row++)
			{
				for (Int32 col = 0; col < cols; col++)
				{
					double data = Data[row][col];
					if (!Double.IsNaN(data))
					{
						Max = data;
						break;
					}
				}
				if (!Double.IsNaN(Max))
					break;
			}
			if (!Double.IsNaN(Max))
				for (Int32 row = 0; row < rows; row++)
					for (Int32 col = 0; col < cols; col++)
					{
						double data = Data[row][col];
						if (!(Double.IsNaN(data) || data <= Max))
							Max = data;
					}
			return Max;
		}

		public Matrix LS()
		{
			Int32 m = RowCount - 1, n = ColumnCount - 1;
			// With no rows the result is an empty matrix.
			if (m < 0)
				return new Matrix(0, 1.0);
			if (n < 0)
				new Matrix(0, 1.0);
			// Builds the transpose times the matrix, ColumnCount x ColumnCount, from dot products
			// of column pairs. Only the lower triangle is computed and then mirrored; for [[1, 2],
			// [3, 4]] the entries are 10, 14 and 20.
			Double[][] a = new Double[n + 1][];
			for ( Int32 i = 0; i <= n; i++)
			{
				a[i] = new Double[n + 1];
				for (Int32 j = 0; j <= i; j++)
				{
					Double dot = 0;
					for (Int32 k = 0; k <= m; k++)
						dot += Data[k][i] * Data[k][j];
					a[i][j] = dot;
					a[j][i] = dot;
				}
			}
			return new Matrix(a);
		}

		public Matrix Adjoint()
		{
			Int32 n = RowCount;
			if (n != ColumnCount)
				throw new EMatrixDimensions(RowCount, ColumnCount);
			// Each cofactor, the minor's determinant with sign (-1)^(i+j), is stored at [j][i],
			// giving the adjugate; for [[a, b], [c, d]] that is [[d, -b], [-c, a]].
			Matrix a = new Matrix(n, n), b;
			double d;
			for (int i = 0; i < n; i++)
				for (int j = 0; j < n; j++)
				{
					b = GetMinor(i, j);
					d = b.Determinant();
					if ((i + j) % 2 == 1)
						d = -d;
					a.Data[j][i] = d;
				}
			return a;
		}

		public static Matrix operator +(Matrix v1, Matrix v2)
		{
			Int32 m1 = v1.RowCount - 1, n1 = v1.ColumnCount - 1, m2 = v2.RowCount - 1, n2 = v2.ColumnCount - 1;
			Matrix v = new Matrix();
			if (m1 != m2 || n1 != n2)
				throw new EMatrixDimensions(m1 + 1, n1 + 1, m2 + 1, n2 + 1);
			v.Data = new Double[m1 + 1][];
			for (Int32 i = 0; i <= m1; i++)
			{
				v.Data[i] = new Double[n1 + 1];
				for (Int32 j = 0; j <= n1; j++)
					v.Data[i][j] = v1.Data[i][j] + v2.Data[i][j];
			}
			return v;
		}

		public static Matrix operator -(Matrix v1, Matrix v2)
		{
			Int32 m1 = v1.RowCount - 1, n1 = v1.ColumnCount - 1, m2 = v2.RowCount - 1, n2 = v2.ColumnCount - 1;
			Matrix v = new Matrix();
			if (m1 != m2 || n1 != n2)
				throw new EMatrixDimensions(m1 + 1, n1 + 1, m2 + 1, n2 + 1);
			v.Data = new Double[m1 + 1][];
			for (Int32 i = 0; i <= m1; i++)
			{
				v.Data[i] = new Double[n1 + 1];
				for (Int32 j = 0; j <= n1; j++)
					v.Data[i][j] = v1.Data[i][j] - v2.Data[i][j];
			}
			return v;
		}

		public static Matrix operator -(Matrix v)
		{
			Int32 m = v.RowCount - 1, n = v.ColumnCount - 1;
			Matrix v1 = new Matrix();
			v1.Data = new double[m + 1][];
			for (Int32 i = 0; i <= m; i++)
			{
				v1.Data[i] = new double[n + 1];
				for (Int32 j = 0; j <= n; j++)
					v1.Data[i][j] = -v.Data[i][j];
			}
			return v1;
		}

		public static Matrix operator *(Matrix v, Double x)
		{
			Int32 m = v.RowCount - 1, n = v.ColumnCount - 1;
			Matrix v1 = new Matrix();
			v1.Data = new double[m + 1][];
			for (Int32 i = 0; i <= m; i++)
			{
				v1.Data[i] = new double[n + 1];
				for (Int32 j = 0; j <= n; j++)
					v1.Data[i][j] = v.Data[i][j] * x;
			}
			return v1;
		}

		public static Matrix operator *(Double x, Matrix v)
		{
			Int32 m = v.RowCount - 1, n = v.ColumnCount - 1;
			Matrix v1 = new Matrix();
			v1.Data = new double[m + 1][];
			for (Int32 i = 0; i <= m; i++)
			{
				v1.Data[i] = new double[n + 1];
				for (Int32 j = 0; j <= n; j++)
					v1.Data[i][j] = v.Data[i][j] * x;
			}
			return v1;
		}

		public static Matrix operator /(Matrix v, Double x)
		{
			// Multiplies by the reciprocal, so x = 0 yields infinities, or NaN for zero entries,
			// rather than an exception.
			return v * (1.0 / x);
		}

		/// <summary>
		/// Row vector times matrix: the vector length must equal RowCount, and the result has
		/// ColumnCount entries.
		/// </summary>
		public static Vector operator *(Vector x, Matrix v)
		{
			Int32 m = v.RowCount - 1, n = v.ColumnCount - 1;
			Vector r = new Vector();
			if (m != (x.Length - 1))
				throw new EMatrixDimensions(1, x.Length, m + 1, n + 1);
			r.Data = new double[n + 1];
			for (Int32 i = 0; i <= n; i++)
			{
				double s = 0;
				for (Int32 j = 0; j <= m; j++)
					s += x.Data[j] * v.Data[j][i];
				r.Data[i] = s;
			}
			return r;
		}

		/// <summary>
		/// Matrix times column vector: the vector length must equal ColumnCount, and the result has
		/// RowCount entries.
		/// </summary>
		public static Vector operator *(Matrix v, Vector x)
		{
			Int32 m = v.RowCount - 1, n = v.ColumnCount - 1;
			Vector r = new Vector();
			if (n != (x.Length - 1))
				throw new EMatrixDimensions(m + 1, n + 1, x.Length, 1);
			r.Data = new double[m + 1];
			for (Int32 i = 0; i <= m; i++)
			{
				double s = 0;
				for (Int32 j = 0; j <= n; j++)
					s += v.Data[i][j] * x.Data[j];
				r.Data[i] = s;
			}
			return r;
		}

		public static Matrix operator *(Matrix v1, Matrix v2)
		{
			Int32 m1 = v1.RowCount - 1, n1 = v1.ColumnCount - 1, m2 = v2.RowCount - 1, n2 = v2.ColumnCount - 1;
			Matrix v = new Matrix();
			// Inner dimensions must agree; an m x k matrix times a k x n matrix gives an m x n
			// result.
			if (n1 != m2)
				throw new EMatrixDimensions(m1 + 1, n1 + 1, m2 + 1, n2 + 1);
			v.Data = new Double[m1 + 1][];
			for (Int32 i = 0; i <= m1; i++)
			{
				v.Data[i] = new Double[n2 + 1];
				for (Int32 j = 0; j <= n2; j++)
				{
					double s = 0;
					for (Int32 k = 0; k <= n1; k++)
						s += v1.Data[i][k] * v2.Data[k][j];
					v.Data[i][j] = s;
				}
			}
			return v;
		}

		public static bool operator ==(Matrix v1, Matrix v2)
		{
			Int32 rows = v1.RowCount, cols = v1.ColumnCount;
			if (rows != v2.RowCount || cols != v2.ColumnCount)
				return false;
			// Each pair of entries may differ by at most FPrecision; a NaN entry fails the test,
			// so a matrix containing NaN never equals even itself.
			for (Int32 i = 0; i < rows; i++)
				for (Int32 j = 0; j < cols; j++)
					if (!(Math.Abs(v1.Data[i][j] - v2.Data[i][j]) <= FPrecision))
						return false;
			return true;
		}

		public static bool operator !=(Matrix v1, Matrix v2)
		{
			return !(v1 == v2);
		}

		public override bool Equals(object obj)
		{
			if (obj == null || (!(obj is Matrix)))
				return false;
			Matrix v = (Matrix) obj;
			return this == v;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public void AddValue(Matrix v)
		{
			Int32 m1 = RowCount - 1, n1 = ColumnCount - 1, m2 = v.RowCount - 1, n2 = v.ColumnCount - 1;
			if (m1 != m2 || n1 != n2)
				throw new EMatrixDimensions(m1 + 1, n1 + 1, m2 + 1, n2 + 1);
			// Adds v into this matrix's own rows in place.
			for (Int32 i = 0; i <= m1; i++)
				for (Int32 j = 0; j <= n1; j++)
					Data[i][j] = Data[i][j] + v.Data[i][j];
		}

		public void AddValue(Matrix v, double weight)
		{
			Int32 m1 = RowCount - 1, n1 = ColumnCount - 1, m2 = v.RowCount - 1, n2 = v.ColumnCount - 1;
			if (m1 != m2 || n1 != n2)
				throw new EMatrixDimensions(m1 + 1, n1 + 1, m2 + 1, n2 + 1);
			// In place, this becomes this plus weight times v, entry by entry.
			for (Int32 i = 0; i <= m1; i++)
				for (Int32 j = 0; j <= n1; j++)
					Data[i][j] = Data[i][j] + weight * v.Data[i][j];
		}


		/// <summary>
		/// Element-by-element product of two matrices of the same shape, unlike the * operator's
		/// matrix product.
		/// </summary>
		public static Matrix Multiplication(Matrix v1, Matrix v2)
		{
			Int32 m1 = v1.RowCount - 1, n1 = v1.ColumnCount - 1, m2 = v2.RowCount - 1, n2 = v2.ColumnCount - 1;
			Matrix v = new Matrix();
			if (m1 != m2 || n1 != n2)
				throw new EMatrixDimensions(m1 + 1, n1 + 1, m2 + 1, n2 + 1);
			v.Data = new Double[m1 + 1][];
			for (Int32 i = 0; i <= m1; i++)
			{
				v.Data[i] = new Double[n1 + 1];
				for (Int32 j = 0; j <= n1; j++)
					v.Data[i][j] = v1.Data[i][j] * v2.Data[i][j];
			}
			return v;
		}

	}


}
