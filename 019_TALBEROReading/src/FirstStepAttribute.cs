using System;

namespace TALBERO.Reading
{
	/// <summary>
	/// Атрибут, который обозначает, что данный тип <see cref="FileFormatSelectViewModel" /> Есть первым в цепочки
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
	public sealed class FirstStepAttribute : Attribute
	{
	}
}
