using System;

namespace Mathematics.LA
{
/// <summary>
/// Симметрическое linear 3D-преобразование векторов.
/// </summary>
public struct STensor3D
{
	/// <summary>
	/// Диагональный компонент 11.
	/// <para/>Номер строки: 1.
	/// <para/>Номер колонны: 1.
	/// </summary>
	public double X11;
	/// <summary>
	/// Недиагональный компонент 21.
	/// <para/>Номер строки: 2.
	/// <para/>Номер колонны: 1.
	/// </summary>
	public double X21;
	/// <summary>
	/// Диагональный компонент 22.
	/// <para/> Номер строки: 2.
	/// <para/> Номер колонны: 2.
	/// </summary>
	public double X22;
	/// <summary>
	/// Недиагональный компонент 31.
	/// <para/> Номер строки: 3.
	/// <para/> Номер колонны: 1.
	/// </summary>
	public double X31;
	/// <summary>
	/// Недиагональный компонент 32.
	/// <para/> Номер строки: 3.
	/// <para/> Номер колонны: 2.
	/// </summary>
	public double X32;
	/// <summary>
	/// Диагональный компонент 33.
	/// <para/> Номер строки: 3.
	/// <para/> Номер колонны: 3.
	/// </summary>
	public double X33;

	/// <summary>
	/// Нулевой тензор.
	/// <para/> Диагональные компоненты равны 0.
	/// <para/> Недиагональные компоненты равны 0.
	/// </summary>
	public static readonly STensor3D Zero;
	/// <summary>
	/// Единичный тензор.
	/// <para/> Диагональные компоненты равны 1.
	/// <para/> Недиагональные компоненты равны 0.
	/// </summary>
	public static readonly STensor3D Identity;
	/// <summary>
	/// Неопределенный тензор.
	/// <para/> Диагональные компоненты равны NaN.
	/// <para/> Недиагональные компоненты равны NaN.
	/// </summary>
	public static readonly STensor3D NaN;
	/// <summary>
	/// Бесконечно большой тензор.
	/// <para/> Диагональные компоненты равны +Infinity.
	/// <para/> Недиагональные компоненты равны +Infinity.
	/// </summary>
	public static readonly STensor3D Infinity;
	/// <summary>
	/// Бесконечно малый тензор.
	/// <para/> Диагональные компоненты равны -Infinity.
	/// <para/> Недиагональные компоненты равны -Infinity.
	/// </summary>
	public static readonly STensor3D NegInfinity;

	/// <summary>
	/// Инициализация статических тензоров.
	/// </summary>
	static STensor3D ()
	{
		// Identity arguments follow the constructor order 11, 21, 22, 31, 32, 33, so the ones land
		// on the diagonal.
		Zero = new STensor3D (0);
		Identity = new STensor3D (1, 0, 1, 0, 0, 1);
		NaN = new STensor3D (System.Double.NaN);
		Infinity = new STensor3D (System.Double.PositiveInfinity);
		NegInfinity = new STensor3D (System.Double.NegativeInfinity);
	}

	/// <summary>
	/// Конструктор нулевого либо единичного тензора.
	/// </summary>
	/// <param name="x">Входное число.</param>
	public STensor3D (System.Double x)
	{
		// All six components, off-diagonal ones included, get x, so x = 1 gives a tensor of ones,
		// not Identity.
		X11 = x;

		X21 = x;
		X22 = x;

		X31 = x;
		X32 = x;
		X33 = x;
	}
	/// <summary>
	///  Конструктор тензора по компонентам.
	/// </summary>
	/// <param name="x11">Диагональный компонент 11.<para/>Номер строки: 1.<para/>Номер колонны: 1.</param>
	/// <param name="x21">Недиагональный компонент 21.<para/>Номер строки: 2.<para/>Номер колонны: 1.</param>
	/// <param name="x22">Диагональный компонент 22.<para/>Номер строки: 2.<para/>Номер колонны: 2.</param>
	/// <param name="x31">Недиагональный компонент 31.<para/>Номер строки: 3.<para/>Номер колонны: 1.</param>
	/// <param name="x32">Недиагональный компонент 32.<para/>Номер строки: 3.<para/>Номер колонны: 2.</param>
	/// <param name="x33">Диагональный компонент 33.<para/>Номер строки: 3.<para/>Номер колонны: 3.</param>
	public STensor3D (double x11, double x21, double x22,
	                  double x31, double x32, double x33)
	{
		X11 = x11;
		X21 = x21;
		X22 = x22;
		X31 = x31;
		X32 = x32;
		X33 = x33;
	}

	/// <summary>
	/// Получить строку.
	/// <para/> <paramref name="index"/> = 1 - получить первую строку: [ X11 : X21 : X31 ].
	/// <para/> <paramref name="index"/> = 2 - получить вторую строку: [ X21 : X22 : X32 ].
	/// <para/> <paramref name="index"/> = 3 - получить третью строку: [ X31 : X32 : X33 ].
	/// </summary>
	/// <param name="index">Индекс строки.</param>
	public Vector3D GetRow (System.Int32 index)
	{
		// Only the lower triangle is stored, so row i and column i are the same vector and GetRow
		// equals GetColumn. Indices are 1-based; any other value throws.
		switch (index)
		{
		case 1:
			return new Vector3D (X11, X21, X31);

		case 2:
			return new Vector3D (X21, X22, X32);

		case 3:
			return new Vector3D (X31, X32, X33);

		default:
			throw new System.Exception ("Tensor row index is out of range.");
		}
	}
	/// <summary>
	/// Задать строку.
	/// <para/> <paramref name="index"/> = 1 - задать первую строку: [ X11 : X21 : X31 ].
	/// <para/> <paramref name="index"/> = 2 - задать вторую строку: [ X21 : X22 : X32 ].
	/// <para/> <paramref name="index"/> = 3 - задать третью строку: [ X31 : X32 : X33 ].
	/// </summary>
	/// <param name="index">Индекс строки.</param>
	public void SetRow (System.Int32 index, Vector3D Value)
	{
		// Off-diagonal fields are shared between rows. Setting row 1 writes X21 and X31, which are
		// also the first entries of rows 2 and 3. After several SetRow calls, the last write of a
		// shared field wins.
		switch (index)
		{
		case 1:
			X11 = Value.X1; X21 = Value.X2; X31 = Value.X3;
			break;

		case 2:
			X21 = Value.X1; X22 = Value.X2; X32 = Value.X3;
			break;

		case 3:
			X31 = Value.X1; X32 = Value.X2; X33 = Value.X3;
			break;

		default:
			throw new System.Exception ("Tensor row index is out of range.");
		}
	}

