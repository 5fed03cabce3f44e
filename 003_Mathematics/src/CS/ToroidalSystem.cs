using System;
using Mathematics.LA;

namespace Mathematics.CS
{
/// <summary>
/// Тороидальная система координат.
/// </summary>
public sealed class ToroidalSystem : ParametricSystem
{
	/// <summary>
	/// Перевод локальных координат в относительные.
	/// </summary>
	/// <param name="LocalPoint">Локальные координаты.<para/> P1 - параметр.<para/> P2 - параметр.<para/> P3 - параметр.</param>
	/// <returns>Вектор относительных координат.<para/> X - абсцисса.<para/> Y - ордината.<para/> Z - аппликата.</returns>
	public override Vector3D LocalToRelative (Vector3D LocalPoint)
	{
		// Toroidal mapping with scale fParameters.X1: X2 is the azimuth around Z and X3 the angle
		// in the meridional plane. Example with scale 1, X1 = ln 2, X2 = 0, X3 = π/2: sinh = 0.75,
		// cosh = 1.25, coefficient 0.8, result (0.6, 0, 0.8).
		System.Double sinh1, cosh1;

		Functions.SinCosHyperbolic (LocalPoint.X1, out sinh1, out cosh1);

		System.Double sin2, cos2;

		Functions.SinCosTrigonometric (LocalPoint.X2, out sin2, out cos2);

		System.Double sin3, cos3;

		Functions.SinCosTrigonometric (LocalPoint.X3, out sin3, out cos3);

		// cosh X1 >= 1 >= cos X3, so the denominator is zero only when X1 = 0 and cos X3 = 1, and
		// that point maps to infinity.
		System.Double coefficient = fParameters.X1 / (cosh1 - cos3);

		return new Vector3D (coefficient * sinh1 * cos2,
		                     coefficient * sinh1 * sin2,
		                     coefficient * sin3);
	}
	/// <summary>
	/// Перевод относительных координат в локальные.
	/// </summary>
	/// <param name="RelativePoint">Вектор относительных координат.<para/> X - абсцисса.<para/> Y - ордината.<para/> Z - аппликата.</param>
	/// <returns>Локальные координаты.<para/> P1 - параметр.<para/> P2 - параметр.<para/> P3 - параметр.</returns>
	public override Vector3D RelativeToLocal (Vector3D RelativePoint)
	{
		System.Double aa, bb, cc;
		System.Double c = fParameters.X1;

		// aa is the distance from the Z axis. bb and cc are the distances in the meridional plane
		// to the two points at radius c on either side of the axis.
		aa = Functions.Hypot (RelativePoint.X1, RelativePoint.X2);

		bb = Functions.Hypot (aa + c, RelativePoint.X3);
		cc = Functions.Hypot (aa - c, RelativePoint.X3);

		// X1 = ln(bb/cc), and X3 comes from the law of cosines in the triangle with sides bb, cc
		// and 2c. With c = 1, (0.6, 0, 0.8) gives bb/cc = 2 and X3 = π/2. Where aa = c and Z = 0,
		// cc is zero and X1 is infinite.
		return new Vector3D (System.Math.Log (bb / cc),
		                     System.Math.Atan2 (RelativePoint.X2, RelativePoint.X1),
		                     (RelativePoint.X3 < 0 ? -1 : 1) * System.Math.Acos  (System.Math.Max (-1.0, -0.5 * (4 * c * c - bb * bb - cc * cc) / (bb * cc))));
	}
	/// <summary>
	/// Возвращает коэффициенты Ляме для локальной точки.
	/// </summary>
	/// <param name="LocalPoint">Локальная точка.<para/> X - первый параметр.<para/> Y - второй параметр.<para/> Z - третий параметр.</param>
	/// <returns>Коэффициенты Ляме.</returns>
	public override Vector3D Lame (Vector3D LocalPoint)
	{
		System.Double sinh1, cosh1;

		Functions.SinCosHyperbolic (LocalPoint.X1, out sinh1, out cosh1);

		System.Double cos3 = System.Math.Cos (LocalPoint.X3);

		// The scale factor is the same one used in LocalToRelative. The azimuthal coefficient
		// carries an extra sinh X1 and is zero at X1 = 0.
		System.Double coefficient = fParameters.X1 / (cosh1 - cos3);

		return new Vector3D (coefficient, coefficient * sinh1, coefficient);
	}
	/// <summary>
	/// Возвращает базис координатной системы в точке в локальных координатах.
	/// </summary>
	/// <param name="LocalPoint">Точка в локальных координатах.<para/> X - первый параметр.<para/> Y - второй параметр.<para/> Z - третий параметр.</param>
	/// <returns>Базис координатной системы.</returns>
	public override Tensor3D Basis (Vector3D LocalPoint)
	{
		Tensor3D bas = Tensor3D.Zero;

		System.Double sinh1, cosh1, sin2, cos2, sin3, cos3;

		Functions.SinCosHyperbolic (LocalPoint.X1, out sinh1, out cosh1);
		Functions.SinCosTrigonometric (LocalPoint.X2, out sin2, out cos2);
		Functions.SinCosTrigonometric (LocalPoint.X3, out sin3, out cos3);

		// ks appears in the X and Y parts of the X1 tangent and in the Z part of the X3 tangent.
		System.Double ks = 1 - cosh1 * cos3;

		Vector3D n = new Vector3D (ks * cos2,
		                           ks * sin2,
		                           -sinh1 * sin3);
		// Column 1 is the direction of the derivative of the position by X1. The common factor
		// scale/(cosh X1 - cos X3)² is dropped because each column is normalized.
		n.Normalize ();
		bas.SetColumn (1, n);

		// Вектор l =
		// { - `s1 * `s2;
		//   + `s1 * `c2;
		//   + 0 }
		// [`s1]

		n = new Vector3D (-sinh1 * sin2, sinh1 * cos2, 0);
		// At X1 = 0 this vector is zero before normalization.
		n.Normalize ();
		bas.SetColumn (2, n);

		// Вектор k = n * l
		// {  - `s3 * `c2;
		//    - `s3 * `s2;
		//    - [1 - `c1 * `c3] }
		// [1 - `c1 * `c3]

		n = new Vector3D (-sinh1 * cos2 * sin3,
		                  -sinh1 * sin2 * sin3,
		                  -ks);
		n.Normalize ();
		bas.SetColumn (3, n);

		return bas;
	}
	/// <summary>
	/// Тип координатной системы.
	/// </summary>
	/// <returns>Строка, описывающая тип координатной системы.</returns>
	public override System.String TypeName ()
	{
		return "Toroidal";
	}
}
}
