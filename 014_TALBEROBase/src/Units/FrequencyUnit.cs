namespace TALBERO.Base.Units {
    public abstract class FrequencyUnit : LinearUnit	{

		#region Methods

        /// <summary>
        /// Converts a frequency value into the base type of Herz.
        /// </summary>
        /// <param name="value">The value to converto to Herz.</param>
        /// <returns>If FrequencyUnit is passed as the default value, then no conversion is made so that the same value is returned.
        /// Value converted to Herz if any scaled frequency unit value are passed in.</returns>
        public double ToHerz(double value) {
            // This is public so callers can reach the protected ToBase with hertz as the base
            // unit.
            return ToBase(value);
        }

        /// <summary>
        /// Converts a Herz frequency tot he current frequency unit value.
        /// </summary>
        /// <param name="value">The vlue to convert.</param>
        /// <returns>If FrequencyUnit is passed as the default value, then no conversion is made so that the same value is returned.
        /// Value converted to Herz if any scaled frequency unit value are passed in.</returns>
        public double FromHerz(double value) {
            return FromBase(value);
        }
		#endregion

		#region Properties

        /// <summary>
        /// Gets the frequency offset.
        /// </summary>
        public override double Delta { 
            // Frequency scales share zero, so converting between them only multiplies or divides
            // by the factors.
            get { return 0; }
        }
		#endregion
    }
}