	/// <summary>
	/// Получить колонну.
	/// <para/> <paramref name="index"/> = 1 - получить первую колонну: [ X11 : X21 : X31 ].
	/// <para/> <paramref name="index"/> = 2 - получить вторую колонну: [ X21 : X22 : X32 ].
	/// <para/> <paramref name="index"/> = 3 - получить третью колонну: [ X31 : X32 : X33 ].
	/// </summary>
	/// <param name="index">Индекс колонны.</param>
	public Vector3D GetColumn (System.Int32 index)
	{
		switch (index)
		{
		case 1:
			return new Vector3D (X11, X21, X31);

		case 2:
			return new Vector3D (X21, X22, X32);

		case 3:
			return new Vector3D (X31, X32, X33);

		default:
			throw new System.Exception ("Tensor column index is out of range.");
		}
	}
	/// <summary>
	/// Задать колонну.
	/// <para/> <paramref name="index"/> = 1 - задать первую колонну: [ X11 : X21 : X31 ].
	/// <para/> <paramref name="index"/> = 2 - задать вторую колонну: [ X21 : X22 : X32 ].
	/// <para/> <paramref name="index"/> = 3 - задать третью колонну: [ X31 : X32 : X33 ].
	/// </summary>
	/// <param name="index">Индекс колонны.</param>
	public void SetColumn (System.Int32 index, Vector3D Value)
	{
		// These are the same writes as SetRow, since a column equals the row with the same index.
		switch (index)
		{
		case 1:
			X11 = Value.X1; X21 = Value.X2; X31 = Value.X3;
			break;

		case 2:
			X21 = Value.X1; X22 = Value.X2; X32 = Value.X3;
			break;

		case 3:
			X31 = Value.X1; X32 = Value.X2; X33 = Value.X3;
			break;

		default:
			throw new System.Exception ("Tensor column index is out of range.");
		}
	}

	/// <summary>
	/// Компонент тензора с указанным индексом.
	/// </summary>
	/// <param name="index1">Индекс строки [1 .. 3].</param>
	/// <param name="index2">Индекс колонны [1 .. 3].</param>
	public System.Double this [int index1, int index2]
	{
		get
		{
			// [1,2] and [2,1] read the same field X21; likewise 13/31 and 23/32. A bad row index
			// throws before the column is checked. A valid row with a bad column falls through to
			// the column exception.
			switch (index1)
			{
			case 1:
				switch (index2)
				{
				case 1:
					return X11;

				case 2:
					return X21;

				case 3:
					return X31;
				}

				break;

			case 2:
				switch (index2)
				{
				case 1:
					return X21;

				case 2:
					return X22;

				case 3:
					return X32;
				}

				break;

			case 3:
				switch (index2)
				{
				case 1:
					return X31;

				case 2:
					return X32;

				case 3:
					return X33;
				}

				break;

			default:
				throw new System.Exception ("Tensor row index is out of range.");
			}

			throw new System.Exception ("Tensor column index is out of range.");
		}

		set
		{
			// Setting [1,2] also changes [2,1], since both map to X21.
			switch (index1)
			{
			case 1:
				switch (index2)
				{
				case 1:
					X11 = value;
					return;

				case 2:
					X21 = value;
					return;

				case 3:
					X31 = value;
					return;
				}

				break;

			case 2:
				switch (index2)
				{
				case 1:
					X21 = value;
					return;

				case 2:
					X22 = value;
					return;

				case 3:
					X32 = value;
					return;
				}

				break;

			case 3:
				switch (index2)
				{
				case 1:
					X31 = value;
					return;

				case 2:
					X32 = value;
					return;

				case 3:
					X33 = value;
					return;
				}

				break;

			default:
				throw new System.Exception ("Tensor row index is out of range.");
			}

			throw new System.Exception ("Tensor column index is out of range.");
		}
	}

	/// <summary>
	/// Инвариант 1: сумма диагональных компонентов тензора.
	/// </summary>
	public double Invariant1 ()
	{
		return X11 + X22 + X33;
	}
	/// <summary>
	/// Инвариант 2.
	/// </summary>
	public double Invariant2 ()
	{
		// This is the sum of the three principal 2×2 minors; Identity gives 3.
		return X11 * X22 - X21 * X21 + (X11 * X33 - X31 * X31) + (X22 * X33 - X32 * X32);
	}
	/// <summary>
	/// Инвариант 3 (детерминант).
	/// </summary>
	public double Invariant3 ()
	{
		// Determinant of the symmetric matrix. The term X21·X32·X31 appears twice because the two
		// cyclic off-diagonal products are equal. Identity gives 1, and diag(3, 2, 1) gives 6.
		return X11 * X22 * X33 + X21 * X32 * X31 + X21 * X32 * X31 - X31 * X22 * X31 - X11 * X32 * X32 - X21 * X21 * X33;
	}

	/// <summary>
	/// Масштабировать тензор.
	/// </summary>
	/// <param name="r">Скалярный параметр масштабирования.</param>
	public void Scale (double r)
	{
		// This mutates the value in place. Called on a readonly field such as Identity, it acts on
		// a defensive copy and the field stays unchanged.
		X11 *= r;
		X21 *= r;
		X22 *= r;
		X31 *= r;
		X32 *= r;
		X33 *= r;
	}

