namespace TALBERO.Base.Units {
    /// <summary>
    /// Centi is the SI prefix for a factor of 10^-2.
    /// </summary>
    public class Centi : UnitPrefix {
        /// <summary>
        /// Gets the factor represented by the prefix.
        /// </summary>
        public override double Value {
            // The factor is a binary double close to one hundredth, so converting through it can
            // leave a tiny rounding error instead of an exact decimal result.
            get { return 0.01; }
        }

        /// <summary>
        /// Returns the prefix symbol.
        /// </summary>
        public override string Prefix {
            get { return "Centi"; }
        }

        /// <summary>
        /// Returns the symbol of the prefix.
        /// </summary>
        public override string Symbol {
            get { return "c"; }
        }
    }
}
