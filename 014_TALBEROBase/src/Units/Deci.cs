namespace TALBERO.Base.Units {
    /// <summary>
    /// Deci is the SI prefix for a factor of 10^-1
    /// </summary>
    public class Deci : UnitPrefix {
        /// <summary>
        /// Gets the factor represented by the prefix.
        /// </summary>
        public override double Value {
            // The factor is a binary double close to one tenth, not exactly 0.1, so scaled
            // conversions can differ from the exact decimal result in the last digits.
            get { return 0.1; }
        }

        /// <summary>
        /// Returns the prefix symbol.
        /// </summary>
        public override string Prefix {
            get { return "Deci"; }
        }

        /// <summary>
        /// Returns the symbol of the prefix.
        /// </summary>
        public override string Symbol {
            get { return "d"; }
        }
    }
}
