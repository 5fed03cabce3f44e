/*
 * Abstract base for measurement units; each unit maps values to and from the common base unit of
 * its kind.
 */
using System;

namespace TALBERO.Base.Units
{
    public abstract class Unit
    {
        public static double Convert(Unit from, Unit to, double value)
        {
            // Two units are compatible only when their classes share the same direct base class. A
            // null unit throws NullReferenceException here.
            if (!from.GetType().BaseType.Equals(to.GetType().BaseType))
            {
                throw new UnitsUncompatibleException();
            }

            value = from.ToBase(value);
            return to.FromBase(value);
        }

        protected abstract double ToBase(double value);

        protected abstract double FromBase(double value);

        public virtual bool AllowableSymbol(string symbol)
        {
            if (string.IsNullOrEmpty(symbol))
                return false;
            // The match ignores case, so "KM" is accepted for the symbol "km".
            if (symbol.Equals(Symbol, StringComparison.OrdinalIgnoreCase))
                return true;
            return false;
        }

        public abstract string Name { get; }

        public abstract string Symbol { get; }

        public abstract string Plural { get; }
    }
}
