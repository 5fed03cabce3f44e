namespace TALBERO.Base.Units {
	/// <summary>
	/// Unit prefix. 
	/// </summary>
	/// <remarks>
	/// http://en.Wikipedia.org/wiki/SI_unit_prefix
	/// </remarks>
    public abstract class UnitPrefix {
        /// <summary>
        /// Gets the value that is represented by the prefix.
        /// </summary>
        public abstract double Value { get; }

        /// <summary>
        /// Returns the prefix symbol.
        /// </summary>
        public abstract string Symbol { get; }

        /// <summary>
        /// Gets the name of the prefix in English.
        /// </summary>
        public abstract string Prefix { get; }
    }
}
