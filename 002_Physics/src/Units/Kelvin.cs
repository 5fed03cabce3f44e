/*
 * Defines three temperature units that differ only in factor and delta, and prefixes each symbol
 * with Symbols.UnitDegreeSign. Kelvin is the reference, with factor 1 and delta 0.
 */
using System;

namespace Physics.Units
{
	public sealed class Kelvin : TemperatureUnit
	{
		protected override Double GetDelta()
		{
			return 0;
		}
		
		protected override Double GetFactor()
		{
			return 1;
		}
		
		protected override String GetName()
		{
			return "Kelvin";
		}
		
		protected override String GetPlural()
		{
			return "Kelvins";
		}
		
		protected override String GetSymbol()
		{
			return Symbols.UnitDegreeSign + "K";
		}
	}
	
	public sealed class Celsius : TemperatureUnit
	{
		protected override Double GetDelta()
		{
			// With factor 1, Celsius has the same degree size as Kelvin and differs only in its
			// zero point, shifted by 273.15.
			return 273.15;
		}
		
		protected override Double GetFactor()
		{
			return 1;
		}
		
		protected override String GetName()
		{
			return "Celsius";
		}
		
		protected override String GetPlural()
		{
			return "Celsius";
		}
		
		protected override String GetSymbol()
		{
			return Symbols.UnitDegreeSign + "C";
		}
	}
	
	public sealed class Fahrenheit : TemperatureUnit
	{
		protected override Double GetDelta()
		{
			// 0 ºF = 459.67·5/9 ≈ 255.372 K, and one Fahrenheit degree is 5/9 kelvin, so 32 ºF lies
			// 17.78 K higher at 273.15 K.
			return 459.67 * 5.0 / 9.0;
		}
		
		protected override Double GetFactor()
		{
			// One Fahrenheit degree is 5/9 of a kelvin, so a 9-degree span equals 5 kelvin.
			return 5.0 / 9.0;
		}
		
		protected override String GetName()
		{
			return "Fahrenheit";
		}
		
		protected override String GetPlural()
		{
			return "Fahrenheit";
		}
		
		protected override String GetSymbol()
		{
			return Symbols.UnitDegreeSign + "F";
		}
	}
}