	/// <summary>
	/// Сделать тензор диагональным.
	/// </summary>
	public void MakeDiagonal ()
	{
		// Diagonal values are kept as they are. This only drops the off-diagonal part; it does not
		// rotate the tensor to principal axes.
		X21 = 0;
		X31 = 0;
		X32 = 0;
	}
	/// <summary>
	/// Проверить на диагональность.
	/// </summary>
	public bool IsDiagonal ()
	{
		// The comparison with zero is exact, so a rounding residue counts as not diagonal.
		return X21 == 0 && X31 == 0 && X32 == 0;
	}

	/// <summary>
	/// Проверить, что тензор нулевой.
	/// </summary>
	public bool IsZero ()
	{
		return X11 == 0 && X21 == 0 && X22 == 0 &&
		       X31 == 0 && X32 == 0 && X33 == 0;
	}
	/// <summary>
	/// Проверить, что тензор бесконечно большой.
	/// </summary>
	public bool IsInfinite ()
	{
		// Returns true when any single component is ±Infinity, not only for the Infinity preset.
		return double.IsInfinity (X11) || double.IsInfinity (X21) || double.IsInfinity (X22) ||
		       double.IsInfinity (X31) || double.IsInfinity (X32) || double.IsInfinity (X33);
	}
	/// <summary>
	/// Проверить, что тензор неопределенный.
	/// </summary>
	public bool IsNaN ()
	{
		return double.IsNaN (X11) || double.IsNaN (X21) || double.IsNaN (X22) ||
		       double.IsNaN (X31) || double.IsNaN (X32) || double.IsNaN (X33);
	}

	/// <summary>
	/// Обратный тензор.
	/// </summary>
	/// <param name="inverse">Обратный тензор (назначается при успешном выполнении метода).</param>
	public bool Inversed (out STensor3D inverse)
	{
		// An exactly zero determinant is the only failure, and then inverse stays NaN. A nearly
		// singular tensor returns true with very large components.
		double det = Invariant3 ();
		inverse = STensor3D.NaN;

		if (det == 0)
		{
			return false;
		}

		Vector3D sol;

		// Column k of the inverse solves this·x = e_k by Cramer's rule, reusing the determinant
		// already computed.
		if (!SolveVectorSystem (det, this, Vector3D.Ort1, out sol))
		{
			return false;
		}

		// SetColumn writes shared off-diagonal fields. Column 2 overwrites X21 from column 1, and
		// column 3 overwrites X31 and X32. For a symmetric inverse these values agree up to
		// rounding.
		inverse.SetColumn (1, sol);

		if (!SolveVectorSystem (det, this, Vector3D.Ort2, out sol))
		{
			return false;
		}

		inverse.SetColumn (2, sol);

		if (!SolveVectorSystem (det, this, Vector3D.Ort3, out sol))
		{
			return false;
		}

		inverse.SetColumn (3, sol);

		return true;
	}

	/// <summary>
	/// Симметрическое тензорное произведение.
	/// </summary>
	/// <param name="t1">Первый тензор.</param>
	/// <param name="t2">Второй тензор.</param>
	/// <returns></returns>
	public static STensor3D SymmetricProduct (STensor3D t1, STensor3D t2)
	{
		STensor3D tres;

		// Only the lower-triangle entries of t1·t2 are kept. That product is symmetric only when
		// t1 and t2 commute, as powers of one tensor do; otherwise the upper half is lost.
		tres.X11 = t1.X11 * t2.X11 + t1.X21 * t2.X21 + t1.X31 * t2.X31;
		tres.X21 = t1.X21 * t2.X11 + t1.X22 * t2.X21 + t1.X32 * t2.X31;
		tres.X22 = t1.X21 * t2.X21 + t1.X22 * t2.X22 + t1.X32 * t2.X32;
		tres.X31 = t1.X31 * t2.X11 + t1.X32 * t2.X21 + t1.X33 * t2.X31;
		tres.X32 = t1.X31 * t2.X21 + t1.X32 * t2.X22 + t1.X33 * t2.X32;
		tres.X33 = t1.X31 * t2.X31 + t1.X32 * t2.X32 + t1.X33 * t2.X33;

		return tres;
	}
	/// <summary>
	/// Возвести тензор в степень.
	/// </summary>
	/// <param name="n">Показатель степени.<para/>n -  положительное число - возведение тензора в степень n.<para/>n -  нуль - возращается единичный тензор.<para/>n -  отрицательное число - возведение обратного тензора в степень n.</param>
	public STensor3D Power (System.Int32 n)
	{
		// n = 0 yields Identity even for a singular tensor. For n < 0 the |n|-th power is built
		// first and then inverted, so n = -2 returns the inverse of t·t, or NaN when that power is
		// singular. n = int.MinValue makes Math.Abs throw OverflowException.
		STensor3D res = Identity;

		if (n != 0)
		{
			System.Int32 abs = System.Math.Abs (n);

			for (System.Int32 i = 1; i <= abs; i++)
			{
				// Each step is one product, so the cost is linear in |n|. res and this commute,
				// which keeps SymmetricProduct exact.
				res = STensor3D.SymmetricProduct (res, this);
			}

			if (n < 0)
			{
				STensor3D temp;

				if (res.Inversed (out temp))
				{
					res = temp;
				}
				else
				{
					res = STensor3D.NaN;
				}
			}
		}

		return res;
	}

