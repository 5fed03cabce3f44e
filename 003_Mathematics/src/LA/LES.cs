/*
 * Solves dense linear systems by Gaussian elimination in three variants, and provides an
 * elimination with stored multipliers that the inverse and determinant reuse. Each solver copies
 * its inputs, triangularizes the copy, then back-substitutes; the pivoting variants track column
 * swaps in an index array and map the solution back through it. LUExpansion must run first,
 * because LUToArray and BackPassage replay its row swaps and multipliers on a right-hand side.
 * RunMethod solves a tridiagonal system on its own.
 */
using System;


namespace Mathematics.LA
{
	public class LES
	{
		#region Cope matrix and vector function

		/// <summary>
		/// Returns a new array with the same values, or null for null input, so solvers can change
		/// the copy without touching the caller's data.
		/// </summary>
		private static double[] CopyArrayData(double[] Source)
		{
			double[] Dim = null;

			if (Source != null)
			{
				int max = Source.Length;
				Dim = new double[max];
				Array.Copy(Source, Dim, max);
			}


			return Dim;
		}

		/// <summary>
		/// Copies row by row, so no row is shared with the source; a null row stays null.
		/// </summary>
		private static double[][] CopyMatrixData(double[][] Source)
		{
			double[][] Dim = null;

			if (Source != null)
			{
				int max = Source.Length;
				Dim = new double[max][];

				for (int i = 0; i < max; i++)
					Dim[i] = CopyArrayData(Source[i]);
			}

			return Dim;
		}

		#endregion

		#region Vector and matrix function

		/// <summary>
		/// Lower-triangular jagged array: row i has i+1 entries, enough for every multiplier
		/// LU[k][j] with j &lt; k.
		/// </summary>
		private static double[][] LBTM(int len)
		{
			double[][] M = new double[len][];
			for (int i = 0; i < len; i++)
				M[i] = new double[i + 1];

			return M;
		}

		private static int[] Numbers(int len)
		{
			int[] dim = new int[len];
			for (int i = 0; i < len; i++)
				dim[i] = i;

			return dim;
		}

		/// <summary>
		/// Transposes the square block 0..max in place by swapping each entry above the diagonal
		/// with its mirror.
		/// </summary>
		private static void SelfTranspose(int max, ref double[][] m)
		{
			double a;
			for (int i = 0; i <= max; i++)
				for (int j = i + 1; j <= max; j++)
				{
					a = m[i][j];
					m[i][j] = m[j][i];
					m[j][i] = a;
				}
		}

		/// <summary>
		/// Unit vector for index i: max 2 and i 1 give [0, 1, 0].
		/// </summary>
		private static void VectorDij(int max, int i, ref double[] dij)
		{
			for (int j = 0; j <= max; j++)
				dij[j] = 0e0;

			dij[i] = 1e0;
		}

		#endregion

		#region Gauss method

		/// <summary>
		/// Returns false for null input or an empty vector; a column with no nonzero entry from the
		/// diagonal down throws EZeroElement.
		/// </summary>
		public static bool Gauss(double[][] matrix, double[] vector, out double[] x)
		{
			x = null;
			if (matrix == null || vector == null)
				return false;

			int max = vector.Length - 1;
			if (max < 0)
				return false;

			int i, j, k, h;
			double m;
			double[][] M = CopyMatrixData(matrix);
			double[] A = CopyArrayData(vector);

			#region Find zero elements

			for (i = 1; i <= max; i++)
			{
				j = i - 1;
				// A zero pivot is replaced by the first row below with a nonzero entry in column
				// j, not the largest; A is swapped too so each equation stays paired.
				if (M[j][j] == 0e0)
				{
					h = -1;
					for (k = j; k <= max; k++)
						if (M[k][j] != 0e0)
						{
							h = k;
							break;
						}

					if (h < 0)
						throw new EZeroElement(j);

					var s = M[j];
					M[j] = M[h];
					M[h] = s;
					m = A[j];
					A[j] = A[h];
					A[h] = m;
				}

				for (h = i; h <= max; h++)
				{
					// Columns before j are already zero in both rows, so k starts at j. Example:
					// M[j][j] = 2 and M[h][j] = 6 give m = 3.
					m = M[h][j] / M[j][j];
					A[h] -= A[j] * m;
					for (k = j; k <= max; k++)
						M[h][k] -= M[j][k] * m;
				}

			}
			#endregion

			#region Return path

			x = new double[max + 1];
			// A zero right-hand side gives 0 for the last unknown without dividing.
			if (A[max] == 0e0)
				x[max] = 0e0;
			else
				x[max] = A[max] / M[max][max];

			double s1;
			for (i = max - 1; i >= 0; i--)
			{
				s1 = 0e0;
				for (j = i + 1; j <= max; j++)
					s1 += M[i][j] * x[j];

				x[i] = (A[i] - s1) / M[i][i];
			}

			#endregion

			return true;
		}

