namespace TALBERO.Base.Units {
    /// <summary>
    /// Micro is the SI prefix for a factor of 10^-6.
    /// </summary>
    public class Micro : UnitPrefix {
        /// <summary>
        /// Gets the factor represented by the prefix.
        /// </summary>
        public override double Value {
            // The factor is a binary double close to one millionth; products through it in
            // LinearSubunit.Factor may carry a small rounding error.
            get { return 0.000001; }
        }

        /// <summary>
        /// Returns the prefix symbol.
        /// </summary>
        public override string Prefix {
            get { return "Micro"; }
        }

        /// <summary>
        /// Returns the symbol of the prefix.
        /// </summary>
        public override string Symbol {
            // This symbol has two letters, so a LinearSubunit built from Micro and Herz reports
            // the symbol "mcHz".
            get { return "mc"; }
        }
    }
}
