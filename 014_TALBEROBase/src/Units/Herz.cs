namespace TALBERO.Base.Units {
	/// <summary>
	/// The Herz <see cref="FrequencyUnit"/> subdivision.
	/// </summary>
    public class Herz : FrequencyUnit	{
		#region Properties

        /// <summary>
        /// Gets the factor for converting to the unit basetype. 
        /// </summary>
        public override double Factor { 
            // Hertz is the base unit, so a factor of 1 makes ToHerz and FromHerz return the same
            // value.
            get { return 1; } 
        }

        /// <summary>
        /// Gets the unit name.
        /// </summary>
        public override string Name {
            get { return "Herz"; }
        }

        /// <summary>
        /// Gets the unit of symbol.
        /// </summary>
        public override string Symbol {
            get { return "Hz"; }
        }

        /// <summary>
        /// Gets the unit plural.
        /// </summary>
        public override string Plural {
            get { return "Herz"; }
        }
		#endregion
    }
}
