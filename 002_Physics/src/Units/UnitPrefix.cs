using System;

namespace Physics.Units
{
	/// <summary>
	/// A decimal prefix of a unit: Value is its factor, Prefix the short symbol put before the unit
	/// symbol ("k"), Symbol the word put before the unit name ("kilo").
	/// </summary>
	public abstract class UnitPrefix
	{
		public abstract double Value();
		public abstract string Prefix();
		public abstract string Symbol();

		public override string ToString()
		{
			return Prefix();
		}
	}

	/// <summary>
	/// A prefix worth 10 to the power of its exponent.
	/// </summary>
	public abstract class DecimalPrefix : UnitPrefix
	{
		protected abstract int Exponent();

		public override double Value()
		{
			return Math.Pow(10, Exponent());
		}

		public override string Symbol()
		{
			return GetType().Name.ToLowerInvariant();
		}
	}

	public sealed class Yotta : DecimalPrefix
	{
		protected override int Exponent() { return 24; }
		public override string Prefix() { return "Y"; }
	}

	public sealed class Zetta : DecimalPrefix
	{
		protected override int Exponent() { return 21; }
		public override string Prefix() { return "Z"; }
	}

	public sealed class Exa : DecimalPrefix
	{
		protected override int Exponent() { return 18; }
		public override string Prefix() { return "E"; }
	}

	public sealed class Peta : DecimalPrefix
	{
		protected override int Exponent() { return 15; }
		public override string Prefix() { return "P"; }
	}

	public sealed class Tera : DecimalPrefix
	{
		protected override int Exponent() { return 12; }
		public override string Prefix() { return "T"; }
	}

	public sealed class Giga : DecimalPrefix
	{
		protected override int Exponent() { return 9; }
		public override string Prefix() { return "G"; }
	}

	public sealed class Mega : DecimalPrefix
	{
		protected override int Exponent() { return 6; }
		public override string Prefix() { return "M"; }
	}

	public sealed class Kilo : DecimalPrefix
	{
		protected override int Exponent() { return 3; }
		public override string Prefix() { return "k"; }
	}

	public sealed class Hecto : DecimalPrefix
	{
		protected override int Exponent() { return 2; }
		public override string Prefix() { return "h"; }
	}

	public sealed class Deca : DecimalPrefix
	{
		protected override int Exponent() { return 1; }
		public override string Prefix() { return "da"; }
	}

	public sealed class Deci : DecimalPrefix
	{
		protected override int Exponent() { return -1; }
		public override string Prefix() { return "d"; }
	}

	public sealed class Centi : DecimalPrefix
	{
		protected override int Exponent() { return -2; }
		public override string Prefix() { return "c"; }
	}

	public sealed class Milli : DecimalPrefix
	{
		protected override int Exponent() { return -3; }
		public override string Prefix() { return "m"; }
	}

	public sealed class Micro : DecimalPrefix
	{
		protected override int Exponent() { return -6; }
		public override string Prefix() { return "μ"; }
	}

	public sealed class Nano : DecimalPrefix
	{
		protected override int Exponent() { return -9; }
		public override string Prefix() { return "n"; }
	}

	public sealed class Pico : DecimalPrefix
	{
		protected override int Exponent() { return -12; }
		public override string Prefix() { return "p"; }
	}

	public sealed class Femto : DecimalPrefix
	{
		protected override int Exponent() { return -15; }
		public override string Prefix() { return "f"; }
	}

	public sealed class Atto : DecimalPrefix
	{
		protected override int Exponent() { return -18; }
		public override string Prefix() { return "a"; }
	}

	public sealed class Zepto : DecimalPrefix
	{
		protected override int Exponent() { return -21; }
		public override string Prefix() { return "z"; }
	}

	public sealed class Yocto : DecimalPrefix
	{
		protected override int Exponent() { return -24; }
		public override string Prefix() { return "y"; }
	}
}
