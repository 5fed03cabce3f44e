using System;
namespace Physics.Units
{
	// Non linear unit of measure
	public abstract class NonlinearUnit: Unit
	{
		/// <summary>
		/// Adds nothing to Unit, so every nonlinear subclass must supply Direct, Inverse, the scale
		/// methods and IsZeroBased itself.
		/// </summary>
		protected NonlinearUnit () : base ()
		{
		}
	}
	
	// Abstract logarithmic unit of measure
	public abstract class LogarithmicUnit: NonlinearUnit
	{
		protected abstract double GetBase ();
		public double Base { get { return GetBase();}}
		
		protected LogarithmicUnit () : base ()
		{
		}
	}
	
	// Binary logarithmic unit of measure
	public abstract class BinaryUnit: LogarithmicUnit
	{
		/// <summary>
		/// The logarithm base is fixed for each branch by sealing GetBase.
		/// </summary>
		protected sealed override double GetBase ()
		{
			return 2;
		}
		
		protected BinaryUnit () : base ()
		{
		}
	}

	// Decimal logarithmic unit of measure
	public abstract class DecimalUnit: LogarithmicUnit
	{
		protected sealed override double GetBase ()
		{
			return 10;
		}
		
		protected DecimalUnit () : base ()
		{
		}
	}

	// Natural logarithmic unit of measure
	public abstract class NaturalUnit: LogarithmicUnit
	{
		protected sealed override double GetBase ()
		{
			return Math.E;
		}
		
		protected NaturalUnit () : base ()
		{
		}
			
	
	}
}
