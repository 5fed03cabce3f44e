using System;
using System.Collections.Generic;
using Mathematics.LA;
using Mathematics;
using NRTE;

namespace FEM.Core
{
	#region Abstract classes for elements and element results.

	/// <summary>
	/// Represents a result associated with given element type.
	/// </summary>
	public abstract class ElementResult : BaseData
	{
		/// <summary>
		/// The element assembly this result's values belong to.
		/// </summary>
		protected ElementAssembly<BaseElements> elements;

		/// <summary>
		/// Assigns the result to the elements.
		/// </summary>
		public ElementAssembly<BaseElements> Elements
		{
			get { return elements; }
			set
			{
				if (elements != value)
				{
					elements = value;
				}
			}
		}

		/// <summary>
		/// Result type (scalar, vector or tensor)
		/// </summary>
		public ResultType Type 
		{
			get { return GetResultType(); }
		}

		/// <summary>
		/// Creates the result data and sets to it.
		/// </summary>
		protected abstract void CreateResultData();

		/// <summary>
		/// Returns the type of the data assigned to the element.
		/// </summary>
		/// <returns>Scalar, vector or tensor.</returns>
		protected abstract ResultType GetResultType();

		/// <summary>
		/// Should recalculate all element limits if modified data and refresh all dependecies.
		/// </summary>
		public abstract void Update();

		#region Constructors.

		/// <summary>
		/// Only the parameterless constructor creates result data.
		/// </summary>
		public ElementResult()
		{ CreateResultData(); }

		public ElementResult(ElementAssembly<BaseElements> edata)
		{ elements = edata; CreateResultData(); }
		#endregion

		/// <summary>
		/// Throws when Elements is null.
		/// </summary>
		public override BaseData CopyData()
		{
			ElementResult rdata = (ElementResult)ClassFinder.InstantiateClass(this.GetType());
			// Deep-copies the element assembly, so the copy does not share the source's mesh
			// objects.
			rdata.Elements = (ElementAssembly<BaseElements>)Elements.CopyData();
			return rdata;
		}
	}

	/// <summary>
	/// Represents data sets assigned to element types.
	/// </summary>
	/// <typeparam name="ET">Element type.</typeparam>
	/// <typeparam name="DT">Data type</typeparam>
	public abstract class TemplateResult<ET, DT> : ElementResult
		where ET : BaseElements
	{
		protected ResultData<DT> results;
		protected DataLimits<DT> limits;

		#region Limits and result data.

		/// <summary>
		/// Creates default limits and recalculates them if result data not empty.
		/// </summary>
		protected void UpdateLimits()
		{
			// Limits are always rebuilt from empty, so values that were removed leave no stale
			// bounds.
			limits = CreateDefaultLimits();
			if (results != null)
			{
				int count = results.Count;
				for (int i = 0; i < count; i++)
				{
					// Values are added directly and the length is computed once after the loop.
					limits.Add(results[i]);
				}
				limits.Update();
			}
		}

		/// <summary>
		/// Creates the default limits placeholder.
		/// </summary>
		/// <returns>Default limits.</returns>
		protected abstract DataLimits<DT> CreateDefaultLimits();

		/// <summary>
		/// Result data.
		/// </summary>
		public ResultData<DT> Result
		{
			get { return results; }
			set
			{
				// Assigning the result always recomputes the limits, even for the same instance.
				results = value;
				UpdateLimits();
			}
		}

		/// <summary>
		/// Limits associated with the result.
		/// </summary>
		public DataLimits<DT> Limits
		{
			get { return limits; }
		}

		#endregion

		public TemplateResult() : base() { }

		public TemplateResult(ElementAssembly<ET> edata) : base ( ToBaseAssembly(edata) ) { }

		/// <summary>
		/// The same elements, nodes and normals as an assembly of base elements.
		/// </summary>
		protected static ElementAssembly<BaseElements> ToBaseAssembly(ElementAssembly<ET> edata)
		{
			ElementAssembly<BaseElements> result = edata as ElementAssembly<BaseElements>;
			if (result == null && edata != null)
			{
				result = new ElementAssembly<BaseElements>(edata.AssemblyNodes, edata.AssemblyNormals);
				for (int i = 0; i < edata.Count; i++)
					result.Add(edata[i]);
			}
			return result;
		}

		public override BaseData CopyData()
		{
			TemplateResult<ET, DT> rdata = (TemplateResult<ET, DT>) base.CopyData();
			// Throws when Result is null; Update rebuilds the limits a second time.
			rdata.Result = (ResultData<DT>)Result.CopyData();
			rdata.Update();
			return rdata;
		}
	}

