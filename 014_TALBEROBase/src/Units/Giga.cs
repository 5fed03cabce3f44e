namespace TALBERO.Base.Units {
    /// <summary>
    /// Giga is the SI prefix for a factor of 10^9.
    /// </summary>
    public class Giga : UnitPrefix {
        /// <summary>
        /// Gets the factor represented by the prefix.
        /// </summary>
        public override double Value {
            // One billion is held exactly as a double, so multiplying a small base Factor by it
            // stays exact as long as the product fits 53 bits.
            get { return 1000000000; }
        }

        /// <summary>
        /// Returns the prefix symbol.
        /// </summary>
        public override string Prefix {
            get { return "Giga"; }
        }

        /// <summary>
        /// Returns the symbol of the prefix.
        /// </summary>
        public override string Symbol {
            get { return "G"; }
        }
    }
}