	/// <summary>
	/// Сравнить тензоры на равенство.
	/// </summary>
	/// <param name="t1">Первый тензор.</param>
	/// <param name="t2">Второй тензор.</param>
	public static bool operator == (STensor3D t1, STensor3D t2)
	{
		// This is an exact component comparison, whereas Equals allows a difference of up to
		// Tensor3D.TensorPrecision per component. Two tensors can therefore be Equals but not ==.
		// Any NaN component makes == false.
		return t1.X11 == t2.X11 && t1.X21 == t2.X21 && t1.X22 == t2.X22 &&
		       t1.X31 == t2.X31 && t1.X32 == t2.X32 && t1.X33 == t2.X33;
	}
	/// <summary>
	/// Сравнить тензоры на неравенство.
	/// </summary>
	/// <param name="t1">Первый тензор.</param>
	/// <param name="t2">Второй тензор.</param>
	public static bool operator != (STensor3D t1, STensor3D t2)
	{
		return !(t1 == t2);
	}
	/// <summary>
	/// Сравнить тензор с объектом.
	/// </summary>
	/// <param name="obj">Объект для сравнения.</param>
	public override bool Equals (object obj)
	{
		if (obj == null || !(obj is STensor3D))
			return false;

		STensor3D t = (STensor3D)obj;

		// The tolerance is checked per component; a NaN in either tensor makes the result false.
		return System.Math.Abs (X11 - t.X11) <= Tensor3D.TensorPrecision &&
		       System.Math.Abs (X21 - t.X21) <= Tensor3D.TensorPrecision &&
		       System.Math.Abs (X22 - t.X22) <= Tensor3D.TensorPrecision &&
		       System.Math.Abs (X31 - t.X31) <= Tensor3D.TensorPrecision &&
		       System.Math.Abs (X32 - t.X32) <= Tensor3D.TensorPrecision &&
		       System.Math.Abs (X33 - t.X33) <= Tensor3D.TensorPrecision;
	}
	/// <summary>
	/// Поучить HashCode тензора.
	/// </summary>
	public override int GetHashCode ()
	{
		return X11.GetHashCode () | X22.GetHashCode () | X33.GetHashCode () | X21.GetHashCode () | X31.GetHashCode () | X32.GetHashCode ();
	}

	/// <summary>
	/// Сложить два тензора.
	/// </summary>
	/// <param name="t1">Первый тензор.</param>
	/// <param name="t2">Второй тензор.</param>
	public static STensor3D operator + (STensor3D t1, STensor3D t2)
	{
		STensor3D res;

		res.X11 = t1.X11 + t2.X11;
		res.X21 = t1.X21 + t2.X21;
		res.X22 = t1.X22 + t2.X22;
		res.X31 = t1.X31 + t2.X31;
		res.X32 = t1.X32 + t2.X32;
		res.X33 = t1.X33 + t2.X33;

		return res;
	}
	/// <summary>
	/// Вычесть один тензор из другого.
	/// </summary>
	/// <param name="t1">Первый тензор.</param>
	/// <param name="t2">Второй тензор.</param>
	public static STensor3D operator - (STensor3D t1, STensor3D t2)
	{
		STensor3D res;

		res.X11 = t1.X11 - t2.X11;
		res.X21 = t1.X21 - t2.X21;
		res.X22 = t1.X22 - t2.X22;
		res.X31 = t1.X31 - t2.X31;
		res.X32 = t1.X32 - t2.X32;
		res.X33 = t1.X33 - t2.X33;

		return res;
	}
	/// <summary>
	/// Найти противоположный тензор.
	/// </summary>
	/// <param name="t">Тензор.</param>
	public static STensor3D operator - (STensor3D t)
	{
		STensor3D res;

		res.X11 = -t.X11;
		res.X21 = -t.X21;
		res.X22 = -t.X22;
		res.X31 = -t.X31;
		res.X32 = -t.X32;
		res.X33 = -t.X33;

		return res;
	}

	/// <summary>
	/// Умножить тензор на скалярное число.
	/// </summary>
	/// <param name="t">Тензор.</param>
	/// <param name="x">Скалярное число.</param>
	public static STensor3D operator * (STensor3D t, double x)
	{
		STensor3D res;

		res.X11 = t.X11 * x;
		res.X21 = t.X21 * x;
		res.X22 = t.X22 * x;
		res.X31 = t.X31 * x;
		res.X32 = t.X32 * x;
		res.X33 = t.X33 * x;

		return res;
	}
	/// <summary>
	/// Умножить скалярное число на тензор.
	/// </summary>
	/// <param name="x">Скалярное число.</param>
	/// <param name="t">Тензор.</param>
	public static STensor3D operator * (double x, STensor3D t)
	{
		STensor3D res;

		res.X11 = t.X11 * x;
		res.X21 = t.X21 * x;
		res.X22 = t.X22 * x;
		res.X31 = t.X31 * x;
		res.X32 = t.X32 * x;
		res.X33 = t.X33 * x;

		return res;
	}
	/// <summary>
	/// Поделить тензор на скалярное число.
	/// </summary>
	/// <param name="t">Тензор.</param>
	/// <param name="x">Скалярное число.</param>
	public static STensor3D operator / (STensor3D t, double x)
	{
		STensor3D res;

		// Multiplies by the reciprocal. x = 0 gives ±Infinity for nonzero components and NaN for
		// zero ones.
		double fx1 = 1 / x;

		res.X11 = t.X11 * fx1;
		res.X21 = t.X21 * fx1;
		res.X22 = t.X22 * fx1;
		res.X31 = t.X31 * fx1;
		res.X32 = t.X32 * fx1;
		res.X33 = t.X33 * fx1;

		return res;
	}
	/// <summary>
	/// Поделить скалярное число на тензор.
	/// </summary>
	/// <param name="x">Скалярное число.</param>
	/// <param name="t">Тензор.</param>
	public static STensor3D operator / (double x, STensor3D t)
	{
		STensor3D res, temp;

		// Returns x times the inverse, or NaN when the tensor is singular.
		if (t.Inversed (out temp))
		{
			res = x * temp;
		}
		else
		{
			res = NaN;
		}

		return res;
	}

