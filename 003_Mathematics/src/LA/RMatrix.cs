using System;
using Mathematics.LA;
using Mathematics.Fractions;

namespace Mathematics.LA
{
	/// <summary>
	/// RMatrix implementation
	/// 
	/// class implements matrx with floating point double-type elements
	/// </summary>
	public struct RMatrix
	{

    /// <summary>
    /// "Not-A-Number" RMatrix
    /// </summary>
    private static RMatrix FNaN;

    /// <summary>
    /// Precision of floating point operations
    /// </summary>
    private static double FPrecision;
		
		/// <summary>
		/// Matrix data
		/// </summary>
		public double[,] Data;
		
    /// <summary>
    /// Precision of floating point operations
    /// </summary>
    public static double Precision
    {
      get
      {
        return FPrecision;
      }
      set
      {
        // Zero and negative values are ignored, and the previous precision stays.
        if(value>0)
        {
          FPrecision=value;
        }
      }
    }

    /// <summary>
    /// "Not-A-Number" RMatrix
    /// </summary>
    public static RMatrix NaN
    {
      get
      {
        return FNaN;
      }
    }

    static RMatrix()
    {
      // NaN is a 1x1 matrix that the diagonal constructor fills with double.NaN.
      FNaN=new RMatrix(1, double.NaN);
      FPrecision=1e-14;
    }

    /// <summary>
    /// Returns "True", if "x" is "NaN"
    /// </summary>
    public static bool IsNaN(RMatrix x)
    {
      // Any 1x1 matrix whose only element is NaN counts as NaN, not just the shared instance.
      return x.RowCount==1 && x.ColumnCount==1 && double.IsNaN(x.Data[0,0]);
    }

	/// <summary>
	/// Constructor.
	/// Creates a RMatrix of m*n size filled with zeroes.
	/// </summary>
    public RMatrix(int m, int n)
    {
      // For a default struct Data is null, and RowCount and ColumnCount then return 0.
      Data=new double[m,n];
    }

	/// <summary>
	/// Constructor.
	/// Creates a m*n matrix prefilled with a value of "value" parameter. 
	/// </summary>
    public RMatrix(int m, int n, double value)
    {
      Data=new double[m,n];
      
      for(int i=0; i<m; i++)
        for(int j=0; j<n; j++)
        {
          Data[i,j]=value;
        }
    }

    /// <summary>
    /// Constructor.
    /// Creates n*n matrix prefilled with a value of "value" parameter on the main diagonal
    /// </summary>
    public RMatrix(int n, double value)
    {
      Data=new double[n,n];
      // Off-diagonal elements stay zero from the array allocation.
      for(int i=0; i<n; i++)
          Data[i,i]=value;
    }

    /// <summary>
    /// Constuctor.
    /// Creates a matrix over the "a" array.
    /// </summary>
    public RMatrix(double[,] a)
    {
      // The array is wrapped, not copied, so changes made through either reference are shared.
      Data=a;
    }

	/// <summary>
	/// Constructor.
	/// Creates a copy of "a" matrix.
	/// </summary>
    public RMatrix(double[][] a)
    {
      Data=null;
      if(a==null) return;
      int m=a.Length;
      if(m==0) return;
      // The column count comes from the last row. Each row must have at least that many elements,
      // and longer rows are cut short. Null or empty input leaves Data null, which is a 0x0
      // matrix.
      int n=a[m-1].Length;
      if(n==0) return; 
      Data=new double[m,n];
      for(int i=0; i<m; i++)
        for(int j=0; j<n; j++)
          Data[i,j]=a[i][j];
    }

	/// <summary>
	/// Constructor.
	/// Creates a copy of "a" matrix.
	/// </summary>
    public RMatrix(RMatrix Source)
    {
      int m =Source.RowCount;
      int n =Source.ColumnCount;
      Data=new double[m,n];
      // BlockCopy counts bytes at 8 per double, and Length is the total number of elements: 3x4
      // copies 12*8 = 96 bytes.
      System.Buffer.BlockCopy(Source.Data, 0, Data, 0, Source.Data.Length*8);
    }

    /// <summary>
    /// Constructor
    /// Fills m*n martix with random values
    /// </summary>
    public RMatrix(bool random, int m, int n)
    {
      Data=new double[m,n];
      Random rnd=new Random();
      for(int i=0; i<m; i++)
        for(int j=0; j<n; j++)
        {
          // NextDouble gives values in [0, 1).
          Data[i,j]=rnd.NextDouble();
        }
    }

