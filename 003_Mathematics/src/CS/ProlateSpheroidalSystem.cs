using System;
using Mathematics.LA;

namespace Mathematics.CS
{
    /// <summary>
    /// Defines properties and methods for circular prolate spheroidal system
    /// that is used as curvilinear coordinate system (c1, c2, c3). 
    /// The cuvrilinear coordinates are defined as: 
    /// <para>
    /// 1) c1 [-inf,inf] - A nonnegative real number. Prolate means elongated, oblong.
    /// <para>
    /// 2) c2 [0,2*pi] - An azimuth angle, measured from the xz plane.
    /// Measured from z-axis looking along xy plane.
    /// </para>
    /// <para>
    /// 3) c3 [0,pi] - An angle measured from the z axis, ranging from 
    /// 0 at the north pole to pi at the south pole. (colatitude)
    /// </para>
    /// </para>
    /// </summary>
    public sealed class ProlateSpheroidalSystem : ParametricSystem
    {
        /// <summary>
        /// Calculates cartesian point that corresponds to the given local coordinates.
        /// </summary>
        /// <param name="LocalPoint">Point in local prolate spheroidal coordinates.</param>
        /// <returns>Cartesian point in 3D space.</returns>
        public override Vector3D LocalToRelative(Vector3D LocalPoint)
        {
            double SinhU1, CoshU1, Cos2, Sin2, Cos3, Sin3;
            // a is the first system parameter. With the formulas below, the foci lie on the z axis
            // at z = a and z = -a.
            double a = fParameters.X1;

            Functions.SinCosHyperbolic(LocalPoint.X1, out SinhU1, out CoshU1);
            Functions.SinCosTrigonometric(LocalPoint.X2, out Sin2, out Cos2);
            Functions.SinCosTrigonometric(LocalPoint.X3, out Sin3, out Cos3);

            // x = a sinh u cos φ sin θ, y = a sinh u sin φ sin θ, z = a cosh u cos θ, with u, φ
            // and θ taken from X1, X2 and X3.
            return new Vector3D(a * SinhU1 * Cos2 * Sin3,
                a * SinhU1 * Sin2 * Sin3, a * CoshU1 * Cos3);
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
            // f1 and f2 are the distances to the foci at z = -a and z = a. Half their sum over a
            // is cosh u, and half their difference over a is cos θ. For a = 1 and the point (0, 0,
            // 2): f1 = 3 and f2 = 1, so cosh u = 2 and θ = 0.
            double f1 = Functions.Hypot(x2r2, RelativePoint.X3 + a);
            double f2 = Functions.Hypot(x2r2, RelativePoint.X3 - a);
            // a must be non-zero, otherwise f is infinite.
            double f = 0.5 / a;

            // Atan2 returns the azimuth in (-π, π], not in [0, 2π].
            return new Vector3D(
                Functions.Arccosh(f * (f1 + f2)),
                Math.Atan2(RelativePoint.X2, RelativePoint.X1),
                Math.Acos(f * (f1 - f2)));
        } // RelativeToLocal

        /// <summary>
        /// Calculates Lame coefficients for the prolate spheroidal system.
        /// </summary>
        /// <param name="LocalPoint">Local point in the curvilinear coordinate system, q.</param>
        /// <returns>Local point with lame coefficients (Hq1, Hq2, Hq3).</returns>
        public override Vector3D Lame(Vector3D LocalPoint)
        {
            double SinhU1, CoshU1, Cos3, Sin3;
            double a = fParameters.X1;

            Functions.SinCosHyperbolic(LocalPoint.X1, out SinhU1, out CoshU1);
            Functions.SinCosTrigonometric(LocalPoint.X3, out Sin3, out Cos3);

            // The scale factors are h_u = h_θ = a·sqrt(sinh²u + sin²θ) and h_φ = a sinh u sin θ,
            // which is zero on the z axis.
            double a1 = a * Functions.Hypot(SinhU1, Sin3);
            return new Vector3D(a1, a * SinhU1 * Sin3, a1);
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

            // The columns are unit tangents along u, φ and θ. The common factor a is dropped
            // because each vector is normalized.
            Vector3D V = new Vector3D(CoshU1 * Cos2 * Sin3, CoshU1 * Sin2 * Sin3, SinhU1 * Cos3);
            V.Normalize();
            // Vector3D is a struct, so SetColumn receives a copy and V can be reused for the next
            // column.
            r.SetColumn(1, V);

            // This vector has zero length where sinh u sin θ is zero, that is, on the z axis.
            V.X1 = -SinhU1 * Sin2 * Sin3;
            V.X2 = SinhU1 * Cos2 * Sin3;
            V.X3 = 0;
            V.Normalize();
            r.SetColumn(2, V);

            V.X1 = SinhU1 * Cos2 * Cos3;
            V.X2 = SinhU1 * Sin2 * Cos3;
            V.X3 = -CoshU1 * Sin3;
            V.Normalize();
            r.SetColumn(3, V);

            return r;
        } // Basis

        /// <summary>
        /// Gets name of the curvilinear coordinate system.
        /// </summary>
        /// <returns>Name of the coordinate system.</returns>
        public override string  TypeName()
        {
            return "Prolate Spheroidal";
        } // TypeName
    }
}