		/// <summary>
		/// Like Gauss, but each pass brings the largest-magnitude entry of row j to the diagonal by
		/// swapping columns, which reorders the unknowns.
		/// </summary>
		public static bool GaussPartialPivoting(double[][] matrix, double[] vector, out double[] x)
		{
			x = null;
			if (matrix == null || vector == null)
				return false;

			int max = vector.Length - 1;
			if (max < 0)
				return false;

			int i, j, k, h;
			double m;
			double[][] M = CopyMatrixData(matrix);
			double[] A = CopyArrayData(vector);

			// ni[c] is the original unknown now held in column c.
			int[] ni = new int[max + 1];
			for (i = 0; i <= max; i++)
				ni[i] = i;

			#region Finding the main column element

			for (i = 1; i <= max; i++)
			{
				j = i - 1;

				// Takes the largest-magnitude entry of row j among columns j..max and moves it to
				// (j, j) by swapping column k with column j.
				m = Math.Abs(M[j][j]);
				k = j;
				for (h = j + 1; h <= max; h++)
					if (Math.Abs(M[j][h]) > m)
					{
						m = Math.Abs(M[j][h]);
						k = h;
					}

				if (k < 0 || M[j][k] == 0e0)
					throw new EZeroElement(j);

				#region Replacing the column with the column containing the main array element

				if (k != j)
				{
					// Every row is swapped, including rows above j, because back substitution
					// reads those entries too.
					for (h = 0; h <= max; h++)
					{
						m = M[h][j];
						M[h][j] = M[h][k];
						M[h][k] = m;
					}

					h = ni[j];
					ni[j] = ni[k];
					ni[k] = h;
				}

				#endregion

				#region Obtaining a triangular matrix

				for (h = i; h <= max; h++)
				{
					m = M[h][j] / M[j][j];
					A[h] = A[h] - A[j] * m;
					for (k = j; k <= max; k++)
						M[h][k] = M[h][k] - M[j][k] * m;

				}
				#endregion
			}

			#endregion

			x = new double[max + 1];
			double[] xxx = new double[max + 1];

			#region Return path

			if (A[max] == 0e0)
				xxx[max] = 0e0;
			else
				xxx[max] = A[max] / M[max][max];

			double s1;
			for (i = max - 1; i >= 0; i--)
			{
				s1 = 0e0;
				for (j = i + 1; j <= max; j++)
					s1 += M[i][j] * xxx[j];

				xxx[i] = (A[i] - s1) / M[i][i];
			}
			#endregion

			// xxx[c] belongs to unknown ni[c]: with columns 0 and 2 swapped, ni = [2,1,0] and
			// xxx[0] lands in x[2].
			for (i = 0; i <= max; i++)
				x[ni[i]] = xxx[i];

			#region Matrix recovery

			for (i = 0; i <= max; i++)
				for (j = i; j <= max; j++)
					if (ni[j] == i)
					{
						for (k = 0; k <= max; k++)
						{
							m = M[k][i];
							M[k][i] = M[k][j];
							M[k][j] = m;
						}

						k = ni[i];
						ni[i] = ni[j];
						ni[j] = k;
					}
			#endregion

			return true;
		}

