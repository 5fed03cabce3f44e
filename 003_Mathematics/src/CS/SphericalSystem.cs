/*
 * Spherical coordinates, with X1 the radius, X2 the azimuth and X3 the polar angle from the third
 * relative axis, are converted to and from relative Cartesian points here, along with their Lamé
 * coefficients, metric and local basis.
 */
namespace Mathematics.CS
{

	public sealed class SphericalSystem : CurvilinearOrthogonalSystem
	{
		public override LA.Vector3D LocalToRelative(LA.Vector3D LocalPoint)
		{
			double s1, s2;
			double r = LocalPoint.X1;
			Functions.SinCosTrigonometric(LocalPoint.X2, out s1, out s2);
			double s3, s4;
			Functions.SinCosTrigonometric(LocalPoint.X3, out s3, out s4);
			return new LA.Vector3D(r * s2 * s3, r * s1 * s3, r * s4);
		}

		public override LA.Vector3D RelativeToLocal(LA.Vector3D RelativePoint)
		{
			LA.Vector3D l1 = LA.Vector3D.Zero;
			double r1 = Functions.Hypot(RelativePoint.X1, RelativePoint.X2);
			double r = Functions.Hypot(r1, RelativePoint.X3);
			l1.X1 = r;
			// At the origin both angles keep the zero from Vector3D.Zero; elsewhere the polar
			// angle comes from Atan2 of the in-plane radius and the height, so it lies in [0, π].
			if (r != 0)
			{
				l1.X2 = System.Math.Atan2(RelativePoint.X2, RelativePoint.X1);
				l1.X3 = System.Math.Atan2(r1, RelativePoint.X3);
			}
			return l1;
		}

		public override LA.Vector3D Lame(LA.Vector3D LocalPoint)
		{
			return new LA.Vector3D(1, LocalPoint.X1 * System.Math.Sin(LocalPoint.X3), LocalPoint.X1);
		}

		public override LA.Tensor3D Metrics(LA.Vector3D LocalPoint)
		{
			// The diagonal holds the squares of the Lamé coefficients: 1, r² sin²(X3) and r².
			double r2 = Functions.Square(LocalPoint.X1);
			double s2 = Functions.Square(System.Math.Sin(LocalPoint.X3));
			return new LA.Tensor3D(1, 0, 0, 0, r2 * s2, 0, 0, 0, r2);
		}

		public override LA.Tensor3D Basis(LA.Vector3D LocalPoint)
		{
			double s1, c1;
			Functions.SinCosTrigonometric(LocalPoint.X2, out s1, out c1);
			double s2, c2;
			Functions.SinCosTrigonometric(LocalPoint.X3, out s2, out c2);
			return new LA.Tensor3D(
				c1 * s2, -s1, c1 * c2, 
				s1 * s2,  c1, s1 * c2, 
				 c2,   0, -s2);
		}

		public override string TypeName()
		{
			return "Spherical";
		}
	}

}
