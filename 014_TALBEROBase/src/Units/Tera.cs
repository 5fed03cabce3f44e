namespace TALBERO.Base.Units {
    /// <summary>
    /// Tera is the SI prefix for a factor of 10^12.
    /// </summary>
    public class Tera :UnitPrefix {
        /// <summary>
        /// Gets the factor represented by the prefix.
        /// </summary>
        public override double Value {
            // Ten to the twelfth is held exactly as a double; its product with a base Factor of 1
            // is still exact, giving Factor 1000000000000.
            get { return 1000000000000; }
        }

        /// <summary>
        /// Returns the prefix symbol.
        /// </summary>
        public override string Prefix {
            get { return "Tera"; }
        }

        /// <summary>
        /// Returns the symbol of the prefix.
        /// </summary>
        public override string Symbol {
            get { return "T"; }
        }
    }
}
