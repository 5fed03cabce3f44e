/*
 * Converts between proportions and percentages on a 0 to 100 scale, with a variant that caps the
 * result at 100.
 */
using System;

namespace TALBERO.Base.Units
{
  public static class Percent
  {
    /// <summary>
    /// Get a maximum percent value
    /// </summary>
    public const double Maximum = 100;

    public static double FromProportion(double part, double whole)
    {
      // Division by a zero whole gives infinity or NaN rather than an exception.
      return FromProportion(part / whole);
    }

    public static double FromProportion(int part, int whole)
    {
      // Casting to double avoids integer division: 1 of 4 gives 25, not 0.
      return FromProportion(part, (double)whole);
    }

    public static double FromProportion(double proportion)
    {
      return proportion * Maximum;
    }

    public static double FromProportionLimited(double part, double whole)
    {
      return FromProportionLimited(part / whole);
    }

    public static double FromProportionLimited(int part, int whole)
    {
      return FromProportionLimited(part, (double)whole);
    }

    public static double FromProportionLimited(double proportion)
    {
      // Only the upper end is capped: 1.5 gives 100, but -0.2 stays -20.
      return Math.Min(Maximum, proportion * Maximum);
    }

    public static double ToProportion(double percent)
    {
      return percent / Maximum;
    }
  }
}
