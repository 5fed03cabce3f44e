namespace TALBERO.Base.Units {
    /// <summary>
    /// Milli is the SI prefix for a factor of 10^-3.
    /// </summary>
    public class Milli : UnitPrefix {
        /// <summary>
        /// Gets the factor represented by the prefix.
        /// </summary>
        public override double Value {
            // The factor is a binary double close to one thousandth; LinearSubunit multiplies it
            // into Factor, so rounding can appear in converted values.
            get { return 0.001; }
        }

        /// <summary>
        /// Returns the prefix symbol.
        /// </summary>
        public override string Prefix {
            get { return "Milli"; }
        }

        /// <summary>
        /// Returns the symbol of the prefix.
        /// </summary>
        public override string Symbol {
            get { return "m"; }
        }
    }
}
