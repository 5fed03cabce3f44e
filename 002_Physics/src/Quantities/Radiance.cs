namespace Physics.Quantities
{
  /// <summary>
  /// k = Np = cd.m2
  /// Electromagnetic: watt per steradian square metre (W·sr−1·m−2) or watts per steradian per square meter (W/(sr·m²)).
  /// N = Newton
  /// </summary>
  public sealed class Radiance : DerivedQuantity
  {
    protected override string GetName()
    {
      return "Radiance";
    }
    protected override string GetSymbol()
    {
      return "L";
    }
    protected override Dimension GetDimension()
    {
      // Mass over time cubed and solid angle, kg·s⁻³·sr⁻¹; this product has no length factor.
      return Dimension.Mass / ((Dimension.Time ^ 3) * Dimension.SolidAngle);
    }
  }


  /// <summary>
  /// L = kg.m2.s-3.sr−1
  /// Radiant intensity describes the amount of light emitted at all wavelengths from a source (as opposed to luminous intensity, which accounts for the sensitivity of the eye to different wavelengths). It has units of watts per steradian, and is not typically used in physics.
  /// Electromagnetic: watt per steradian (W·sr−1).
  /// N = Newton
  /// </summary>
  public sealed class RadiantIntensity : DerivedQuantity
  {
    protected override string GetName()
    {
      return "Radiant intensity";
    }

    protected override string GetSymbol()
    {
      // Lowercase "l" keeps this apart from Radiance's "L", so symbol lookups must stay
      // case-sensitive.
      return "l";
    }

    protected override Dimension GetDimension()
    {
      // kg·m²·s⁻³·sr⁻¹, which is power per steradian.
      return Dimension.Mass * (Dimension.Length ^ 2) / ((Dimension.Time ^ 3) * Dimension.SolidAngle);
    }
  }


  /// <summary>
  /// D = Rad = erg.g-1 = 0.01 J.kg-1 = GTU?
  /// Ionizing: gray (Gy).(IS unit = J / kg = m2 / s2)
  /// </summary>
  public sealed class RadioactiveDose : DerivedQuantity
  {
    protected override string GetName()
    {
      return "Radioactive dose";
    }

    protected override string GetSymbol()
    {
      return "D";
    }

    protected override Dimension GetDimension()
    {
      // m²·s⁻² is the same as DoseEquivalent, so these two cannot be told apart by dimension
      // alone.
      return (Dimension.Length ^ 2) / (Dimension.Time ^ 2);
    }
  }


  /// <summary>
  /// H = rem = 0.01 J.kg-1
  /// Ionizing: sievert (Sv) = m2.s-2.
  /// </summary>
  public sealed class DoseEquivalent : DerivedQuantity
  {
    protected override string GetName()
    {
      return "Dose equivalent";
    }

    protected override string GetSymbol()
    {
      return "H";
    }

    protected override Dimension GetDimension()
    {
      return (Dimension.Length ^ 2) / (Dimension.Time ^ 2);
    }
  }


  /// <summary>
  /// kg.s-3
  /// Electromagnetic: watt per square metre (W/m²)
  /// </summary>
  public sealed class Irradiance : DerivedQuantity
  {
    protected override string GetName()
    {
      return "Irradiance";
    }

    protected override string GetSymbol()
    {
      return "E";
    }

    protected override Dimension GetDimension()
    {
      // kg·s⁻³, with no length factor.
      return Dimension.Mass / (Dimension.Time ^ 3);
    }
  }


  /// <summary>
  /// lx = flam 
  /// Electromagnetic: lux (lx)
  /// </summary>
  public sealed class Illuminance : DerivedQuantity
  {
    protected override string GetName()
    {
      return "Illuminance";
    }

    protected override string GetSymbol()
    {
      return "Ev";
    }

    protected override Dimension GetDimension()
    {
      // cd·sr·m⁻², which is luminous flux per area.
      return Dimension.LuminousIntensity * Dimension.SolidAngle / (Dimension.Length ^ 2);
    }
  }
}
