namespace TALBERO.Base.Units {
    /// <summary>
    /// Kilo is the SI prefix for a factor of 10^3.
    /// </summary>
    public class Kilo : UnitPrefix {
        /// <summary>
        /// Gets the factor represented by the prefix.
        /// </summary>
        public override double Value {
            // One thousand is held exactly as a double, so a kilo subunit of Herz gets Factor 1 *
            // 1000 = 1000 with no rounding.
            get { return 1000; }
        }

        /// <summary>
        /// Returns the prefix symbol.
        /// </summary>
        public override string Prefix {
            get { return "Kilo"; }
        }

        /// <summary>
        /// Returns the symbol of the prefix.
        /// </summary>
        public override string Symbol {
            // Capital K is used, so a kilo subunit of Herz reports "KHz", while the separate
            // Kiloherz class reports "kHz".
            get { return "K"; }
        }
    }
}