	/// <summary>
	/// Returns the number of rows in a matrix
	/// </summary>
	public int RowCount
	{
		get
		{ 
			if(Data==null) return 0;
			else return Data.GetLength(0);
		}
	}

	/// <summary>
	/// Returns the number of columns in a matrix
	/// </summary>
	public int ColumnCount
	{
		get
		{ 
			if(Data==null) return 0;
			else return Data.GetLength(1);
		}
	}

    /// <summary>
    /// Returns i-th row of the matrix
    /// </summary>
    public Vector GetRow(int index)
    {
      if(index<0 || index>=RowCount) throw new ERowIndex(index);
      int n=ColumnCount;
      double[] row=new double[n];
      // Rectangular arrays are stored row by row, so row "index" starts at element index*n; row 2
      // of a 3-column matrix starts at byte 48.
      System.Buffer.BlockCopy(Data, index*n*8, row, 0, n*8);
      return new Vector(row);
    }

    /// <summary>
    /// Replaces i-th row of the matrix with new row
    /// </summary>
    public void SetRow(int index, Vector Value)
    {
      if(index<0 || index>=RowCount) throw new ERowIndex(index);
      int n=ColumnCount;
      if(Value.Length!=n) throw new EVectorDimensions(Value.Length, ColumnCount);
      // The length is checked first, so the copy fills exactly one row.
      Buffer.BlockCopy(Value.Data, 0, Data, index*n*8, n*8);
    }

    /// <summary>
    /// Returns i-th column of the matrix
    /// </summary>
    public Vector GetColumn(int index)
    {
      if(index<0 || index>=ColumnCount) throw new EColumnIndex(index);
      int m=RowCount;
      double[] column=new double[m];
      // Columns are not contiguous, so elements are copied one at a time.
      for(int i=0; i<m; i++)
       column[i]=Data[i, index];
      return new Vector(column);
    }

    /// <summary>
    /// Replaces i-th colum of the matrix with new column
    /// </summary>
    public void SetColumn(int index, Vector Value)
    {
      if(index<0 || index>=ColumnCount) throw new EColumnIndex(index);
      int m=RowCount;
      if(Value.Length!=m) throw new EVectorDimensions(Value.Length, RowCount);
      for(int i=0; i<m; i++)
       Data[i, index]=Value.Data[i];
    }
    
	/// <summary>
	/// Returns minor of the matrix after row and column deletion.
	/// 
	/// Calculates the matrix minor without row "row" and without column "column". In other words it returns submatrix of the original matrix.
	/// 
	/// if matrix "A" is
	///
	///|a00 a01 a02|
	///|a10 a11 a12|
	///|a20 a21 a22|
	///
	/// then GetMinor(0, 0) will return
	///
	///|a11 a12|
	///|a21 a22|
	///
	/// </summary>
	public RMatrix GetMinor(int row, int column)
	{
      // m and n are the sizes of the minor and also the largest valid indices in this matrix.
      int m=RowCount-1;
      if(row<0 || row>m) throw new ERowIndex(row);
      int n=ColumnCount-1;
      if(column<0 || column>n) throw new EColumnIndex(column);
			double[,] c=new double[m, n];
			int i,j,k;
			// Rows above the removed row keep their index; columns right of the removed column
			// move left by one.
			for(i=0; i<row; i++)
      {
			  for(j=0; j<column; j++)
          c[i,j]=Data[i,j]; 
			  for(j=column; j<n; j++)
          c[i,j]=Data[i,j+1];
      }
			// Rows below the removed row move up: result row i takes source row i+1.
			for(i=row; i<m; i++)
			{
        k=i+1;
			  for(j=0; j<column; j++)
          c[i,j]=Data[k,j]; 
			  for(j=column; j<n; j++)
          c[i,j]=Data[k,j+1];
			}
      return new RMatrix(c);
	}

    /// <summary>
    /// Returns transposed matrix
    /// </summary>
    public RMatrix Transposed()
    {
      // n and m hold last indices, not sizes; the result has rows and columns swapped.
      int i, j, n=this.RowCount-1, m=this.ColumnCount-1;
      double[,] c=new double[m+1, n+1];
      for(i=0; i<=m; i++)
        for(j=0; j<=n; j++)
          c[i,j]=Data[j,i];
      return new RMatrix(c);
    }

