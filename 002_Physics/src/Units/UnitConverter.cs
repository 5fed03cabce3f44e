/*
 * Keeps lookup tables of unit prefixes and unit symbols, and uses them to turn unit strings into
 * Unit objects and back. RecreateData uses ClassFinder to find prefix, base-unit and derived-unit
 * classes and groups them in a ClassAssembly. It then instantiates each class and registers it
 * under its text. ConvertString parses a string as one registered, prefixed or exponent unit, or
 * else as a fraction of separated pieces assembled into a ConstructedUnit. Assembly callbacks
 * rebuild the tables.
 */
using System;
using System.Collections.Generic;
using NRTE;

namespace Physics.Units
{
  public class UnitConverter
  {
    public ClassAssembly UnitAssembly { get { return fUnitAssembly; } }
    public Dictionary<string, UnitPrefix> RegisteredPrefixes { get { return fRegisteredPrefixes; } }
    public Dictionary<string, Unit> RegisteredSymbols { get { return fRegisteredSymbols; } }

    protected ClassAssembly fUnitAssembly = null;

    protected Dictionary<string, UnitPrefix> fRegisteredPrefixes = null;
    protected Dictionary<string, Unit> fRegisteredSymbols = null;

    public UnitConverter()
    {
      RecreateData();
    }

    protected virtual void RecreateData()
    {
      // The tables are created first so the Register methods have somewhere to add.
      // UpdateRegisteredSymbols reads UnitAssembly, so it must follow FindAndRegisterUnitClasses.
      // The handlers are hooked last, and after that each class added or removed rebuilds both
      // tables.
      fRegisteredPrefixes = new Dictionary<string, UnitPrefix>();
      fRegisteredSymbols = new Dictionary<string, Unit>();
      FindAndRegisterUnitClasses();
      UpdateRegisteredSymbols();
      fUnitAssembly.OnClassRegistered = UnitClassRegistered;
      fUnitAssembly.OnClassUnregistered = UnitClassUnregistered;
    }

    protected void FindAndRegisterDescendants(Type BaseClass, ref ClassAssembly result)
    {
      List<Type> allclasses;
      ClassFinder.FindAllDescendants(BaseClass, out allclasses);
      result.RegisterClasses(allclasses.ToArray());
    }

    public virtual ClassAssembly CreateUnitAssembly()
    {
      ClassAssembly result = new ClassAssembly();
      // Three hierarchies are built: prefixes, base units gathered from each per-dimension unit
      // family, and derived units. UpdateRegisteredSymbols looks up factories by exactly these
      // three root types.
      result.BeginClassHierarchy(typeof(UnitPrefix));
      FindAndRegisterDescendants(typeof(UnitPrefix), ref result);
      result.BeginClassHierarchy(typeof(BaseUnit));
      FindAndRegisterDescendants(typeof(DimensionlessUnit), ref result);
      FindAndRegisterDescendants(typeof(LengthUnit), ref result);
      FindAndRegisterDescendants(typeof(TimeUnit), ref result);
      FindAndRegisterDescendants(typeof(MassUnit), ref result);
      FindAndRegisterDescendants(typeof(TemperatureUnit), ref result);
      FindAndRegisterDescendants(typeof(ElectricUnit), ref result);
      FindAndRegisterDescendants(typeof(AmountUnit), ref result);
      FindAndRegisterDescendants(typeof(LuminousIntensityUnit), ref result);
      FindAndRegisterDescendants(typeof(InformationUnit), ref result);
      FindAndRegisterDescendants(typeof(PlaneAngleUnit), ref result);
      FindAndRegisterDescendants(typeof(SolidAngleUnit), ref result);
      result.BeginClassHierarchy(typeof(DerivedUnit));
      FindAndRegisterDescendants(typeof(DerivedUnit), ref result);
      return result;
    }

    protected void FindAndRegisterUnitClasses()
    {
      fUnitAssembly = CreateUnitAssembly();
    }

    protected void UnitClassRegistered(Type aClass)
    {
      UpdateRegisteredSymbols();
    }

    protected void UnitClassUnregistered(Type aClass)
    {
      UpdateRegisteredSymbols();
    }

