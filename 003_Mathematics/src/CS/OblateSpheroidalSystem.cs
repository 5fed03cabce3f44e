using System;
using Mathematics.LA;

namespace Mathematics.CS
{
    /// <summary>
    /// Defines properties and methods for circular oblate spheroidal system
    /// that is used as curvilinear coordinate system (c1, c2, c3). 
    /// The cuvrilinear coordinates are defined as: 
    /// <para>
    /// 1) c1 [-inf,inf] - A nonnegative real number. Oblate means flattened at the pole.
    /// </para>
    /// <para>    
    /// 2) c2 [0,2*pi] - An azimuth angle, measured from the xz plane.
    /// Measured from z-axis looking along xy plane.
    /// </para>
    /// <para>
    /// 3) c3 [-pi/2,pi/2] - An angle measured from the xy plane, ranging from 
    /// pi/2 at the north pole to -pi/2 at the south pole. (latitude)
    /// </para>
    /// </summary>
    public sealed class OblateSpheroidalSystem : ParametricSystem
    {
        /// <summary>
        /// Calculates cartesian point that corresponds to the given local coordinates.
        /// </summary>
        /// <param name="LocalPoint">Point in local oblate spheroidal coordinates.</param>
        /// <returns>Cartesian point in 3D space.</returns>
        public override Vector3D LocalToRelative(Vector3D LocalPoint)
        {
            double SinhU1, CoshU1, Cos2, Sin2, Cos3, Sin3;
            // a is the radius of the focal circle in the xy plane, as the distances in
            // RelativeToLocal show.
            double a = Parameters.X1;

            Functions.SinCosHyperbolic(LocalPoint.X1, out SinhU1, out CoshU1);
            Functions.SinCosTrigonometric(LocalPoint.X2, out Sin2, out Cos2);
            Functions.SinCosTrigonometric(LocalPoint.X3, out Sin3, out Cos3);

            // x = a cosh u cos φ cos θ, y = a cosh u sin φ cos θ, z = a sinh u sin θ, where θ is
            // the latitude.
            return new Vector3D(a * CoshU1 * Cos2 * Cos3,
                a * CoshU1 * Sin2 * Cos3, a * SinhU1 * Sin3);
        } // LocalToRelative

        /// <summary>
        /// Calculates coordinates of the local system to the relative point.
        /// </summary>
        /// <param name="RelativePoint">Relative point.</param>
        /// <returns>Local point.</returns>
        public override Vector3D RelativeToLocal(Vector3D RelativePoint)
        {
            double a = fParameters.X1;
            double x2r2 = Functions.Hypot(RelativePoint.X1, RelativePoint.X2);
            // f1 and f2 are the distances, in the meridian plane, to the focal circle points at
            // radius -a and a. For a = 1 and the point (2, 0, 0): f1 = 3 and f2 = 1, so cosh u = 2
            // and the latitude is 0.
            double f1 = Functions.Hypot(x2r2 + a, RelativePoint.X3);
            double f2 = Functions.Hypot(x2r2 - a, RelativePoint.X3);
            // a must be non-zero, otherwise f is infinite.
            double f = 0.5 / a;

            // The Acos argument lies in [0, 1] here, so Acos gives [0, π/2]. The sign of z picks
            // the hemisphere, giving a latitude in [-π/2, π/2]. Atan2 returns the azimuth in (-π,
            // π].
            return new Vector3D(
                Functions.Arccosh(Math.Max(1.0, f * (f1 + f2))),
                Math.Atan2(RelativePoint.X2, RelativePoint.X1),
                (RelativePoint.X3 < 0 ? -1.0 : 1.0) * Math.Acos(f * (f1 - f2)));
        } // RelativeToLocal

        /// <summary>
        /// Calculates Lame coefficients for the oblate spheroidal system.
        /// </summary>
        /// <param name="LocalPoint">Local point in the curvilinear coordinate system, q.</param>
        /// <returns>Local point with lame coefficients (Hq1, Hq2, Hq3).</returns>
        public override Vector3D Lame(Vector3D LocalPoint)
        {
            double SinhU1, CoshU1, Cos3, Sin3;
            double a = fParameters.X1;

            Functions.SinCosHyperbolic(LocalPoint.X1, out SinhU1, out CoshU1);
            Functions.SinCosTrigonometric(LocalPoint.X3, out Sin3, out Cos3);

            // h_u = h_θ = a·sqrt(sinh²u + sin²θ) and h_φ = a cosh u cos θ, which is zero at the
            // poles θ = ±π/2.
            double a1 = a * Functions.Hypot(SinhU1, Sin3);
            return new Vector3D(a1, a * CoshU1 * Cos3, a1);
        } // Lame

        /// <summary>
        /// Calculates basis matrix to the corresponding local point.
        /// </summary>
        /// <param name="LocalPoint">Local point q.</param>
        /// <returns>Basis matrix.</returns>
        public override Tensor3D Basis(Vector3D LocalPoint)
        {
            double SinhU1, CoshU1, Cos2, Sin2, Cos3, Sin3;
            Tensor3D r = Tensor3D.Zero;

            Functions.SinCosHyperbolic(LocalPoint.X1, out SinhU1, out CoshU1);
            Functions.SinCosTrigonometric(LocalPoint.X2, out Sin2, out Cos2);
            Functions.SinCosTrigonometric(LocalPoint.X3, out Sin3, out Cos3);

            // The columns are unit tangents along u, φ and θ, with the factor a dropped by
            // normalization. V is a struct, so each SetColumn takes a copy and V can be reused.
            Vector3D V = new Vector3D(SinhU1 * Cos2 * Cos3, SinhU1 * Sin2 * Cos3, CoshU1 * Sin3);
            V.Normalize();
            r.SetColumn(1, V);

            // This vector has zero length at the poles, where cos θ is zero.
            V.X1 = -CoshU1 * Sin2 * Cos3;
            V.X2 = CoshU1 * Cos2 * Cos3;
            V.X3 = 0;
            V.Normalize();
            r.SetColumn(2, V);

            V.X1 = -CoshU1 * Cos2 * Sin3;
            V.X2 = -CoshU1 * Sin2 * Sin3;
            V.X3 = SinhU1 * Cos3;
            V.Normalize();
            r.SetColumn(3, V);

            return r;
        } // Basis

        /// <summary>
        /// Gets name of the curvilinear coordinate system.
        /// </summary>
        /// <returns>Name of the coordinate system.</returns>
        public override string TypeName()
        {
            return "Oblate Spheroidal";
        } // TypeName
    }
}
