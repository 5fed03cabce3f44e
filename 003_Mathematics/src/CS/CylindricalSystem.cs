/*
 * Cylindrical coordinates, with X1 the radius, X2 the angle in radians and X3 the height, are
 * converted to and from relative Cartesian points here, along with their Lamé coefficients, metric
 * and local basis.
 */
using System;

namespace Mathematics.CS
{

	public sealed class CylindricalSystem : CurvilinearOrthogonalSystem
	{
		public override LA.Vector3D LocalToRelative(LA.Vector3D LocalPoint)
		{
			double s1, c1;
			Functions.SinCosTrigonometric(LocalPoint.X2, out s1, out c1);
			return new LA.Vector3D(LocalPoint.X1 * c1, LocalPoint.X1 * s1, LocalPoint.X3);
		}

		public override LA.Vector3D RelativeToLocal(LA.Vector3D RelativePoint)
		{
			LA.Vector3D l1 = LA.Vector3D.Zero;
			double r = Functions.Hypot(RelativePoint.X1, RelativePoint.X2);
			l1.X3 = RelativePoint.X3;
			l1.X1 = r;
			// On the axis the angle is undefined and is pinned to 0; relative (0, 2, 5) gives
			// local (2, π/2, 5).
			if (r == 0)
				l1.X2 = 0;
			else
				l1.X2 = Math.Atan2(RelativePoint.X2, RelativePoint.X1);
			return l1;
		}

		public override LA.Vector3D Lame(LA.Vector3D LocalPoint)
		{
			return new LA.Vector3D(1, LocalPoint.X1, 1);
		}

		public override LA.Tensor3D Metrics(LA.Vector3D LocalPoint)
		{
			return new LA.Tensor3D(1, 0, 0, 0, Functions.Square(LocalPoint.X1), 0, 0, 0, 1);
		}

		public override LA.Tensor3D Basis(LA.Vector3D LocalPoint)
		{
			double s1, c1;
			Functions.SinCosTrigonometric(LocalPoint.X2, out s1, out c1);
			return new LA.Tensor3D(c1, -s1, 0, s1, c1, 0, 0, 0, 1);
		}

		public override string TypeName()
		{
			return "Cylindrical";
		}

	}

}
