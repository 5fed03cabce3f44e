/*
 * Defines time units that convert values to and from seconds through the LinearUnit base, each
 * with a Factor equal to its length in seconds (Minute 60, Hour 3600, Millisecond 0.001). Each
 * named unit rejects a null or empty symbol before comparing. It then accepts its localized symbol
 * from UnitsResources and one extra spelling, ignoring case, and otherwise defers to the inherited
 * rule. Subsecond forwards its members to a LinearSubunit built on a Second. TimeUnits exposes one
 * shared instance of each named unit but offers no lookup by symbol.
 */
using System;

namespace TALBERO.Base.Units
{
    public abstract class TimeUnit : LinearUnit
    {
        /// <summary>
        /// Hands the value to ToBase, so seconds are produced by the same conversion path that
        /// length units use for meters.
        /// </summary>
        public double ToSeconds(double value)
        {
            return this.ToBase(value);
        }

        public double FromSeconds(double value)
        { 
            return this.FromBase(value);
        }

        /// <summary>
        /// Fixed at 0 for every time unit except Subsecond, which takes Delta from its subunit.
        /// </summary>
        public override double Delta
        {
            get { return 0; }
        }
    }


    public class Second : TimeUnit
    {
        public override double Factor
        {
            get { return 1.0; }
        }

        public override string Name
        {
            get
            {
                return "Second";
            }
        }

        public override string Symbol
        {
            get
            {
                return "s";
            }
        }

        public override string Plural
        {
            get
            {
                return "Seconds";
            }
        }

        /// <summary>
        /// The null-or-empty guard returns false before Equals is reached, so a missing symbol is
        /// rejected instead of throwing. "S" compared ignoring case also covers "s", the unit's own
        /// Symbol.
        /// </summary>
        public override bool AllowableSymbol(string symbol)
        {
            if (null == symbol || symbol.Length == 0)
            {
                return false;
            }

            if (symbol.Equals(UnitsResources.SecondSymbol, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (symbol.Equals("S", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return base.AllowableSymbol(symbol);
        }
    }


    public class Subsecond : TimeUnit
    {
        private LinearSubunit sub;

        /// <summary>
        /// The subunit is built on a new Second, not the shared TimeUnits.Second. Nothing here
        /// overrides AllowableSymbol, so matching falls to the inherited rule.
        /// </summary>
        public Subsecond(UnitPrefix prefix)
        {
            sub = new LinearSubunit(prefix, new Second());
        }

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

    public class Minute : TimeUnit
    {
        public override double Factor
        {
            get { return 60; }
        }


        public override string Name
        {
            get { return "Minute"; }
        }


        public override string Symbol
        {
            // Same text as Meter's symbol, so a bare symbol string cannot tell minute from meter
            // without knowing which unit family is meant.
            get { return "m"; }
        }


        public override string Plural
        {
            get { return "Minutes"; }
        }

        public override bool AllowableSymbol(string symbol)
        {
            if (null == symbol || symbol.Length == 0)
            {
                return false;
            }

            if (symbol.Equals(UnitsResources.MinuteSymbol, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            // Accepts "MIN" in any case alongside the localized symbol.
            if (symbol.Equals("MIN", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return base.AllowableSymbol(symbol);
        }
    }

    public class Hour : TimeUnit
    {
        public override double Factor
        {
            get { return 3600; }
        }

        public override string Name
        {
            get { return "Hour"; }
        }


        public override string Symbol
        {
            get { return "h"; }
        }


        public override string Plural
        {
            get { return "Hours"; }
        }

        public override bool AllowableSymbol(string symbol)
        {
            if (null == symbol || symbol.Length == 0)
            {
                return false;
            }

            if (symbol.Equals(UnitsResources.HourSymbol, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (symbol.Equals("H", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return base.AllowableSymbol(symbol);
        }
    }

    public class Millisecond : TimeUnit
    {
        public override double Factor
        {
            get { return 0.001; }
        }

        public override string Name
        {
            get { return "Millisecond"; }
        }


        public override string Symbol
        {
            get { return "ms"; }
        }


        public override string Plural
        {
            get { return "Milliseconds"; }
        }

        public override bool AllowableSymbol(string symbol)
        {
            if (null == symbol || symbol.Length == 0)
            {
                return false;
            }

            if (symbol.Equals(UnitsResources.MilisecondSymbol, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            // Both "MS" and the resource symbol are compared ignoring case, so "ms" is accepted
            // either way.
            if (symbol.Equals("MS", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return base.AllowableSymbol(symbol);
        }
    }

    public class Microsecond : TimeUnit
    {
        public override double Factor
        {
            get { return 0.000001; }
        }

        public override string Name
        {
            get { return "Microsecond"; }
        }


        public override string Symbol
        {
            get { return "mcs"; }
        }


        public override string Plural
        {
            get { return "Microseconds"; }
        }

        public override bool AllowableSymbol(string symbol)
        {
            if (null == symbol || symbol.Length == 0)
            {
                return false;
            }

            if (symbol.Equals(UnitsResources.MicrosecondSymbol, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            // Accepts "US" in any case as an ASCII spelling; the Symbol itself is "mcs".
            if (symbol.Equals("US", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return base.AllowableSymbol(symbol);
        }
    }

    /// <summary>
    /// Each property returns the same instance on every read, so comparing against these by
    /// identity works; Subsecond has no entry here.
    /// </summary>
    public static class TimeUnits
    {
        private static TimeUnit second = new Second();

        public static TimeUnit Second
        {
            get { return TimeUnits.second; }
        }

        private static TimeUnit microsecond = new Microsecond();

        public static TimeUnit Microsecond
        {
            get { return TimeUnits.microsecond; }
        }
        
        private static TimeUnit millisecond = new Millisecond();

        public static TimeUnit Millisecond
        {
            get { return TimeUnits.millisecond; }
        }

        private static TimeUnit hour = new Hour();

        public static TimeUnit Hour
        {
            get { return TimeUnits.hour; }
        }

        private static TimeUnit minute = new Minute();

        public static TimeUnit Minute
        {
            get { return TimeUnits.minute; }
        }

    }
}
