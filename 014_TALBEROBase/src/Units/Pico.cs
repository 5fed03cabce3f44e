namespace TALBERO.Base.Units {
    /// <summary>
    /// Pico is the SI prefix for a factor of 10^-12.
    /// </summary>
    public class Pico : UnitPrefix {
        /// <summary>
        /// Gets the factor represented by the prefix.
        /// </summary>
        public override double Value {
            // The factor is a binary double close to ten to the minus twelfth, so conversions
            // through a pico subunit may pick up rounding error.
            get { return 0.000000000001; }
        }

        /// <summary>
        /// Returns the prefix symbol.
        /// </summary>
        public override string Prefix {
            get { return "Pico"; }
        }

        /// <summary>
        /// Returns the symbol of the prefix.
        /// </summary>
        public override string Symbol {
            get { return "p"; }
        }
    }
}