    protected void UpdateRegisteredSymbols()
    {
      // Every class in the factories is instantiated to read its text. Prefixes are cleared only
      // when a prefix factory exists, while symbols are always cleared. Base units register before
      // derived units, and a symbol repeated across classes makes Dictionary.Add throw.
      ClassFactory unitfactory = UnitAssembly.FindFactory(typeof(UnitPrefix));
      if (unitfactory != null)
      {
        ClearPrefixes();
        for (int i = 0; i < unitfactory.ClassCount; i++)
        {
          UnitPrefix prefix = (UnitPrefix)ClassFinder.InstantiateClass(unitfactory[i]);
          RegisterPrefix(prefix);
        }
      }
      unitfactory = UnitAssembly.FindFactory(typeof(BaseUnit));
      ClassFactory dufactory = UnitAssembly.FindFactory(typeof(DerivedUnit));
      ClearSymbols();
      if (unitfactory != null)
      {
        for (int i = 0; i < unitfactory.ClassCount; i++)
        {
          Unit aunit = (Unit)ClassFinder.InstantiateClass(unitfactory[i]);
          RegisterSymbol(aunit);
        }
      }
      if (dufactory != null)
      {
        for (int i = 0; i < dufactory.ClassCount; i++)
        {
          Unit aunit = (Unit)ClassFinder.InstantiateClass(dufactory[i]);
          RegisterSymbol(aunit);
        }
      }
    }

    protected virtual void ClearSymbols()
    {
      if (fRegisteredSymbols != null)
        fRegisteredSymbols.Clear();
    }

    protected virtual void ClearPrefixes()
    {
      if (fRegisteredPrefixes != null)
        fRegisteredPrefixes.Clear();
    }

    protected virtual void RegisterSymbol(Unit u)
    {
      if (fRegisteredSymbols != null)
        fRegisteredSymbols.Add(u.Symbol, u);
    }

    protected virtual void RegisterPrefix(UnitPrefix prefix)
    {
      if (fRegisteredPrefixes != null)
        fRegisteredPrefixes.Add(prefix.Prefix(), prefix);
    }

    /// <summary>
    /// Determines if a string is a valid and registered unit symbol. For example "kg".
    /// </summary>
    protected Unit StringIsRegisteredUnit(string str)
    {
      Unit result = null;
      // The first dimension symbol stands for no dimension and yields a fresh Dimensionless unit
      // instead of a table lookup. On a miss, TryGetValue leaves result null.
      if (str == Symbols.DimensionSymbols[0]) //simbolo de carencia de dimension
        result = new Dimensionless();
      else
        fRegisteredSymbols.TryGetValue(str, out result);
      return result;
    }

