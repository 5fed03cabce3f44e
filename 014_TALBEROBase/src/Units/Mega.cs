namespace TALBERO.Base.Units {
    /// <summary>
    /// Mega is the SI prefix for a factor of 10^6.
    /// </summary>
    public class Mega : UnitPrefix {
        /// <summary>
        /// Gets the factor represented by the prefix.
        /// </summary>
        public override double Value {
            // One million is held exactly as a double; a mega subunit of Herz gets Factor 1 *
            // 1000000, the same as the Megaherz class.
            get { return 1000000; }
        }

        /// <summary>
        /// Returns the prefix symbol.
        /// </summary>
        public override string Prefix {
            get { return "Mega"; }
        }

        /// <summary>
        /// Returns the symbol of the prefix.
        /// </summary>
        public override string Symbol {
            get { return "M"; }
        }
    }
}
