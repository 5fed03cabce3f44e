namespace TALBERO.Base.Units {
	/// <summary>
	/// The kiloherz <see cref="FrequencyUnit"/> subdivision.
	/// </summary>
    public class Kiloherz : FrequencyUnit	{
		#region Properties

        /// <summary>
        /// Gets the factor for converting to the unit basetype. 
        /// </summary>
        public override double Factor { 
            // 1 kHz is 1000 Hz, so ToHerz(2.5) gives 2500.
            get { return 1000; } 
        }

        /// <summary>
        /// Gets the unit name.
        /// </summary>
        public override string Name {
            get { return "Kiloherz"; }
        }

        /// <summary>
        /// Gets the unit of symbol.
        /// </summary>
        public override string Symbol {
            // The lowercase k differs from the Kilo prefix symbol "K", so this is not the same
            // symbol a LinearSubunit would build.
            get { return "kHz"; }
        }

        /// <summary>
        /// Gets the unit plural.
        /// </summary>
        public override string Plural {
            get { return "Kiloherz"; }
        }
		#endregion
    }
}