	/// <summary>
	/// Поделить вектор на тензор.
	/// </summary>
	/// <param name="v">Вектор.</param>
	/// <param name="t">Тензор.</param>
	public static Vector3D operator / (Vector3D v, STensor3D t)
	{
		Vector3D res;
		STensor3D temp;

		if (t.Inversed (out temp))
		{
			// Row-vector product with the inverse; by symmetry it equals the inverse times v.
			res = v * temp;
		}
		else
		{
			res = Vector3D.NaN;
		}

		return res;
	}
	/// <summary>
	/// Поделить тензор на тензор.
	/// </summary>
	/// <param name="t1">Первый тензор.</param>
	/// <param name="t2">Второй тензор.</param>
	public static Tensor3D operator / (STensor3D t1, STensor3D t2)
	{
		Tensor3D res;
		STensor3D temp;

		if (t2.Inversed (out temp))
		{
			// Computes t1 times the inverse of t2, in that order. The result is generally not
			// symmetric, hence Tensor3D.
			res = t1 * temp;
		}
		else
		{
			res = Tensor3D.NaN;
		}

		return res;
	}
	/// <summary>
	/// Умножить тензор на вектор.
	/// </summary>
	/// <param name="t">Тензор.</param>
	/// <param name="v">Вектор.</param>
	public static Vector3D operator * (STensor3D t, Vector3D v)
	{
		// Because the tensor is symmetric, t*v and v*t give the same vector.
		return new Vector3D (t.X11 * v.X1 + t.X21 * v.X2 + t.X31 * v.X3,
		                     t.X21 * v.X1 + t.X22 * v.X2 + t.X32 * v.X3,
		                     t.X31 * v.X1 + t.X32 * v.X2 + t.X33 * v.X3);
	}
	/// <summary>
	/// Умножить вектор на тензор.
	/// </summary>
	/// <param name="v">Вектор.</param>
	/// <param name="t">Тензор.</param>
	public static Vector3D operator * (Vector3D v, STensor3D t)
	{
		return new Vector3D (v.X1 * t.X11 + v.X2 * t.X21 + v.X3 * t.X31,
		                     v.X1 * t.X21 + v.X2 * t.X22 + v.X3 * t.X32,
		                     v.X1 * t.X31 + v.X2 * t.X32 + v.X3 * t.X33);
	}
	/// <summary>
	/// Умножить тензор на тензор.
	/// </summary>
	/// <param name="t1">Первый тензор.</param>
	/// <param name="t2">Второй тензор.</param>
	public static Tensor3D operator * (STensor3D t1, STensor3D t2)
	{
		Tensor3D tres;

		// The result is a full Tensor3D because the product of two symmetric tensors is symmetric
		// only when they commute.
		tres.X11 = t1.X11 * t2.X11 + t1.X21 * t2.X21 + t1.X31 * t2.X31;
		tres.X12 = t1.X11 * t2.X21 + t1.X21 * t2.X22 + t1.X31 * t2.X32;
		tres.X13 = t1.X11 * t2.X31 + t1.X21 * t2.X32 + t1.X31 * t2.X33;
		tres.X21 = t1.X21 * t2.X11 + t1.X22 * t2.X21 + t1.X32 * t2.X31;
		tres.X22 = t1.X21 * t2.X21 + t1.X22 * t2.X22 + t1.X32 * t2.X32;
		tres.X23 = t1.X21 * t2.X31 + t1.X22 * t2.X32 + t1.X32 * t2.X33;
		tres.X31 = t1.X31 * t2.X11 + t1.X32 * t2.X21 + t1.X33 * t2.X31;
		tres.X32 = t1.X31 * t2.X21 + t1.X32 * t2.X22 + t1.X33 * t2.X32;
		tres.X33 = t1.X31 * t2.X31 + t1.X32 * t2.X32 + t1.X33 * t2.X33;

		return tres;
	}

	/// <summary>
	/// Умножить компоненты тензоров.
	/// </summary>
	public static STensor3D MultiplyComponents (STensor3D t1, STensor3D t2)
	{
		STensor3D res;

		res.X11 = t1.X11 * t2.X11;
		res.X21 = t1.X21 * t2.X21;
		res.X22 = t1.X22 * t2.X22;
		res.X31 = t1.X31 * t2.X31;
		res.X32 = t1.X32 * t2.X32;
		res.X33 = t1.X33 * t2.X33;

		return res;
	}
	/// <summary>
	/// Поделить компоненты тензоров.
	/// </summary>
	public static STensor3D DivideComponents (STensor3D t1, STensor3D t2)
	{
		STensor3D res;

		// Plain IEEE division per component. Dividing Identity by Identity gives ones on the
		// diagonal and NaN (0/0) off it.
		res.X11 = t1.X11 / t2.X11;
		res.X21 = t1.X21 / t2.X21;
		res.X22 = t1.X22 / t2.X22;
		res.X31 = t1.X31 / t2.X31;
		res.X32 = t1.X32 / t2.X32;
		res.X33 = t1.X33 / t2.X33;

		return res;
	}

	/// <summary>
	/// Линейная интерполяция тензоров.
	/// </summary>
	/// <param name="t1">Первый тензор.</param>
	/// <param name="t2">Второй тензор.</param>
	/// <param name="f">Интерполяционный коэффициент [0 : 1].</param>
	public static STensor3D Interpolate (STensor3D t1, STensor3D t2, double f)
	{
		// f outside [0, 1] extrapolates; f = 0.25 gives 0.75·t1 + 0.25·t2.
		return t1 * (1 - f) + t2 * f;
	}

	/// <summary>
	/// Решить систему линейных уравнений.
	/// </summary>
	/// <param name="det">Инвариант 3 тензора.</param>
	/// <param name="a">Тензор.</param>
	/// <param name="b">Вектор.</param>
	/// <param name="x">Решение системы.</param>
	public static bool SolveVectorSystem (double det, STensor3D a, Vector3D b, out Vector3D x)
	{
		// det must be a.Invariant3(); any other value scales the solution. By Cramer's rule, each
		// unknown is the determinant with one column replaced by b, divided by det. Example: a =
		// 2·Identity, b = (2, 4, 6), det = 8, x = (1, 2, 3).
		x = Vector3D.NaN;

		if (det == 0)
		{
			return false;
		}

		// The copy is a full Tensor3D because SetColumn on a symmetric tensor would also change
		// the matching row and break Cramer's rule.
		Tensor3D temp = (Tensor3D)a;

		temp.SetColumn (1, b);

		double d = temp.Invariant3 ();

		x.X1 = d / det;

		temp = (Tensor3D)a;

		temp.SetColumn (2, b);

		d = temp.Invariant3 ();

		x.X2 = d / det;

		temp = (Tensor3D)a;

		temp.SetColumn (3, b);

		d = temp.Invariant3 ();

		x.X3 = d / det;

		return true;
	}
	/// <summary>
	/// Решить систему линейных уравнений.
	/// </summary>
	/// <param name="a">Тензор.</param>
	/// <param name="b">Вектор.</param>
	/// <param name="x">Решение системы.</param>
	public static bool SolveVectorSystem (STensor3D a, Vector3D b, out Vector3D x)
	{
		x = Vector3D.NaN;

		// This overload computes det itself. The only failure is an exactly zero determinant, with
		// x left NaN.
		double det = a.Invariant3 ();

		if (det == 0)
		{
			return false;
		}

		Tensor3D temp = (Tensor3D)a;

		temp.SetColumn (1, b);

		double d = temp.Invariant3 ();

		x.X1 = d / det;

		temp = (Tensor3D)a;

		temp.SetColumn (2, b);

		d = temp.Invariant3 ();

		x.X2 = d / det;

		temp = (Tensor3D)a;

		temp.SetColumn (3, b);

		d = temp.Invariant3 ();

		x.X3 = d / det;

		return true;
	}

