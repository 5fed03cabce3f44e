namespace TALBERO.Base.Units {
    /// <summary>
    /// Hecto is the SI prefix for a factor of 10^2.
    /// </summary>
    public class Hecto : UnitPrefix {
        /// <summary>
        /// Gets the factor represented by the prefix.
        /// </summary>
        public override double Value {
            // One hundred is held exactly as a double, so multiplying a unit Factor by it adds no
            // rounding of its own here.
            get { return 100; }
        }

        /// <summary>
        /// Returns the prefix symbol.
        /// </summary>
        public override string Prefix {
            get { return "Hecto"; }
        }

        /// <summary>
        /// Returns the symbol of the prefix.
        /// </summary>
        public override string Symbol {
            get { return "h"; }
        }
    }
}
