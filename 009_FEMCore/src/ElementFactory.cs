/*
 * Maps a surface shape to a new triangle or quad element set; any other value, including None,
 * throws ElementTypeException.
 */
namespace FEM.Core
{
	public static class ElementFactory
	{
		public static SurfaceElements CreateSurfaceElements(SurfaceElementShape eshape)
		{
			switch (eshape)
			{
				case SurfaceElementShape.Triangle:
					return new SurfaceTriangles();
				case SurfaceElementShape.Quad:
					return new SurfaceQuads();
				default:
					throw new ElementTypeException(eshape);
			}
		}
	}
}
