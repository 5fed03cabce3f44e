using System;
using System.Collections.Generic;
using Mathematics.LA;

namespace FEM.Core
{
	/// <summary>
	/// Base class for all types of results.
	/// </summary>
	/// <typeparam name="T">Result type.</typeparam>
	public abstract class ResultData<T> : TemplateData<T>
	{
		/// <summary>
		/// Plain indexed storage whose subclasses fix the element type.
		/// </summary>
		protected ResultData() { }

		/// <summary>
		/// Gets string representation of the instance.
		/// </summary>
		/// <returns>String representation.</returns>
		public override string ToString()
		{
			string s = string.Format("Result, Count={0:D}", Count);
			return s;
		}
	}

	/// <summary>
	/// Scalar result data - array of scalars.
	/// </summary>
	public class ScalarResultData : ResultData<double>
	{
		/// <summary>
		/// Gets string representation of the instance.
		/// </summary>
		/// <returns>String representation.</returns>
		public override string ToString()
		{
			string s = string.Format("Scalars, Count={0:D}", Count);
			return s;
		}
	}

	/// <summary>
	/// Vector result data - array of vectors.
	/// </summary>
	public class VectorResultData : ResultData<Vector3D>
	{
		/// <summary>
		/// Splits the vector data into three discrete components.
		/// </summary>
		/// <returns>Scalar components.</returns>
		public List<ScalarResultData> ToScalars()
		{
			ScalarResultData x = new ScalarResultData();
			ScalarResultData y = new ScalarResultData();
			ScalarResultData z = new ScalarResultData();
			// Suffixes x, y and z map to X1, X2 and X3.
			x.Name = Name + 'x';
			y.Name = Name + 'y';
			z.Name = Name + 'z';
			int count = Count;
			// Sizing first lets the loop assign by index.
			x.Count = count;
			y.Count = count;
			z.Count = count;
			for (int i = 0; i < count; i++)
			{
				Vector3D vi = this[i];
				x[i] = vi.X1;
				y[i] = vi.X2;
				z[i] = vi.X3;
			}
			// The order is x, y, z; callers match components by position.
			return new List<ScalarResultData>(new ScalarResultData[] { x, y, z });
		}

		/// <summary>
		/// Gets string representation of the instance.
		/// </summary>
		/// <returns>String representation.</returns>
		public override string ToString()
		{
			string s = string.Format("Vectors, Count={0:D}", Count);
			return s;
		}
	}

	/// <summary>
	/// Tensor result data - array of tensors.
	/// </summary>
	public class TensorResultData : ResultData<Tensor3D>
	{
		/// <summary>
		/// Splits the tensor data into nine discrete components.
		/// </summary>
		/// <returns>Scalar components.</returns>
		public List<ScalarResultData> ToScalars() 
		{
			ScalarResultData sxx = new ScalarResultData();
			ScalarResultData sxy = new ScalarResultData();
			ScalarResultData sxz = new ScalarResultData();
			ScalarResultData syx = new ScalarResultData();
			ScalarResultData syy = new ScalarResultData();
			ScalarResultData syz = new ScalarResultData();
			ScalarResultData szx = new ScalarResultData();
			ScalarResultData szy = new ScalarResultData();
			ScalarResultData szz = new ScalarResultData();
			// The suffix rows and columns map to indexes 1 to 3, for example "yz" is X23.
			sxx.Name = Name + "xx";
			sxy.Name = Name + "xy";
			sxz.Name = Name + "xz";
			syx.Name = Name + "yx";
			syy.Name = Name + "yy";
			syz.Name = Name + "yz";
			szx.Name = Name + "zx";
			szy.Name = Name + "zy";
			szz.Name = Name + "zz";
			int count = Count;
			sxx.Count = count;
			sxy.Count = count;
			sxz.Count = count;
			syx.Count = count;
			syy.Count = count;
			syz.Count = count;
			szx.Count = count;
			szy.Count = count;
			szz.Count = count;
			for (int i = 0; i < count; i++)
			{
				Tensor3D ti = this[i];
				sxx[i] = ti.X11;
				sxy[i] = ti.X12;
				sxz[i] = ti.X13;
				syx[i] = ti.X21;
				syy[i] = ti.X22;
				syz[i] = ti.X23;
				szx[i] = ti.X31;
				szy[i] = ti.X32;
				szz[i] = ti.X33;
			}
			// Row-major order: xx, xy, xz, then yx and onward to zz.
			return new List<ScalarResultData>(new ScalarResultData[] 
				{ sxx, sxy, sxz, syx, syy, syz, szx, szy, szz });
		}

		/// <summary>
		/// Gets string representation of the instance.
		/// </summary>
		/// <returns>String representation.</returns>
		public override string ToString()
		{
			string s = string.Format("Tensors, Count={0:D}", Count);
			return s;
		}
	}
}
