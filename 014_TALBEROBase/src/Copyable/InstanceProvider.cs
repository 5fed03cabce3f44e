using System;

namespace TALBERO.Base.Copyable
{
	/// <summary>
	/// Class providing instances for this gemeric implementation
	/// </summary>
	public abstract class InstanceProvider<T> : IInstanceProvider<T>
	{
		public abstract T CreateTypedCopy(T toBeCopied);

		public Type Provided
		{
			get { return typeof(T); }
		}

		public object CreateCopy(object toBeCopied)
		{
			// The cast throws InvalidCastException when the object is not a T.
			return CreateTypedCopy((T)toBeCopied);
		}
	}
}