	#endregion

	#region Abstract types of the results associated with elements.

	/// <summary>
	///  Base template result for the surface response.
	/// </summary>
	/// <typeparam name="DT">Data type.</typeparam>
	public abstract class BaseSurfaceResult<DT> : TemplateResult<SurfaceElements, DT>
	{
		public BaseSurfaceResult() : base() { }

		public BaseSurfaceResult(ElementAssembly<SurfaceElements> elems) : base(elems) { }

		/// <summary>
		/// Updates the limits.
		/// </summary>
		public override void Update()
		{
			// Surface results only need their limits refreshed.
			UpdateLimits();
		}
	}

	#endregion

	#region Non-abstract element types.

	/// <summary>
	/// Scalar value associated with surface elements.
	/// </summary>
	public class ScalarSurfaceResult : BaseSurfaceResult<double>
	{
		protected override void CreateResultData()
		{
			results = new ScalarResultData();
		}

		/// <summary>
		/// Limits start as NaN until results are added.
		/// </summary>
		protected override DataLimits<double> CreateDefaultLimits()
		{
			return new ScalarLimits();
		}

		protected override ResultType GetResultType()
		{
			return ResultType.Scalar;
		}

		public ScalarSurfaceResult() : base() { }

		public ScalarSurfaceResult(ElementAssembly<SurfaceElements> elems) : base(elems) { }
	}

	/// <summary>
	/// Vector value associated with surface elements.
	/// </summary>
	public class VectorSurfaceResult : BaseSurfaceResult<Vector3D>
	{
		protected override void CreateResultData()
		{
			results = new VectorResultData();
		}

		protected override DataLimits<Vector3D> CreateDefaultLimits()
		{
			return new VectorLimits();
		}

		protected override ResultType GetResultType()
		{
			return ResultType.Vector;
		}

		public VectorSurfaceResult() : base() { }

		public VectorSurfaceResult(ElementAssembly<SurfaceElements> elems) : base(elems) { }

		/// <summary>
		/// Creates scalar representation of the vector data suitable for displaying and feature detection.
		/// </summary>
		/// <returns>Scalar results, one per component.</returns>
		public List<ScalarSurfaceResult> ToScalars() 
		{
			List<ScalarSurfaceResult> result = new List<ScalarSurfaceResult>();
			// Throws when Result is null or is not VectorResultData.
			List<ScalarResultData> sclrs = (Result as VectorResultData).ToScalars();
			int count = sclrs.Count;
			for (int i = 0; i < count; i++)
			{
				ScalarSurfaceResult ssr = new ScalarSurfaceResult();
				// Every component shares the same element assembly instance.
				ssr.Elements = Elements;
				ssr.Result = sclrs[i];
				// Gives the vector name followed by the data name plus an axis letter.
				ssr.Name = Name + sclrs[i].Name;
				ssr.Update();
				result.Add(ssr);
			}
			return result;
		}
	}

	/// <summary>
	/// Tensor value associated with surface elements.
	/// </summary>
	public class TensorSurfaceResult : BaseSurfaceResult<Tensor3D>
	{
		protected override void CreateResultData()
		{
			results = new TensorResultData();
		}

		protected override DataLimits<Tensor3D> CreateDefaultLimits()
		{
			return new TensorLimits();
		}

		protected override ResultType GetResultType()
		{
			return ResultType.Tensor;
		}

		public TensorSurfaceResult() : base() { }

		public TensorSurfaceResult(ElementAssembly<SurfaceElements> elems) : base(elems) { }

		/// <summary>
		/// Creates the scalar representation of the given tensor suitable for display.
		/// </summary>
		/// <returns>Scalar results, one per component.</returns>
		public List<ScalarSurfaceResult> ToScalars()
		{
			List<ScalarSurfaceResult> result = new List<ScalarSurfaceResult>();
			// Throws when Result is null or is not TensorResultData.
			List<ScalarResultData> sclrs = (Result as TensorResultData).ToScalars();
			int count = sclrs.Count;
			for (int i = 0; i < count; i++)
			{
				ScalarSurfaceResult ssr = new ScalarSurfaceResult();
				ssr.Elements = Elements;
				ssr.Result = sclrs[i];
				// Gives the tensor name followed by the data name plus a two-letter component
				// suffix.
				ssr.Name = Name + sclrs[i].Name;
				ssr.Update();
				result.Add(ssr);
			}
			return result;
		}
	}

	#endregion
}
