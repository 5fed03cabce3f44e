using NRTE;

namespace FEM.Core
{
	/// <summary>
	/// Represents surface elements.
	/// </summary>
	public abstract class SurfaceElements : BaseElements
	{
		/// <summary>
		/// The base constructor sets up the index list through CreateElementData.
		/// </summary>
		public SurfaceElements() : base() { }

		public SurfaceElements(Vectors ndata) : base(ndata) { }
	}

	/// <summary>
	/// Surface elements with triangular shape.
	/// </summary>
	public class SurfaceTriangles : SurfaceElements
	{
		#region Implementation of the BaseElements.

		/// <summary>
		/// Triangle sets store 3 vertex indexes per element.
		/// </summary>
		protected override void CreateElementData()
		{
			elements = new TriangleIndexes();
		}

		#endregion
	}

	/// <summary>
	/// Surface elements with quad shape.
	/// </summary>
	public class SurfaceQuads : SurfaceElements
	{
		#region Implementation of the BaseElements.
		/// <summary>
		/// Quad sets store 4 vertex indexes per element.
		/// </summary>
		protected override void CreateElementData()
		{
			elements = new QuadIndexes();
		}
		#endregion
	}
}
