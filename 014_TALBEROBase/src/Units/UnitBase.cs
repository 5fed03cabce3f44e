namespace TALBERO.Base.Units {
    /// <summary>
    /// Abstract class that should be derived by any unit measurement.
    /// </summary>
    /// <remarks>
    /// The Unit class defines the common list of metric units used for computory measurement.
    /// 
    /// This class uses derived conversion for simple linear conversions, and offset conversions for 
    /// in temperature scales.
    /// </remarks>
    public abstract class UnitBase {
        #region Methods

        /// <summary>
        /// Converts a value from one unit to another compatible unit.
        /// </summary>
        /// <param name="from">Unit to convert from.</param>
        /// <param name="to">Unit to convert to.</param>
        /// <param name="value">The value to convert.</param>
        /// <returns>The converted value.</returns>
        /// <exception cref="UnitsNotCompatibleException">Is thrown when the units are not compatible with 
        /// those of the current units.</exception>
        public static double Convert(UnitBase from, UnitBase to, double value) {
            // Compatibility means only that both units have the same direct base class; a
            // LinearSubunit and a FrequencyUnit subclass fail this test even when both measure
            // frequency.
            if (!from.GetType().BaseType.Equals(to.GetType().BaseType)) {
                // The message comes from UnitsResources, so its text follows the resource culture
                // rather than being fixed here.
                throw new UnitsNotCompatibleException();
            }

            // convert the value into the base unit of 'to'
            value = from.ToBase(value);

            // and convert to the measured unit
            double result = to.FromBase(value);

            // The conversion goes through the base unit, so for example 2 kHz gives 2000 Hz in
            // base and then 2000 / 1000000 = 0.002 MHz.
            return result;
        }

        /// <summary>
        /// Indicates whether a string is an allowable symbol for a unit.
        /// </summary>
        /// <param name="symbol">String indicating the symbol to test.</param>
        /// <returns>True if the passed string is a valid symbol for the unit.</returns>
        public virtual bool AllowableSymbol(string symbol) {
            // Null and empty strings are rejected before comparing, so no symbol ever matches
            // them.
            if (string.IsNullOrEmpty(symbol))
                return false;

            // The match ignores case, so "khz" and "KHZ" both pass for a unit whose Symbol is
            // "kHz", and "mhz" matches "MHz".
            if (symbol.Equals(Symbol, System.StringComparison.OrdinalIgnoreCase))
                return true;

            // Only the single Symbol is accepted here; derived units override this method to allow
            // other spellings.
            return false;
        }

        /// <summary>
        /// Converts the value in this unit into the base type value.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Value converted to its base type. By default the method returns the same value.</returns>
        protected abstract double ToBase(double value);

        /// <summary>
        /// Converts the value in the base unit type to this unit.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Value converted to the current unit. By default the method returns the same value.</returns>
        protected abstract double FromBase(double value);
        #endregion

        #region Properties

        /// <summary>
        /// Gets the name of the unit, expressed as a string.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Gets the symbol of the unit, expressed as a string.
        /// </summary>
        public abstract string Symbol { get; }

        /// <summary>
        /// Gets the plural name of the unit, expressed as a string.
        /// </summary>
        public abstract string Plural { get; }
        #endregion
    }
}
