namespace Mathematics.NL
{
/// <summary>
/// Базовый класс системы уравнений для построения поверхностей.
/// </summary>
public abstract class ConstructedSystem : EquationSystem
{
	/// <summary>
	/// The casts pin the base constructor taking Equation[] and Derivative[]; null is passed for
	/// both arrays.
	/// </summary>
	public ConstructedSystem () : base (null, null)
	{
	}
}
}
