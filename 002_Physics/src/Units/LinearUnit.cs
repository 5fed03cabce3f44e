/*
 * Converts linearly to base units using an offset Delta and a scale Factor, both read through
 * abstract getters on each use.
 */
namespace Physics.Units
{
	public abstract class LinearUnit: Unit
	{
		protected abstract double GetDelta ();
		protected abstract double GetFactor ();
		
		public double Delta { get { return GetDelta ();} }
		public double Factor { get { return GetFactor (); } }
		
		public override double Direct (double value)
		{
			// Sk = Delta + Factor * Sb
			return Delta + Factor * value;
		}
		
		/// <summary>
		/// With Delta 5 and Factor 2, Direct maps 3 to 11 and Inverse maps 11 back to 3.
		/// </summary>
		public override double Inverse (double __base)
		{
			// Sb = (Sk - Delta) / Factor
			return (__base - Delta) / Factor;
		}
		
		/// <summary>
		/// The scale ignores Delta.
		/// </summary>
		public override double DirectScale ()
		{
			return GetFactor ();
		}
		
		public override double InverseScale ()
		{
			return 1 / GetFactor ();
		}
		
		public override bool IsZeroBased ()
		{
			return (Delta == 0);
		}
		
		protected LinearUnit () : base ()
		{
		}
	}
}
