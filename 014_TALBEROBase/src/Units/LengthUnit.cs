/*
 * Defines length units that convert values to and from meters through the LinearUnit base, plus a
 * static registry that holds one shared instance of each and finds a unit from a text symbol. Each
 * concrete unit supplies a Factor equal to the size of one unit in meters (Meter is 1.0, Inch
 * 0.0254), along with a name, symbol and plural. Several units override AllowableSymbol to accept
 * extra spellings before deferring to the inherited check. Some factors are derived from other
 * registered units through LengthUnits, so those getters read the shared instances on every call.
 * Submeter forwards everything to a LinearSubunit built on Meter and a prefix.
 */
using System;
using System.Collections.Generic;

namespace TALBERO.Base.Units
{
    /// <summary>
    /// Length unit abstract class implementation. This is the base class for all length units.
    /// </summary>
    public abstract class LengthUnit : LinearUnit
    {
        /// <summary>
        /// Converts a value in this unit to meters by handing it to the base class ToBase, so the
        /// result depends on Factor and Delta as LinearUnit combines them.
        /// </summary>
        public double ToMeters(double value)
        {
            return this.ToBase(value);
        }

        /// <summary>
        /// Inverse direction of ToMeters, going through the base class FromBase with the same
        /// Factor and Delta.
        /// </summary>
        public double FromMeters(double value)
        {
            return this.FromBase(value);
        }

        /// <summary>
        /// Length units share a Delta of 0 unless they override it; Submeter is the only one here
        /// that does, taking the value from its LinearSubunit.
        /// </summary>
        public override double Delta
        {
            get { return 0; }
        }
    }


    /// <summary>
    /// Reference unit of the length family: its Factor of 1.0 is what makes every other factor read
    /// as meters per unit.
    /// </summary>
    public class Meter : LengthUnit
    {
        public override double Factor
        {
            get { return 1.0; }
        }

        public override string Name
        {
            get
            {
                return "Meter";
            }
        }

        public override string Symbol
        {
            get
            {
                return "m";
            }
        }

        public override string Plural
        {
            get
            {
                return "Meters";
            }
        }

