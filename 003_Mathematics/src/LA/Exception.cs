/*
 * Vector error types; EVectorDimensions derives from EVector and writes the two mismatched lengths
 * into its message, such as "3<>4".
 */
using System;

namespace Mathematics.LA
{
	public class EVector : Exception
	{
		public EVector(string message) : base(message) { }
		public EVector(string message, Exception innerException) : base(message, innerException) { }
	}

	public class EVectorDimensions : EVector
	{
		public EVectorDimensions(int l1, int l2) : base("Vectors have different dimensions. " + l1.ToString() + "<>" + l2.ToString()) { }
	}
}
