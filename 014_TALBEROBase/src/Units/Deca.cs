namespace TALBERO.Base.Units {
    /// <summary>
    /// Deca is the SI prefix for a factor of 10^1.
    /// </summary>
    public class Deca : UnitPrefix {
        /// <summary>
        /// Gets the factor represented by the prefix.
        /// </summary>
        public override double Value {
            // Ten is held exactly as a double, so scaling by this prefix adds no rounding error by
            // itself, unlike the fractional prefixes.
            get { return 10; }
        }

        /// <summary>
        /// Returns the prefix symbol.
        /// </summary>
        public override string Prefix {
            get { return "Deca"; }
        }

        /// <summary>
        /// Returns the symbol of the prefix.
        /// </summary>
        public override string Symbol {
            // This symbol has two letters, so combined with "m" it gives "dem", which stays
            // distinct from the one-letter Deci symbol "d".
            get { return "de"; }
        }
    }
}
