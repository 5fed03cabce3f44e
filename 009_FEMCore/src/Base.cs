using System;
using System.Linq;
using NRTE;
using Mathematics.LA;

namespace FEM.Core
{
	/// <summary>
	/// Type of the results stored in data.
	/// </summary>
	public enum ResultType
	{
		None,
		Scalar,
		Vector,
		Tensor
	}

	/// <summary>
	/// Types of the 1-2D elements supported.
	/// </summary>
	public enum SurfaceElementShape
	{
		None,
		Triangle,
		Quad
	}

	#region Helper methods of the built-in types.

	/// <summary>
	/// Provides helpers for built-in value types.
	/// </summary>
	public static class Types
	{
		/// <summary>
		/// Number of nodes per given shape.
		/// </summary>
		/// <param name="eshape">Element shape.</param>
		/// <returns>Number of nodes.</returns>
		public static int NodeCount(SurfaceElementShape eshape)
		{
			// Triangles have 3 nodes and quads have 4; None and any other value throw.
			switch (eshape)
			{
				case SurfaceElementShape.Triangle:
					return 3;
				case SurfaceElementShape.Quad:
					return 4;
				default:
					throw new ElementTypeException(eshape);
			}
		}

		/// <summary>
		/// Shape from the given number of nodes.
		/// </summary>
		/// <param name="nodecount">Number of nodes.</param>
		/// <returns>Element shape.</returns>
		public static SurfaceElementShape Shape(int nodecount)
		{
			// Inverse of NodeCount, for example 4 gives Quad; any other count throws.
			switch (nodecount)
			{
				case 3:
					return SurfaceElementShape.Triangle;
				case 4:
					return SurfaceElementShape.Quad;
				default:
					throw new ElementTypeException(nodecount);
			}
		}

		/// <summary>
		/// These strings are the names ParseSurfaceElementShape reads back.
		/// </summary>
		public static string ShapeToString(SurfaceElementShape eshape)
		{
			switch (eshape)
			{
				case SurfaceElementShape.Triangle:
					return "TRIANGLE";
				case SurfaceElementShape.Quad:
					return "QUAD";
				default:
					throw new ElementTypeException(eshape);
			}
		}

		public static SurfaceElementShape ParseSurfaceElementShape(string s)
		{
			// Matching is exact and case sensitive; null or unknown text throws DataTypeException.
			if (s == "TRIANGLE") return SurfaceElementShape.Triangle;
			if (s == "QUAD") return SurfaceElementShape.Quad;
			throw new DataTypeException(s);
		}

		public static ResultType ParseResultType(string s)
		{
			if (s == "Scalar") return ResultType.Scalar;
			if (s == "Vector") return ResultType.Vector;
			if (s == "Tensor") return ResultType.Tensor;
			// The spelling "Tenzor" is still read as Tensor.
			if (s == "Tenzor") return ResultType.Tensor; //backward compatibility
			throw new DataTypeException(s);
		}

		public static string ResultTypeToString(ResultType r)
		{
			// Writes only "Tensor", so a round trip changes "Tenzor" to "Tensor".
			switch (r) 
			{
				case ResultType.Scalar:
					return "Scalar";
				case ResultType.Vector:
					return "Vector";
				case ResultType.Tensor:
					return "Tensor";
				// None and undefined values throw.
				default:
					throw new DataTypeException(r);
			}
		}
	}

	#endregion

	#region Exceptions.

	/// <summary>
	/// Base class for all FEM.NET exceptions.
	/// </summary>
	public abstract class BaseFEMException : Exception
	{
		public BaseFEMException(string message) : base(message) { }
	}

	/// <summary>
	/// Exception used to handle unsuppaorted element type.
	/// </summary>
	public class ElementTypeException : BaseFEMException
	{
		/// <summary>
		/// The argument must not be null, since ToString is called on it.
		/// </summary>
		public ElementTypeException(object etype) :
			base(String.Concat("Invaid element type: ", etype.ToString())) { }
	}

	/// <summary>
	/// Exception used to handle unsupported result data type. 
	/// </summary>
	public class DataTypeException : BaseFEMException
	{
		/// <summary>
		/// The argument must not be null, since ToString is called on it.
		/// </summary>
		public DataTypeException(object dtype) :
			base(string.Concat("Unsupported data type: ", dtype.ToString())) { }
	}

	#endregion
}