	/// <summary>
	/// Главное направление симетрического тензора.
	/// </summary>
	/// <param name="t">Тензор.</param>
	/// <param name="v">Собственное значение тензора.</param>
	/// <param name="n">Результат: главное направление.</param>
	public static bool PrincipalDirection (STensor3D t, double v, out Vector3D n)
	{
		bool b;

		STensor3D f = t;

		// f = t - v·I; a principal direction n solves f·n = 0.
		f.X11 -= v;
		f.X22 -= v;
		f.X33 -= v;

		double a, c;

		// The first group fixes n.X1 = 1 and solves two of the three equations for X2 and X3. Row
		// pairs 1-2, 2-3 and 1-3 are tried in turn, and the first solvable pair wins by
		// short-circuit. Later groups fix X2, then X3, and run only if every pair before them
		// fails.
		if	(Functions.SolveLinearSystem2 (f.X21, f.X31, f.X22, f.X32, -f.X11, -f.X21, out a, out c) ||
			Functions.SolveLinearSystem2 (f.X22, f.X32, f.X32, f.X33, -f.X21, -f.X31, out a, out c) ||
			Functions.SolveLinearSystem2 (f.X21, f.X31, f.X32, f.X33, -f.X11, -f.X31, out a, out c))
		{
			b = true;

			n.X1 = 1;
			n.X2 = a;
			n.X3 = c;
		}
		else if	(Functions.SolveLinearSystem2 (f.X11, f.X31, f.X21, f.X32, -f.X21, -f.X22, out a, out c) ||
				Functions.SolveLinearSystem2 (f.X21, f.X32, f.X31, f.X33, -f.X22, -f.X32, out a, out c) ||
				Functions.SolveLinearSystem2 (f.X11, f.X31, f.X31, f.X33, -f.X21, -f.X32, out a, out c))
		{
			b = true;

			n.X1 = a;
			n.X2 = 1;
			n.X3 = c;
		}
		else if	(Functions.SolveLinearSystem2 (f.X11, f.X21, f.X21, f.X22, -f.X31, -f.X32, out a, out c) ||
				Functions.SolveLinearSystem2 (f.X21, f.X22, f.X31, f.X32, -f.X32, -f.X33, out a, out c) ||
				Functions.SolveLinearSystem2 (f.X11, f.X21, f.X31, f.X32, -f.X31, -f.X33, out a, out c))
		{
			b = true;

			n.X1 = a;
			n.X2 = c;
			n.X3 = 1;
		}
		else
		{
			b = false;

			n = Vector3D.NaN;
		}

		if (b)
		{
			// The sign of n follows from which component was fixed to 1; no other sign choice is
			// made.
			n.Normalize ();
		}

		return b;
	}
	/// <summary>
	/// Главные значения, направления симетрического тензора.
	/// </summary>
	/// <param name="t">Тензор.</param>
	/// <param name="precision">Критерий сравнения значений главной диагонали с нулем.</param>
	/// <param name="values">Результат: главные значения тензора в виде линейного тензора.</param>
	/// <param name="n1">Результат: главное направление 1.</param>
	/// <param name="n2">Результат: главное направление 2.</param>
	/// <param name="n3">Результат: главное направление 3.</param>
	/// <param name="n12">Результат: медианное направление 1 - 2.</param>
	/// <param name="n13">Результат: медианное направление 1 - 3.</param>
	/// <param name="n23">Результат: медианное направление 2 - 3.</param>
	public static bool PrincipalValues (STensor3D t, double precision,
	                                    out STensor3D values,
	                                    out Vector3D n1, out Vector3D n2, out Vector3D n3,
	                                    out Vector3D n12, out Vector3D n13, out Vector3D n23)
	{
		values = STensor3D.Zero;

		bool b;

		double i1 = t.Invariant1 (), i2 = t.Invariant2 (), i3 = t.Invariant3 (), v1, v2, v3;

		// Characteristic equation λ³ − I1·λ² + I2·λ − I3 = 0, whose roots are the principal
		// values. For diag(3, 2, 1): I1 = 6, I2 = 11, I3 = 6, roots 1, 2, 3.
		b = Functions.SolveCubicEquation (1, -i1, i2, -i3, precision, out v1, out v2, out v3);

		if (b)
		{
			Functions.Sort3 (ref v1, ref v2, ref v3);

			values.X11 = v1;
			values.X22 = v2;
			values.X33 = v3;

			// A failed direction clears b, but the remaining directions and outputs are still
			// filled; the failed direction is NaN.
			if (!PrincipalDirection (t, v1, out n1))
			{
				b = false;
			}

			if (!PrincipalDirection (t, v2, out n2))
			{
				b = false;
			}

			if (!PrincipalDirection (t, v3, out n3))
			{
				b = false;
			}

			// The off-diagonals hold half differences of the principal values; with v1 = 3, v2 =
			// 2, v3 = 1 they are 0.5, −1 and 0.5.
			values.X21 = 0.5 * (v1 - v2);
			values.X31 = 0.5 * (v3 - v1);
			values.X32 = 0.5 * (v2 - v3);

			// These are bisectors of pairs of principal directions, so they depend on the signs
			// PrincipalDirection produced.
			n12 = n1 + n2; n12.Normalize ();
			n13 = n1 + n3; n13.Normalize ();
			n23 = n2 + n3; n23.Normalize ();
		}
		else
		{
			// No roots were found: values are NaN, the directions fall back to the coordinate axes
			// and the bisectors to zero.
			values = STensor3D.NaN;

			n1 = Vector3D.Ort1;
			n2 = Vector3D.Ort2;
			n3 = Vector3D.Ort3;

			n12 = Vector3D.Zero;
			n13 = Vector3D.Zero;
			n23 = Vector3D.Zero;
		}

		return b;
	}