        /// <summary>
        /// Accepts the localized meter symbol from UnitsResources, "M." and "MT", compared
        /// ordinally ignoring case, so "mt" matches too; anything else goes to the inherited rule.
        /// The symbol must not be null, because it is the target of Equals before any check.
        /// </summary>
        public override bool  AllowableSymbol(string symbol)
        {
            if (symbol.Equals(UnitsResources.MeterSymbol, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (symbol.Equals("M.", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (symbol.Equals("MT", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return base.AllowableSymbol(symbol);
        }
    }


    /// <summary>
    /// SubMeter unit.
    /// </summary>
    public class Submeter : LengthUnit
    {
        /// <summary>
        /// Does the real work for this unit; it is set once in the constructor and never replaced,
        /// so every property below reflects the prefix given then.
        /// </summary>
        private LinearSubunit sub;

        /// <summary>
        /// Submeter constructor.
        /// </summary>
        /// <param name="prefix">SubMeter prefix. SubMeter = prefix * Meter.</param>
        public Submeter(UnitPrefix prefix)
        {
            // The subunit is built on a new Meter instance rather than the shared one in
            // LengthUnits.
            sub = new LinearSubunit(prefix, new Meter());
        }

        /// <summary>
        /// Delta and the members after it only forward to the subunit. AllowableSymbol is not
        /// overridden, and Submeter is not in the LengthUnits list, so GetUnitBySymbol never
        /// returns one.
        /// </summary>
        public override double Delta
        {
            get { return sub.Delta; }
        }

        public override double Factor
        {
            get { return sub.Factor; }
        }

        public override string Name
        {
            get { return sub.Name; }
        }

        public override string Symbol
        {
            get { return sub.Symbol; }
        }

        public override string Plural
        {
            get { return sub.Plural; }
        }
    }

    public class Centimeter : LengthUnit
    {
        public override double Factor
        {
            get { return 0.01; }
        }

        public override string Name
        {
            get
            {
                return "Centimeter";
            }
        }

        public override string Symbol
        {
            get
            {
                return "cm";
            }
        }

        public override string Plural
        {
            get
            {
                return "Centimeters";
            }
        }

        /// <summary>
        /// Beyond the inherited rule, accepts only the localized centimeter symbol, compared
        /// ordinally without regard to case.
        /// </summary>
        public override bool AllowableSymbol(string symbol)
        {
            if (symbol.Equals(UnitsResources.CentimeterSymbol, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return base.AllowableSymbol(symbol);
        }
    }

    public class Millimeter : LengthUnit
    {
        public override double Factor
        {
            get { return 0.001; }
        }

        public override string Name
        {
            get
            {
                return "Millimeter";
            }
        }


        public override string Symbol
        {
            get
            {
                return "mm";
            }
        }


        public override string Plural
        {
            get
            {
                return "Millimeters";
            }
        }

        /// <summary>
        /// Beyond the inherited rule, accepts only the localized millimeter symbol, compared
        /// ordinally without regard to case.
        /// </summary>
        public override bool AllowableSymbol(string symbol)
        {
            if (symbol.Equals(UnitsResources.MillimeterSymbol, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return base.AllowableSymbol(symbol);
        }
    }

    public class Inch : LengthUnit
    {
        public override double Factor
        {
            get { return 0.0254; }
        }

        public override string Name
        {
            get
            {
                return "Inch";
            }
        }


        public override string Symbol
        {
            get
            {
                return "in";
            }
        }


        public override string Plural
        {
            get
            {
                return "Inches";
            }
        }

        /// <summary>
        /// Accepts "INCH", "INS" and a double quote character, the usual inch mark, in any case,
        /// before deferring to the inherited rule.
        /// </summary>
        public override bool AllowableSymbol(string symbol)
        {
            if (symbol.Equals("INCH", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (symbol.Equals("INS", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (symbol.Equals("\"", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return base.AllowableSymbol(symbol);
        }
    }

    public class Foot : LengthUnit
    {
        public override double Factor
        {
            get { return 0.3048; }
        }

        public override string Name
        {
            get
            {
                return "Foot";
            }
        }

        public override string Symbol
        {
            get
            {
                return "ft";
            }
        }

        public override string Plural
        {
            get
            {
                return "Feet";
            }
        }

        /// <summary>
        /// Accepts "F", an apostrophe as the foot mark and "FEET". Foot sits before Inch in the
        /// registry list, so a symbol both of them accepted would resolve to Foot.
        /// </summary>
        public override bool AllowableSymbol(string symbol)
        {
            if (symbol.Equals("F", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (symbol.Equals("'", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (symbol.Equals("FEET", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return base.AllowableSymbol(symbol);
        }
    }

    public class OneTenthInch : LengthUnit
    {
        /// <summary>
        /// Derived from the shared Inch instance and recomputed on every read: 0.0254 / 10 =
        /// 0.00254 m.
        /// </summary>
        public override double Factor
        {
            get { return LengthUnits.Inch.Factor / 10.0; }
        }

        public override string Name
        {
            get
            {
                return "OneTenthInch";
            }
        }

        public override string Symbol
        {
            get
            {
                return ".1IN";
            }
        }

        public override string Plural
        {
            get
            {
                return "OneTenthInch";
            }
        }

        public override bool AllowableSymbol(string symbol)
        {
            // Accepts the spelled form "0.1 in", which contains a space, unlike the Symbol ".1IN".
            if (symbol.Equals("0.1 in", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return base.AllowableSymbol(symbol);
        }
    }

    /// <summary>
    /// This and every length unit after it leave AllowableSymbol to the inherited rule, so how
    /// GetUnitBySymbol finds them depends on that rule alone.
    /// </summary>
    public class HalfMillimeter : LengthUnit
    {
        public override double Factor
        {
            // Read from the shared Millimeter: 0.001 / 2 = 0.0005 m per unit.
            get { return LengthUnits.Millimeter.Factor / 2.0; }
        }

        public override string Name
        {
            get
            {
                return "HalfMillimeter";
            }
        }

        public override string Symbol
        {
            get
            {
                return ".5MM";
            }
        }

        public override string Plural
        {
            get
            {
                return "HalfMillimeteres";
            }
        }

    }

    public class Decimeter : LengthUnit
    {
        public override double Factor
        {
            get { return 0.1; }
        }

        public override string Name
        {
            get
            {
                return "Decimeter";
            } 
        }

        public override string Symbol
        {
            get
            {
                return "DM";
            }
        }

        
        public override string Plural
        {
            get
            {
                return "Decimeters";
            }
        }
    }

    public class Kilometer : LengthUnit
    {
        public override double Factor
        {
            // One kilometer is 1000 meters.
            get { return 1e+3; }
        }

        public override string Name
        {
            get
            {
                return "Kilometer";
            }
        }

        public override string Symbol
        {
            get
            {
                return "KM";
            }
        }
        
        public override string Plural
        {
            get
            {
                return "Kilometers";
            }
        }
    }

    public class Mile : LengthUnit
    {
        public override double Factor
        {
            // 1.609344e+3 is 1609.344 meters, the international mile.
            get { return 1.609344e+3; }
        }

        public override string Name
        {
            get
            {
                return "Mile";
            }
        }

        public override string Symbol
        {
            get
            {
                return "MILE";
            }
        }
        
        public override string Plural
        {
            get
            {
                return "Miles";
            }
        }
    }

    public class OneThirtySecondInch : LengthUnit
    {
        public override double Factor
        {
            // Derived from the shared Inch: 0.0254 / 32 = 0.00079375 m.
            get { return LengthUnits.Inch.Factor / 32.0; }
        }

        public override string Name
        {
            get
            {
                return "OneThirtySecondInch";
            }
        }

        public override string Symbol
        {
            get
            {
                return "I/32";
            }
        }
        
        public override string Plural
        {
            get
            {
                return "OneThirtySecondInch";
            }
        }

    }

    public class Micrometer : LengthUnit
    {
        public override double Factor
        {
            // 0.001 / 1000 = 1e-6 m. Nanometer divides this again by 1000 to get 1e-9 m, so its
            // factor runs through two shared instances.
            get { return LengthUnits.Millimeter.Factor / 1000.0; }
        }

        public override string Name
        {
            get
            {
                return "Micrometer";
            }
        }

        public override string Symbol
        {
            get
            {
                return "UM";
            }
        }
        
        public override string Plural
        {
            get
            {
                return "Micrometers";
            }
        }

    }

    public class Nanometer : LengthUnit
    {
        public override double Factor
        {
            get { return LengthUnits.Micrometer.Factor / 1000.0; }
        }

        public override string Name
        {
            get
            {
                return "Nanometer";
            }
        }

        public override string Symbol
        {
            get
            {
                return "NM";
            }
        }
        
        public override string Plural
        {
            get
            {
                return "Nanometers";
            }
        }
    }

    public class OneThousandthInch : LengthUnit
    {
        public override double Factor
        {
            // Derived from the shared Inch: 0.0254 / 1000 = 0.0000254 m.
            get { return LengthUnits.Inch.Factor / 1000.0; }
        }

        public override string Name
        {
            get
            {
                return "OneThousandthInch";
            }
        }

        public override string Symbol
        {
            get
            {
                return "GAUG";
            }
        }

        
        public override string Plural
        {
            get
            {
                return "OneThousandthInch";
            }
        }

    }


    /// <summary>
    /// Holds one shared instance per concrete length unit, so callers reuse and can compare the
    /// same objects, and resolves symbols against those instances.
    /// </summary>
    public static class LengthUnits
    {
        /// <summary>
        /// The order here is the order GetUnitBySymbol tries units in; an earlier entry wins when
        /// more than one unit accepts a symbol.
        /// </summary>
        private static IList<LengthUnit> InitializeUnits()
        {
            return new List<LengthUnit>()
            {
                Meter, Millimeter, Centimeter, Foot, Inch, OneTenthInch, HalfMillimeter, Decimeter,
                Kilometer, Mile, OneThirtySecondInch, Micrometer, Nanometer, OneThousandthInch
            };
        }

        private static LengthUnit meter = new Meter();

        public static LengthUnit Meter
        {
            get { return LengthUnits.meter; }
        }

        private static LengthUnit millimeter = new Millimeter();

        public static LengthUnit Millimeter
        {
            get { return LengthUnits.millimeter; }
        }

        private static LengthUnit centimeter = new Centimeter();

        public static LengthUnit Centimeter
        {
            get { return LengthUnits.centimeter; }
        }

        private static LengthUnit foot = new Foot();

        public static LengthUnit Foot
        {
            get { return LengthUnits.foot; }
        }

        private static LengthUnit inch = new Inch();

        public static LengthUnit Inch
        {
            get { return LengthUnits.inch; }
        }

        private static LengthUnit oneTenthInch = new OneTenthInch();

        public static LengthUnit OneTenthInch
        {
            get { return LengthUnits.oneTenthInch; }
        }

        private static LengthUnit halfMillimeter = new HalfMillimeter();

        public static LengthUnit HalfMillimeter
        {
            get { return LengthUnits.halfMillimeter; }
        }

        private static LengthUnit decimeter = new Decimeter();

        public static LengthUnit Decimeter
        {
            get { return LengthUnits.decimeter; }
        }

        private static LengthUnit kilometer = new Kilometer();

        public static LengthUnit Kilometer
        {
            get { return LengthUnits.kilometer; }
        }

        private static LengthUnit mile = new Mile();

        public static LengthUnit Mile
        {
            get { return LengthUnits.mile; }
        }

        private static LengthUnit oneThirtySecondInch = new OneThirtySecondInch();

        public static LengthUnit OneThirtySecondInch
        {
            get { return LengthUnits.oneThirtySecondInch; }
        }

        private static LengthUnit micrometer = new Micrometer();

        public static LengthUnit Micrometer
        {
            get { return LengthUnits.micrometer; }
        }

        private static LengthUnit nanometer = new Nanometer();

        public static LengthUnit Nanometer
        {
            get { return LengthUnits.nanometer; }
        }

        private static LengthUnit oneThousandthInch = new OneThousandthInch();

        public static LengthUnit OneThousandthInch
        {
            get { return LengthUnits.oneThousandthInch; }
        }

        /// <summary>
        /// Must stay below every unit field: static initializers run in textual order, so moving
        /// this line up would fill the list with nulls read through the still-unset properties.
        /// </summary>
        private static IList<LengthUnit> units = InitializeUnits();

        /// <summary>
        /// Returns the first registered unit whose AllowableSymbol accepts the text, or null when
        /// none does. For example "mt" passes Meter's own check, and Meter is first in the list, so
        /// the shared Meter comes back. A null symbol throws at the Meter check.
        /// </summary>
        public static LengthUnit GetUnitBySymbol(string symbol)
        {
            foreach (LengthUnit unit in units)
            {
                if (unit.AllowableSymbol(symbol))
                    return unit;
            }
            return null;
        }
    }
}
