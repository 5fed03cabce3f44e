/*
 * Declares three exception types for unit conversion and unit operations. Each one adds no state
 * and offers a message-only constructor and a message-with-inner-exception constructor.
 */
using System;

namespace Physics.Units
{
	public class UnitsUnconvertibleException : Exception
	{
		public UnitsUnconvertibleException(String message) : base(message)
		{
		}

		public UnitsUnconvertibleException(String message, Exception innerException) : base(message, innerException)
		{
		}
	}
	
	public class UnitsOperationException : Exception
	{
		public UnitsOperationException(String message) : base(message)
		{
		}

		public UnitsOperationException(String message, Exception innerException) : base(message, innerException)
		{
		}
	}
	
	public class UnitNotZeroBasedException : Exception
	{
		public UnitNotZeroBasedException(String message) : base(message)
		{
		}

		public UnitNotZeroBasedException(String message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