	/// <summary>
	/// Явное преобразование симетрического тензора в обычный тензор.
	/// </summary>
	/// <param name="t">Симетрический тензор.</param>
	public static explicit operator Tensor3D (STensor3D t)
	{
		Tensor3D res;

		// X21, X31 and X32 each fill two mirrored positions.
		res.X11 = t.X11; res.X12 = t.X21; res.X13 = t.X31;
		res.X21 = t.X21; res.X22 = t.X22; res.X23 = t.X32;
		res.X31 = t.X31; res.X32 = t.X32; res.X33 = t.X33;

		return res;
	}
	/// <summary>
	/// Явное преобразование обычного тензора в симетрический тензор.
	/// </summary>
	/// <param name="t">Обычный тензор.</param>
	public static explicit operator STensor3D (Tensor3D t)
	{
		// Only the lower triangle is copied, so without this check the upper half would be dropped
		// unnoticed. Failure throws System.Exception.
		if (!t.IsSymmetric ())
		{
			throw new System.Exception ("Tensor is not symmetric and cannot be explicitely converted.");
		}

		STensor3D res;

		res.X11 = t.X11;
		res.X21 = t.X21;
		res.X22 = t.X22;
		res.X31 = t.X31;
		res.X32 = t.X32;
		res.X33 = t.X33;

		return res;
	}

	/// <summary>
	/// Сравнить тензоры на равенство.
	/// </summary>
	/// <param name="t1">Первый тензор.</param>
	/// <param name="t2">Второй тензор.</param>
	public static bool operator == (Tensor3D t1, STensor3D t2)
	{
		// All nine positions are compared exactly. Each shared field of t2 is checked against both
		// mirrored entries of t1, so a non-symmetric t1 is never equal.
		return t1.X11 == t2.X11 && t1.X12 == t2.X21 && t1.X13 == t2.X31 &&
		                           t1.X21 == t2.X21 && t1.X22 == t2.X22 &&
		                                               t1.X23 == t2.X32 &&
		                                                          t1.X31 == t2.X31 &&
		                                                          t1.X32 == t2.X32 &&
		                                                          t1.X33 == t2.X33;
	}
	/// <summary>
	/// Сравнить тензоры на неравенство.
	/// </summary>
	/// <param name="t1">Первый тензор.</param>
	/// <param name="t2">Второй тензор.</param>
	public static bool operator != (Tensor3D t1, STensor3D t2)
	{
		return !(t1 == t2);
	}
	/// <summary>
	/// Сравнить тензоры на равенство.
	/// </summary>
	/// <param name="t1">Первый тензор.</param>
	/// <param name="t2">Второй тензор.</param>
	public static bool operator == (STensor3D t1, Tensor3D t2)
	{
		return t1.X11 == t2.X11 && t1.X21 == t2.X12 && t1.X31 == t2.X13 &&
		                           t1.X21 == t2.X21 && t1.X22 == t2.X22 &&
		                                               t1.X32 == t2.X23 &&
		                                                          t1.X31 == t2.X31 &&
		                                                          t1.X32 == t2.X32 &&
		                                                          t1.X33 == t2.X33;
	}
	/// <summary>
	/// Сравнить тензоры на неравенство.
	/// </summary>
	/// <param name="t1">Первый тензор.</param>
	/// <param name="t2">Второй тензор.</param>
	public static bool operator != (STensor3D t1, Tensor3D t2)
	{
		return !(t1 == t2);
	}
	/// <summary>
	/// Сравнить тензоры на равенство.
	/// </summary>
	/// <param name="t1">Первый тензор.</param>
	/// <param name="t2">Второй тензор.</param>
	public static bool Equal (STensor3D t1, Tensor3D t2)
	{
		// Tolerance version of the mixed ==, using Tensor3D.TensorPrecision per position.
		return System.Math.Abs (t1.X11 - t2.X11) <= Tensor3D.TensorPrecision &&
		       System.Math.Abs (t1.X21 - t2.X12) <= Tensor3D.TensorPrecision &&
		       System.Math.Abs (t1.X31 - t2.X13) <= Tensor3D.TensorPrecision &&
		       System.Math.Abs (t1.X21 - t2.X21) <= Tensor3D.TensorPrecision &&
		       System.Math.Abs (t1.X22 - t2.X22) <= Tensor3D.TensorPrecision &&
		       System.Math.Abs (t1.X32 - t2.X23) <= Tensor3D.TensorPrecision &&
		       System.Math.Abs (t1.X31 - t2.X31) <= Tensor3D.TensorPrecision &&
		       System.Math.Abs (t1.X32 - t2.X32) <= Tensor3D.TensorPrecision &&
		       System.Math.Abs (t1.X33 - t2.X33) <= Tensor3D.TensorPrecision;
	}

