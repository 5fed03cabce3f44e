namespace TALBERO.Base.Units {
    /// <summary>
    /// Nano is the SI prefix for a factor of 10^-9.
    /// </summary>
    public class Nano : UnitPrefix {
        /// <summary>
        /// Gets the factor represented by the prefix.
        /// </summary>
        public override double Value {
            // The factor is a binary double close to ten to the minus ninth, so a nano subunit's
            // Factor may not be exactly that power of ten.
            get { return 0.000000001; }
        }

        /// <summary>
        /// Returns the prefix symbol.
        /// </summary>
        public override string Prefix {
            get { return "Nano"; }
        }

        /// <summary>
        /// Returns the symbol of the prefix.
        /// </summary>
        public override string Symbol {
            get { return "n"; }
        }
    }
}