		/// <summary>
		/// Each pass searches the whole block of rows and columns j..max for the largest magnitude
		/// and moves it to (j, j) with one row swap and one column swap.
		/// </summary>
		public static bool GaussCompletePivoting(double[][] matrix, double[] vector, out double[] x)
		{
			x = null;
			if (matrix == null || vector == null)
				return false;

			int max = vector.Length - 1;
			if (max < 0)
				return false;

			int i, j, k, h, l1, l2;
			double m;
			double[][] M = CopyMatrixData(matrix);
			double[] A = CopyArrayData(vector);

			int[] ni = new int[max + 1];
			for (i = 0; i <= max; i++)
				ni[i] = i;

			#region Finding the main element

			for (i = 1; i <= max; i++)
			{
				j = i - 1;

				m = Math.Abs(M[j][j]);

				l1 = j; l2 = j;

				for (h = j; h <= max; h++)
					for (k = j; k <= max; k++)
						if (Math.Abs(M[h][k]) > m)
						{
							m = Math.Abs(M[h][k]);
							l1 = h;
							l2 = k;
						}

				if (l1 < 0 || l2 < 0 || M[l1][l2] == 0e0)
					throw new EZeroElement(j);

				#region Replacing the row with the row containing the main array element

				if (l1 != j || l2 != j)
				{
					var t1 = M[j];
					M[j] = M[l1];
					M[l1] = t1;

					m = A[j];
					A[j] = A[l1];
					A[l1] = m;

					for (k = 0; k <= max; k++)
					{
						m = M[k][j];
						M[k][j] = M[k][l2];
						M[k][l2] = m;
					}

					// Only the column swap is recorded, since moving rows reorders equations, not
					// unknowns.
					k = ni[j];
					ni[j] = ni[l2];
					ni[l2] = k;
				}

				#endregion

				#region Obtaining a triangular matrix

				for (h = i; h <= max; h++)
				{
					m = M[h][j] / M[j][j];
					A[h] = A[h] - A[j] * m;
					for (k = j; k <= max; k++)
						M[h][k] = M[h][k] - M[j][k] * m;

				}
				#endregion
			}

			#endregion

			x = new double[max + 1];
			double[] xxx = new double[max + 1];

			#region Return path

			if (A[max] == 0e0)
				xxx[max] = 0e0;
			else
				xxx[max] = A[max] / M[max][max];

			double s1;
			for (i = max - 1; i >= 0; i--)
			{
				s1 = 0e0;
				for (j = i + 1; j <= max; j++)
					s1 += M[i][j] * xxx[j];

				xxx[i] = (A[i] - s1) / M[i][i];
			}

			for (i = 0; i <= max; i++)
				x[ni[i]] = xxx[i];

			#endregion

			#region Matrix recovery

			for (i = 0; i <= max; i++)
				for (j = i; j <= max; j++)
					if (ni[j] == i)
					{
						for (k = 0; k <= max; k++)
						{
							m = M[k][i];
							M[k][i] = M[k][j];
							M[k][j] = m;
						}

						k = ni[i];
						ni[i] = ni[j];
						ni[j] = k;
					}
			#endregion

			return true;
		}

		#endregion

		#region Linear Algebraic Equations with Full Matrices (Gauss)

		/// <summary>
		/// Reduces m in place to upper-triangular form and writes each multiplier to LU[k][j];
		/// rc[j] is the row swapped into j at step j, and rcn counts swaps. InverseMatrix and
		/// Determinant pass m as LU, so the multipliers land below the diagonal.
		/// </summary>
		public static void LUExpansion(int len, ref double[][] m, ref double[][] LU, out int[] rc, out int rcn)
		{
			int i, j, k, l, max = len - 1, max1 = len - 1;
			double mt;
			double[] t1;

			if (LU == null)
				LU = LBTM(len);

			#region Ruling out partial pivoting

			rcn = 0;

			rc = Numbers(len);

			for (i = 1; i <= max1; i++)
			{
				j = i - 1;

				if (m[j][j] == 0e0)
				{
					k = -1;
					for (l = j; l <= max; l++)
						if (m[l][j] != 0e0)
						{
							k = l;
							break;
						}

					if (k < 0)
						throw new EZeroElement(j);

					if (k != j)
					{
						t1 = m[j];
						m[j] = m[k];
						m[k] = t1;
						// Multipliers of earlier steps stay in their rows when LU is m itself.
						for (l = 0; l < j; l++) { mt = m[j][l]; m[j][l] = m[k][l]; m[k][l] = mt; }
						rc[j] = k;
						rcn++;
					}
				}

				for (k = i; k <= max; k++)
				{
					// The l loop drives m[k][j] to about zero before LU[k][j] is written; when LU
					// is m, this order keeps the multiplier.
					mt = m[k][j] / m[j][j];
					for (l = j; l <= max; l++)
						m[k][l] = m[k][l] - m[j][l] * mt;
					LU[k][j] = mt;
				}

			}
			#endregion

		}

		/// <summary>
		/// Replays LUExpansion on a: the same row swap from rc at each step, then subtraction with
		/// the stored multipliers. len, LU and rc must come from one LUExpansion call.
		/// </summary>
		public static void LUToArray(int len, double[][] LU, int[] rc, ref double[] a)
		{
			int i, j, k, max = len - 1;

			for (i = 1; i <= max; i++)
			{
				j = i - 1;
				if (rc[j] != j)
				{
					var t1 = a[j];
					a[j] = a[rc[j]];
					a[rc[j]] = t1;
				}
				for (k = i; k <= max; k++)
					a[k] = a[k] - a[j] * LU[k][j];
			}
		}

