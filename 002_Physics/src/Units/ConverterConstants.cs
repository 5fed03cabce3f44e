/*
 * Error message texts that UnitConverter and LocalizedResourceUnitConverter return through their
 * error out parameters when parsing or formatting fails.
 */
namespace Physics.Units
{
  public static class ConverterConstants
  {    
    public const string MultipleFraction = "Multiple fraction sign is not allowed";
    public const string UnknownUnit = "Unknown unit";
    public const string UnknownUnitType = "Unknown unit type";
    public const string NoUnits = "No unit constructed";
    public const string NullUnit = "Null unit";
  }
}