	/// <summary>
	/// Сложить два тензора.
	/// </summary>
	/// <param name="t1">Первый тензор.</param>
	/// <param name="t2">Второй тензор.</param>
	public static Tensor3D operator + (Tensor3D t1, STensor3D t2)
	{
		Tensor3D res;

		// X21, X31 and X32 of the symmetric operand are used in both mirrored positions.
		res.X11 = t1.X11 + t2.X11; res.X12 = t1.X12 + t2.X21; res.X13 = t1.X13 + t2.X31;
		res.X21 = t1.X21 + t2.X21; res.X22 = t1.X22 + t2.X22; res.X23 = t1.X23 + t2.X32;
		res.X31 = t1.X31 + t2.X31; res.X32 = t1.X32 + t2.X32; res.X33 = t1.X33 + t2.X33;

		return res;
	}
	/// <summary>
	/// Сложить два тензора.
	/// </summary>
	/// <param name="t1">Первый тензор.</param>
	/// <param name="t2">Второй тензор.</param>
	public static Tensor3D operator + (STensor3D t1, Tensor3D t2)
	{
		Tensor3D res;

		res.X11 = t1.X11 + t2.X11; res.X12 = t1.X21 + t2.X12; res.X13 = t1.X31 + t2.X13;
		res.X21 = t1.X21 + t2.X21; res.X22 = t1.X22 + t2.X22; res.X23 = t1.X32 + t2.X23;
		res.X31 = t1.X31 + t2.X31; res.X32 = t1.X32 + t2.X32; res.X33 = t1.X33 + t2.X33;

		return res;
	}
	/// <summary>
	/// Вычесть один тензор из другого.
	/// </summary>
	/// <param name="t1">Первый тензор.</param>
	/// <param name="t2">Второй тензор.</param>
	public static Tensor3D operator - (Tensor3D t1, STensor3D t2)
	{
		Tensor3D res;

		res.X11 = t1.X11 - t2.X11; res.X12 = t1.X12 - t2.X21; res.X13 = t1.X13 - t2.X31;
		res.X21 = t1.X21 - t2.X21; res.X22 = t1.X22 - t2.X22; res.X23 = t1.X23 - t2.X32;
		res.X31 = t1.X31 - t2.X31; res.X32 = t1.X32 - t2.X32; res.X33 = t1.X33 - t2.X33;

		return res;
	}
	/// <summary>
	/// Вычесть один тензор из другого.
	/// </summary>
	/// <param name="t1">Первый тензор.</param>
	/// <param name="t2">Второй тензор.</param>
	public static Tensor3D operator - (STensor3D t1, Tensor3D t2)
	{
		Tensor3D res;

		res.X11 = t1.X11 - t2.X11; res.X12 = t1.X21 - t2.X12; res.X13 = t1.X31 - t2.X13;
		res.X21 = t1.X21 - t2.X21; res.X22 = t1.X22 - t2.X22; res.X23 = t1.X32 - t2.X23;
		res.X31 = t1.X31 - t2.X31; res.X32 = t1.X32 - t2.X32; res.X33 = t1.X33 - t2.X33;

		return res;
	}

	/// <summary>
	/// Умножить тензоры друг на друга.
	/// </summary>
	/// <param name="t1">Первый тензор.</param>
	/// <param name="t2">Второй тензор.</param>
	public static Tensor3D operator * (STensor3D t1, Tensor3D t2)
	{
		Tensor3D tres;

		tres.X11 = t1.X11 * t2.X11 + t1.X21 * t2.X21 + t1.X31 * t2.X31;
		tres.X12 = t1.X11 * t2.X12 + t1.X21 * t2.X22 + t1.X31 * t2.X32;
		tres.X13 = t1.X11 * t2.X13 + t1.X21 * t2.X23 + t1.X31 * t2.X33;
		tres.X21 = t1.X21 * t2.X11 + t1.X22 * t2.X21 + t1.X32 * t2.X31;
		tres.X22 = t1.X21 * t2.X12 + t1.X22 * t2.X22 + t1.X32 * t2.X32;
		tres.X23 = t1.X21 * t2.X13 + t1.X22 * t2.X23 + t1.X32 * t2.X33;
		tres.X31 = t1.X31 * t2.X11 + t1.X32 * t2.X21 + t1.X33 * t2.X31;
		tres.X32 = t1.X31 * t2.X12 + t1.X32 * t2.X22 + t1.X33 * t2.X32;
		tres.X33 = t1.X31 * t2.X13 + t1.X32 * t2.X23 + t1.X33 * t2.X33;

		return tres;
	}
	/// <summary>
	/// Умножить тензоры друг на друга.
	/// </summary>
	/// <param name="t1">Первый тензор.</param>
	/// <param name="t2">Второй тензор.</param>
	public static Tensor3D operator * (Tensor3D t1, STensor3D t2)
	{
		Tensor3D tres;

		tres.X11 = t1.X11 * t2.X11 + t1.X12 * t2.X21 + t1.X13 * t2.X31;
		tres.X12 = t1.X11 * t2.X21 + t1.X12 * t2.X22 + t1.X13 * t2.X32;
		tres.X13 = t1.X11 * t2.X31 + t1.X12 * t2.X32 + t1.X13 * t2.X33;
		tres.X21 = t1.X21 * t2.X11 + t1.X22 * t2.X21 + t1.X23 * t2.X31;
		tres.X22 = t1.X21 * t2.X21 + t1.X22 * t2.X22 + t1.X23 * t2.X32;
		tres.X23 = t1.X21 * t2.X31 + t1.X22 * t2.X32 + t1.X23 * t2.X33;
		tres.X31 = t1.X31 * t2.X11 + t1.X32 * t2.X21 + t1.X33 * t2.X31;
		tres.X32 = t1.X31 * t2.X21 + t1.X32 * t2.X22 + t1.X33 * t2.X32;
		tres.X33 = t1.X31 * t2.X31 + t1.X32 * t2.X32 + t1.X33 * t2.X33;

		return tres;
	}

	/// <summary>
	/// Поделить тензоры.
	/// </summary>
	/// <param name="t1">Первый тензор.</param>
	/// <param name="t2">Второй тензор.</param>
	public static Tensor3D operator / (STensor3D t1, Tensor3D t2)
	{
		Tensor3D res;

		// Computes t1 times the inverse of t2, in that order; returns NaN when t2 cannot be
		// inverted.
		if (t2.Inversed (out res))
		{
			return t1 * res;
		}
		else
		{
			return Tensor3D.NaN;
		}
	}
	/// <summary>
	/// Поделить тензоры.
	/// </summary>
	/// <param name="t1">Первый тензор.</param>
	/// <param name="t2">Второй тензор.</param>
	public static Tensor3D operator / (Tensor3D t1, STensor3D t2)
	{
		STensor3D res;

		if (t2.Inversed (out res))
		{
			return t1 * res;
		}
		else
		{
			return Tensor3D.NaN;
		}
	}
}
}