    /// <summary>
    /// Transposes the matrix
    /// </summary> 
    public void Transpose()
    {
      int n=this.RowCount-1, m=this.ColumnCount-1;
      // In-place transposition needs a square matrix. Starting j at i+1 swaps each pair once and
      // leaves the diagonal alone.
      if(n!=m) throw new EMatrixDimensions(n+1, m+1);
      for(int i=0; i<n; i++)
        for(int j=i+1; j<=n; j++)
        {
          double z=Data[i,j];
          Data[i,j]=Data[j,i];
          Data[j,i]=z;
        }
    }

    /// <summary>
    /// Fill submatrix of m*n dimensions by "f*Data[i,j]" value
    /// </summary>
    public void Scale(double f)
    {
      int m=RowCount-1;
      int n=ColumnCount-1;
      for(int i=0; i<=m; i++)
        for(int j=0; j<=n; j++)
          Data[i,j]=f*Data[i,j];
    }

    /// <summary>
    /// Returns minimal RMatrix element
    /// </summary>
    public double Min()
    {
      int m=this.RowCount;
      // An empty matrix gives NaN.
      if(m==0) return double.NaN;
      int n=this.ColumnCount;
      if(n==0) return double.NaN;
      double result=double.NaN;
      // The first non-NaN element is the starting value, because any comparison with NaN is false.
      // NaN elements are skipped, and an all-NaN matrix returns NaN.
      for(int i=0; i<m; i++)
      {
        for(int j=0; j<n; j++)
        {
          double el=Data[i, j];
          if(!double.IsNaN(el))
          {
            result=el;
            break;
          }
        }
        if(!double.IsNaN(result)) break;
      }
      if(!double.IsNaN(result))
      {
        for(int i=0; i<m; i++)
        {
          for(int j=0; j<n; j++)
          {
            double el=Data[i, j];
            if(!double.IsNaN(el) && el<result)
            {
              result=el;
            }
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Returns maximal RMatrix element
    /// </summary>
    public double Max()
    {
      int m=this.RowCount;
      if(m==0) return double.NaN;
      int n=this.ColumnCount;
      if(n==0) return double.NaN;
      double result=double.NaN;
      for(int i=0; i<m; i++)
      {
        for(int j=0; j<n; j++)
        {
          double el=Data[i, j];
          if(!double.IsNaN(el))
          {
            result=el;
            break;
          }
        }
        if(!double.IsNaN(result)) break;
      }
      if(!double.IsNaN(result))
      {
        for(int i=0; i<m; i++)
        {
          for(int j=0; j<n; j++)
          {
            double el=Data[i, j];
            if(!double.IsNaN(el) && el>result)
            {
              result=el;
            }
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Left contraction operation
    /// </summary>
    public RMatrix LS()
    {
      // Builds the transpose of this matrix times itself: a square result of size ColumnCount,
      // with x[i,j] = sum over k of Data[k,i]*Data[k,j]. For [[1,2],[3,4]] this gives 10, 14, 14,
      // 20. A matrix with no rows gives a 0x0 result.
      int m=RowCount-1;
      if(m<0) 
      {
        return new RMatrix(0, 1d);
      }
      int n=ColumnCount-1;
      double[,] x=new double[n+1, n+1];
      for(int i=0; i<=n; i++)
      {
        // The result is symmetric, so only j <= i is computed and then mirrored.
        for(int j=0; j<=i; j++)
        {
          double s=0;
          for(int k=0; k<=m; k++)
          {
            s+=Data[k,i]*Data[k,j];
          }
          x[i,j]=s;
          x[j,i]=s;
        }
      }
      return new RMatrix(x);
    }

    /// <summary>
    /// Returns inversed matrix
    /// </summary>
    public RMatrix Inversed()
    {
      // The square check comes before the work is handed to Matrix over the same array.
      if(RowCount!=ColumnCount) throw new EMatrixDimensions(RowCount, ColumnCount);
      Matrix m=new Matrix(Data);
      return new RMatrix(m.Inversed().Data);
    }

    /// <summary>
    /// Returns determinant of the matrix
    /// </summary>
    public double Determinant()
    {
      if(RowCount!=ColumnCount) throw new EMatrixDimensions(RowCount, ColumnCount);
      Matrix m=new Matrix(Data);
      return m.Determinant();
    }
    
    /// <summary>
    /// Returns an adjoint matrix of the given matrix
    /// </summary>
    public RMatrix Adjoint()
    {
      int m=RowCount;
      if(m!=ColumnCount) throw new EMatrixDimensions(RowCount, ColumnCount);
      Matrix a=new Matrix(Data);
      return new RMatrix(a.Adjoint().Data);
    }

    /// <summary>
    /// Matrix addition operator
    /// </summary>
    public static RMatrix operator+(RMatrix v1, RMatrix v2)
    {
      // Comparing last indices is the same as comparing sizes.
      int m1=v1.RowCount-1, n1=v1.ColumnCount-1, m2=v2.RowCount-1, n2=v2.ColumnCount-1;
      if(m1!=m2 || n1!=n2) throw new EMatrixDimensions(m1+1, n1+1, m2+1, n2+1);
      RMatrix r=new RMatrix(m1+1, n1+1);
      for(int i=0; i<=m1; i++)
        for(int j=0; j<=n1; j++)
            r.Data[i,j]=v1.Data[i,j]+v2.Data[i,j];
      return r;
    }

    /// <summary>
    /// Matrix subtraction operator
    /// </summary>
    public static RMatrix operator-(RMatrix v1, RMatrix v2)
    {
      int m1=v1.RowCount-1, n1=v1.ColumnCount-1, m2=v2.RowCount-1, n2=v2.ColumnCount-1;
      if(m1!=m2 || n1!=n2) throw new EMatrixDimensions(m1+1, n1+1, m2+1, n2+1);
      RMatrix r=new RMatrix(m1+1, n1+1);
      for(int i=0; i<=m1; i++)
        for(int j=0; j<=n1; j++)
            r.Data[i,j]=v1.Data[i,j]-v2.Data[i,j];
      return r;
    }

    /// <summary>
    /// Unary minus
    /// </summary>
    public static RMatrix operator-(RMatrix v)
    {
      int m=v.RowCount-1;
      int n=v.ColumnCount-1;
      RMatrix r=new RMatrix(m+1, n+1);
      for(int i=0; i<=m; i++)
        for(int j=0; j<=n; j++)
            r.Data[i,j]=-v.Data[i,j];
      return r;
    }

    /// <summary>
    /// Matrix multiplication by the common factor operator
    /// </summary> 
    public static RMatrix operator*(RMatrix v, double x)
    {
      int m=v.RowCount-1;
      int n=v.ColumnCount-1;
      RMatrix r=new RMatrix(m+1, n+1);
      for(int i=0; i<=m; i++)
        for(int j=0; j<=n; j++)
            r.Data[i,j]=v.Data[i,j]*x;
      return r;
    }

    /// <summary>
    /// Matrix multiplication by the common factor operator
    /// </summary> 
    public static RMatrix operator*(double x, RMatrix v)
    {
      int m=v.RowCount-1;
      int n=v.ColumnCount-1;
      RMatrix r=new RMatrix(m+1, n+1);
      for(int i=0; i<=m; i++)
        for(int j=0; j<=n; j++)
            r.Data[i,j]=v.Data[i,j]*x;
      return r;
    }

    /// <summary>
    /// Matrix division by the common factor operator
    /// </summary> 
    public static RMatrix operator/(RMatrix v, double x)
    {
      // Division is multiplication by 1/x; under IEEE rules x = 0 gives infinities, and NaN where
      // an element is 0.
      return v * (1/x);
    }

    /// <summary>
    /// Mutrix multiplication operator
    /// </summary> 
    public static Vector operator*(Vector x, RMatrix v)
    {
      int m=v.RowCount-1;
      int n=v.ColumnCount-1;
      // A row vector times a matrix: the vector length must equal the row count, and the result
      // has one entry per column.
      if(m != x.Length-1) throw new EMatrixDimensions(1, x.Length, m+1, n+1);
      Vector r=new Vector(n+1);
      for(int j=0; j<=n; j++)
      {
        double s=0;
        for(int i=0; i<=m; i++)
          s+=x.Data[i]*v.Data[i,j];
        r.Data[j]=s;
      }
      return r;
    }

    /// <summary>
    /// Mutrix multiplication operator
    /// </summary> 
    public static Vector operator*(RMatrix v, Vector x)
    {
      int m=v.RowCount-1;
      int n=v.ColumnCount-1;
      // The vector length must equal the column count, and the result has one entry per row.
      if(n != x.Length-1) throw new EMatrixDimensions(m+1, n+1, x.Length, 1);
      Vector r=new Vector(m+1);
      for(int i=0; i<=m; i++)
      {
        double s=0;
        for(int j=0; j<=n; j++)
          s+=v.Data[i,j]*x.Data[j];
        r.Data[i]=s;
      }
      return r;
    }

    /// <summary>
    /// Mutrix multiplication operator
    /// </summary>
    public static RMatrix operator*(RMatrix v1, RMatrix v2)
    {
      int m1=v1.RowCount-1, n1=v1.ColumnCount-1, m2=v2.RowCount-1, n2=v2.ColumnCount-1;
      // The inner sizes must agree; 2x3 times 3x4 gives 2x4.
      if(n1 != m2) throw new EMatrixDimensions(m1+1, n1+1, m2+1, n2+1);
      RMatrix r=new RMatrix(m1+1, n2+1);
      for(int i=0; i<=m1; i++)
        for(int j=0; j<=n2; j++)
        {
          double s=0;
          for(int k=0; k<=n1; k++)
            s+=v1.Data[i,k]*v2.Data[k,j];
          r.Data[i,j]=s;
        }
      return r;
    }

    /// <summary>
    /// Matrix comparison operator
    /// </summary>
    public static bool operator==(RMatrix v1, RMatrix v2)
    {
      int m=v1.RowCount, n=v1.ColumnCount;
      if(m != v2.RowCount || n != v2.ColumnCount) return false;
      for(int i=0; i<m; i++)
        for(int j=0; j<n; j++)
          if(!(Math.Abs(v1.Data[i,j]-v2.Data[i,j])<=FPrecision)) return false;
      return true;
    }

    /// <summary>
    /// Matrix comparison operator
    /// </summary>
    public static bool operator!=(RMatrix v1, RMatrix v2)
    {
      return !(v1 == v2);
    }

    /// <summary>
    /// Matrix logical comparison operator
    /// </summary>
    public override bool Equals(object obj)
    {
      if(obj==null || !(obj is RMatrix)) return false;
      RMatrix m=(RMatrix)obj;
      return this==m;
    }

    /// <summary>
    /// Returns the hash code for this matrix
    /// </summary>
    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    /// <summary>
    /// Adds "v" matrix to the current matrix
    /// </summary>
    public void AddValue(RMatrix v)
    {
      // Works in place on Data, so any array shared with this matrix sees the change.
      int m=RowCount-1, n=ColumnCount-1, m2=v.RowCount-1, n2=v.ColumnCount-1;
      if(m!=m2 || n!=n2) throw new EMatrixDimensions(m+1, n+1, m2+1, n2+1);
     
      for(int i=0; i<=m; i++)
        for(int j=0; j<=n; j++)
            Data[i,j]=Data[i,j]+v.Data[i,j];
    }

    /// <summary>
    /// Adds "v" matrix multiplied by the weight "weight" to the current matrix
    /// </summary>
    public void AddValue(RMatrix v, double weight)
    {
      int m=RowCount-1, n=ColumnCount-1, m2=v.RowCount-1, n2=v.ColumnCount-1;
      if(m!=m2 || n!=n2) throw new EMatrixDimensions(m+1, n+1, m2+1, n2+1);
     
      for(int i=0; i<=m; i++)
        for(int j=0; j<=n; j++)
            Data[i,j]=Data[i,j]+weight*v.Data[i,j];
    }

    /// <summary>
    /// Returns a matrix with elements that are a product of elements of two original matrices
    /// </summary>
    public static RMatrix Multiplication(RMatrix v1, RMatrix v2)
    {
      // Multiplies element by element, not as a matrix product, so both matrices must have the
      // same size.
      int m1=v1.RowCount-1, n1=v1.ColumnCount-1, m2=v2.RowCount-1, n2=v2.ColumnCount-1;
      if(m1!=m2 || n1!=n2) throw new EMatrixDimensions(m1+1, n1+1, m2+1, n2+1);
      RMatrix r=new RMatrix(m1+1, n1+1);
      for(int i=0; i<=m1; i++)
        for(int j=0; j<=n1; j++)
            r.Data[i,j]=v1.Data[i,j]*v2.Data[i,j];
      return r;
    }

	}
}