    /// <summary>
    /// Determines if a string is a valid and registered prefixed unit. For example "mg".
    /// </summary>
    protected bool StringIsPrefixedRegisteredUnit(string str, out Unit BaseUnit, out UnitPrefix ThePrefix)
    {
      BaseUnit = null;
      ThePrefix = null;
      foreach (KeyValuePair<string, Unit> kvp in fRegisteredSymbols)
      {
        string bu = kvp.Key;
        // Any unit symbol occurring inside str is a candidate, and a match needs a prefix that
        // spells str exactly when placed before it. For mg, the unit g is found and the prefix m
        // completes it. The first pair met in enumeration order wins.
        if (str.IndexOf(bu) >= 0) // es posible que empiece por bu 
        {
          foreach (KeyValuePair<string, UnitPrefix> kvp1 in fRegisteredPrefixes)
          {
            string pf = kvp1.Key;
            if (pf + bu == str)
            {
              BaseUnit = kvp.Value;
              ThePrefix = kvp1.Value;
              return true;
            }
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Determines if a string is a valid and registered unit with exponent. For example "mg^2".
    /// </summary>
    protected bool StringIsExponentUnit(string str, out Unit BaseUnit, out int Exponent, out UnitPrefix ThePrefix)
    {
      BaseUnit = null;
      Exponent = 0;
      ThePrefix = null;
      // Strings holding a fraction or separation sign are whole expressions, not single units, and
      // are rejected.
      bool AIsValid = str.IndexOf(Symbols.UnitFractionSign) < 0 && str.IndexOf(Symbols.UnitSeparationSign) < 0;
      if (AIsValid)
      {
        int p = str.IndexOf(Symbols.UnitExponentSign);
        int sl = str.Length;
        // Without an exponent sign the exponent is 1 and the whole string is the unit name.
        // Otherwise everything after the first exponent sign must parse as an int: a tail of -2
        // gives exponent -2, while an empty or non-numeric tail fails.
        if (p < 0)
        {
          Exponent = 1;
          p = sl;
        }
        else
        {
          string e = str.Substring(p + 1, sl - p - 1);
          AIsValid = int.TryParse(e, out Exponent);
        }
        if (AIsValid)
        {
          string unitname = str.Substring(0, p);
          BaseUnit = StringIsRegisteredUnit(unitname);
          AIsValid = BaseUnit != null;
          if (!AIsValid)
            AIsValid = StringIsPrefixedRegisteredUnit(unitname, out BaseUnit, out ThePrefix);
        }
      }
      return AIsValid;
    }

    /// <summary>
    /// Decomposes a string of units. For example, "g.cm" gives a List with the two strings "g", "cm".
    /// </summary>
    protected List<string> DecomposeUnits(string str)
    {
      List<string> strs = null;
      int l = str.Length;
      int p = 0;
      int n = -1;
      // The loop runs one step past the end so the last piece is flushed. Empty pieces are
      // skipped, and an input with no piece at all yields null rather than an empty list.
      for (int i = 0; i <= l; i++)
        if ((i == l) || (str[i] == Symbols.UnitSeparationSign))
        {
          n = i;
          string a = str.Substring(p, n - p);
          if (!string.IsNullOrEmpty(a))
          {
            if (strs == null)
              strs = new List<string>();
            strs.Add(a);
            p = n + 1;
          }
        }
      return strs;
    }

    /// <summary>
    /// Determines if a string is a valid and registered unit symbol or a valid unit with exponent. For example "g" or "m^2".
    /// </summary>
    protected Unit StringIsRegisteredOrExponentUnit(string str)
    {
      Unit result = null;
      // A whole-string registered match wins outright. Otherwise a valid exponent or prefixed form
      // is wrapped in a new ExponentUnit.
      Unit BaseUnit = StringIsRegisteredUnit(str);
      if (BaseUnit != null)
        result = BaseUnit;
      else
      {
        int exp;
        UnitPrefix pf;
        if (StringIsExponentUnit(str, out BaseUnit, out exp, out pf))
          result = new ExponentUnit(BaseUnit, exp, pf, 1d);
      }
      return result;
    }

    public virtual Unit ConvertString(string str, out string error)
    {
      Unit result = null;
      error = "";
      // A string that is one unit returns here. Otherwise it is split at the first fraction sign
      // into numerator and denominator, and a second fraction sign in the denominator is an error.
      result = StringIsRegisteredOrExponentUnit(str);
      if (result == null)
      {
        string numerator = "";
        string denominator = "";
        int p = str.IndexOf(Symbols.UnitFractionSign);
        if (p < 0)
          numerator = str;
        else
        {
          numerator = str.Substring(0, p);
          denominator = str.Substring(p + 1, str.Length - p - 1);
        }

        if (denominator.IndexOf(Symbols.UnitFractionSign) >= 0)
        {
          error = ConverterConstants.MultipleFraction;
          return result;
        }

        result = new ConstructedUnit();
        // Pass 1 reads the numerator pieces and pass 2 the denominator pieces with their exponents
        // negated. So g and cm over s squared give g and cm exponent 1 and s exponent -2. Any
        // piece that is not a valid unit aborts with UnknownUnit and a null result.
        for (int i = 1; i <= 2; i++)
        {
          List<string> strs;
          if (i == 1)
            strs = DecomposeUnits(numerator);
          else
            strs = DecomposeUnits(denominator);
          if (strs != null)
          {
            ExponentUnit eu;
            Unit BaseUnit;
            int exp;
            UnitPrefix pf;
            foreach (string x in strs)
              if (StringIsExponentUnit(x, out BaseUnit, out exp, out pf))
              {
                if (i == 2)
                  exp = -exp;
                eu = new ExponentUnit(BaseUnit, exp, pf, 1d);
                if (!((ConstructedUnit)result).AddUnit(eu))
                  eu = null;
              }
              else
              {
                error = ConverterConstants.UnknownUnit + " "+  x;
                result = null;
                return result;
              }
          }
        }

        // If the constructed unit ends up holding no units, it is discarded with the NoUnits
        // error.
        if (((ConstructedUnit)result).UnitCount == 0)
        {
          error = ConverterConstants.NoUnits;
          result = null;
        }
      }
      return result;
    }

    /// <summary>
    /// Converts a Unit object to a string
    /// </summary>
    public virtual string ConvertToString(Unit u, out string error)
    {
      // The base form prints the unit's own Symbol whatever its kind; the localized subclass
      // overrides this to print localized and composed forms.
      error = "";
      if (u == null)
      {
        error = ConverterConstants.NullUnit;
        return null;
      }
      else
        return u.Symbol;
    }
  }
}
