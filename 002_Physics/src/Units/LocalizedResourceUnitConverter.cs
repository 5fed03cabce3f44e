/*
 * Extends UnitConverter so that prefixes and unit symbols also have localized forms, read from a
 * ResourceManager for a given culture. Each registered prefix or unit is looked up in the
 * resources. Its localized text becomes a second parsing key and is recorded in a map from
 * invariant to localized text, which ConvertToString then uses to print units. Changing Culture or
 * Manager rebuilds all tables through UpdateRegisteredSymbols.
 */
using System.Collections.Generic;
using System.Resources;
using NRTE;
using System.Globalization;

namespace Physics.Units
{
  public class LocalizedResourceUnitConverter : UnitConverter
  {
    /// <summary>
    /// Both maps go from invariant text to localized text, and they hold entries only for types
    /// that have a resource value.
    /// </summary>
    protected Dictionary<string, string> fCulturePrefixes = null;
    protected Dictionary<string, string> fCultureSymbols = null;
    protected CultureInfo culture;
    protected ResourceManager manager;

    protected override void ClearPrefixes()
    {
      base.ClearPrefixes();
      if (fCulturePrefixes != null)
        fCulturePrefixes.Clear();
    }

    protected override void ClearSymbols()
    {
      base.ClearSymbols();
      if (fCultureSymbols != null)
        fCultureSymbols.Clear();
    }

    protected override void RegisterSymbol(Unit u)
    {
      fRegisteredSymbols.Add(u.Symbol, u);
      string ss;
      // The invariant symbol is always registered first. Dictionary.Add throws ArgumentException
      // on a repeated key, so a localized symbol must not clash with any other registered symbol.
      if (TypeRecource.GetTypeValueResource(manager, culture, u.GetType(), "Symbol", out ss))
      {
        // The localized symbol goes into the same lookup as the invariant one, so parsing accepts
        // both; it is added only when the two differ.
        if (ss != u.Symbol)
          fRegisteredSymbols.Add(ss, u);
        fCultureSymbols.Add(u.Symbol, ss);
      }
    }

    protected override void RegisterPrefix(UnitPrefix prefix)
    {
      fRegisteredPrefixes.Add(prefix.Prefix(), prefix);
      string ss;
      if (TypeRecource.GetTypeValueResource(manager, culture, prefix.GetType(), "Prefix", out ss))
      {
        if (ss != prefix.Prefix())
          fRegisteredPrefixes.Add(ss, prefix);
        fCulturePrefixes.Add(prefix.Prefix(), ss);
      }
    }

    protected override void RecreateData()
    {
      // The culture maps must exist before base.RecreateData runs, because it refills the tables
      // through RegisterSymbol and RegisterPrefix, and these add to the maps without a null check.
      fCulturePrefixes = new Dictionary<string, string>();
      fCultureSymbols = new Dictionary<string, string>();
      base.RecreateData();
    }

    public LocalizedResourceUnitConverter(CultureInfo aCulture)
    {
      culture = aCulture;
      manager = PhysicsResource.ResourceManager;
      // The base constructor has already run RecreateData while culture and manager were still
      // null; this second call rebuilds every table with them set.
      RecreateData();
    }

    public LocalizedResourceUnitConverter(CultureInfo aCulture, ResourceManager aManager)
    {
      culture = aCulture;
      manager = aManager;
      RecreateData();
    }

    private string ConvertExponentUnitToString(ExponentUnit eu, bool asUnit)
    {
      string s = eu.Base.Symbol;
      string unitsimb;
      // TryGetValue leaves unitsimb null on a miss, so the invariant symbol is the fallback. ps
      // stays null when the unit has no prefix.
      if (!fCultureSymbols.TryGetValue(s, out unitsimb))
        unitsimb = s;
      UnitPrefix pf = eu.Prefix;
      string ps = null;
      if (pf != null)
      {
        s = pf.Prefix();
        if (!fCulturePrefixes.TryGetValue(s, out ps))
          ps = s;
      }
      int e = eu.Exponent;
      if (asUnit) //no exponent
        return ExponentUnit.UnitSymbol(ps, unitsimb, e);
      else // with exponent
        return ExponentUnit.PowerSymbol(ps, unitsimb, e);
    }

    public override string ConvertToString(Unit u, out string error)
    {
      // Without a resource manager, the base behaviour returns the plain invariant symbol.
      if (manager == null)
        return base.ConvertToString(u, out error);
      error = "";
      if (u == null)
      {
        error = ConverterConstants.NullUnit;
        return null;
      }
      else
        if (u is BaseUnit || u is DerivedUnit)
        {
          string s = u.Symbol;
          string r;
          if (fCultureSymbols.TryGetValue(s, out r))
            return r;
          else
            return s;
        }
        else
          if (u is ExponentUnit)
          {
            ExponentUnit eu = u as ExponentUnit;
            return ConvertExponentUnitToString(eu, true);
          }
          else
            if (u is ConstructedUnit)
            {
              ConstructedUnit cu = u as ConstructedUnit;
              string n = "";
              string d = "";
              // Negative exponents go to the denominator and positive ones to the numerator, each
              // piece followed by the separation sign. Zero exponents are dropped.
              for (int i = 0; i < cu.UnitCount; i++)
                if (cu[i].Exponent < 0)
                  d = d + ConvertExponentUnitToString(cu[i], false) + Symbols.UnitSeparationSign;
                else
                  if (cu[i].Exponent > 0)
                    n = n + ConvertExponentUnitToString(cu[i], false) + Symbols.UnitSeparationSign;
              return Dimension.ConstructDimensionFraction(ref n, ref d);
            }
            else
              if (u is LinearSubunit)
              {
                LinearSubunit su = u as LinearSubunit;
                string psym = su.Prefix.Symbol();
                string usim = su.BaseUnit.Symbol;
                string s = su.Prefix.Prefix();
                // The prefix text is the localized form of Prefix(), or Prefix() itself when no
                // resource exists.
                if (!fCulturePrefixes.TryGetValue(s, out psym))
                  psym = s;
                s = su.BaseUnit.Symbol;
                if (!fCultureSymbols.TryGetValue(s, out usim))
                  usim = s;
                return psym + usim;
              }
              else
              {
                error = ConverterConstants.UnknownUnitType + " '" + u.GetType().Name + "'";
                return null;
              }
    }

    public CultureInfo Culture
    {
      get
      {
        return culture;
      }
      set
      {
        // Only a different reference triggers the rebuild, which clears and re-registers every
        // prefix and symbol under the new setting.
        if (culture != value)
        {
          culture = value;
          UpdateRegisteredSymbols();
        }
      }
    }

    public ResourceManager Manager
    {
      get
      {
        return manager;
      }
      set
      {
        if (manager != value)
        {
          manager = value;
          UpdateRegisteredSymbols();
        }
      }
    }
  }
}