		/// <summary>
		/// Reads only entries on or above the diagonal, so multipliers stored below it do not
		/// interfere.
		/// </summary>
		public static void BackPassage(int len, double[][] m, double[] a, ref double[] x)
		{
			x = new double[len];

			int i, j, max = len - 1;

			if (m[max][max] == 0e0)
				x[max] = 0e0;
			else
				x[max] = a[max] / m[max][max];

			double s1;
			for (i = max - 1; i >= 0; i--)
			{
				s1 = 0e0;
				for (j = i + 1; j <= max; j++)
					s1 += m[i][j] * x[j];

				x[i] = (a[i] - s1) / m[i][i];
			}

		}

		/// <summary>
		/// Factors a copy once, then solves for each unit vector e_i and stores the solution as row
		/// i; the transpose turns rows into columns, since column i of the inverse solves for e_i.
		/// </summary>
		public static bool InverseMatrix(double[][] matrix, out double[][] inversed)
		{
			inversed = null;

			int i, max, len = matrix.Length;
			double[][] m;
			double[] dij;

			#region Error checking

			if (len < 1)
				return false;

			#endregion

			inversed = new double[len][];
			m = CopyMatrixData(matrix);

			int rcn;
			int[] rc;
			LUExpansion(len, ref m, ref m, out rc, out rcn);
			max = len - 1;
			dij = new double[len];
			for (i = 0; i < len; i++)
			{
				inversed[i] = new double[len];
				VectorDij(max, i, ref dij);
				LUToArray(len, m, rc, ref dij);
				BackPassage(len, m, dij, ref inversed[i]);
			}

			m = null;
			dij = null;
			rc = null;

			SelfTranspose(max, ref inversed);

			return true;
		}

		/// <summary>
		/// Product of the reduced diagonal, negated for an odd swap count: [[0,1],[1,0]] swaps once
		/// with diagonal 1 and 1, so d = -1.
		/// </summary>
		public static bool Determinant(double[][] matrix, out double d)
		{
			d = Double.NaN;

			int i, len = matrix.Length;
			double[][] m;

			#region Error checking

			if (len < 1)
				return false;

			#endregion

			m = CopyMatrixData(matrix);

			int rcn;
			int[] rc;
			LUExpansion(len, ref m, ref m, out rc, out rcn);
			d = 1e0;

			for (i = 0; i < len; i++)
				d *= m[i][i];

			if (rcn % 2 == 1)
				d = -d;

			return true;
		}

		#endregion

		/// <summary>
		/// Solves a[j]y[j-1] + c[j]y[j] + b[j]y[j+1] = f[j], with a[0] and b[n] unused: a forward
		/// pass finds y[j-1] = alpha[j]y[j] + beta[j], then a backward pass fills y.
		/// </summary>
		public static bool RunMethod(double[] a, double[] c, double[] b, double[] f, out double[] y)
		{
			y = null;

			#region Error checking

			if (a.Length != b.Length || a.Length != c.Length || a.Length != f.Length)
				return false;

			#endregion

			int j, n = c.Length - 1;
			double[] alpha, beta;

			alpha = new double[n + 1];
			beta = new double[n + 1];

			// From c[0]y[0] + b[0]y[1] = f[0]. Example: c = [2,2], b[0] = 1, a[1] = 1, f = [3,3]
			// give alpha[1] = -0.5, beta[1] = 1.5.
			alpha[1] = -b[0] / c[0];
			beta[1] = f[0] / c[0];

			for (j = 1; j < n; j++)
			{
				alpha[j + 1] = b[j] / (-c[j] - alpha[j] * a[j]);
				beta[j + 1] = (a[j] * beta[j] - f[j]) / (-c[j] - alpha[j] * a[j]);
			}

			y = new double[n + 1];
			// In the example y[1] = (3 - 1.5) / (2 - 0.5) = 1, then y[0] = -0.5 * 1 + 1.5 = 1.
			y[n] = (f[n] - a[n] * beta[n]) / (c[n] + a[n] * alpha[n]);

			for (j = n; j >= 1; j--)
				y[j - 1] = alpha[j] * y[j] + beta[j];

			return true;
		}

	}
}
