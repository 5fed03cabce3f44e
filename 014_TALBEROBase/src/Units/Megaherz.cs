namespace TALBERO.Base.Units {
	/// <summary>
	/// The megaherz <see cref="FrequencyUnit"/> subdivision.
	/// </summary>
    public class Megaherz : FrequencyUnit {
		#region Properties

        /// <summary>
        /// Gets the factor for converting to the unit basetype. 
        /// </summary>
        public override double Factor { 
            // 1 MHz is 1000000 Hz, so FromHerz(2500000) gives 2.5.
            get { return 1000000; } 
        }

        /// <summary>
        /// Gets the unit name.
        /// </summary>
        public override string Name {
            get { return "Megaherz"; }
        }

        /// <summary>
        /// Gets the unit of symbol.
        /// </summary>
        public override string Symbol {
            get { return "MHz"; }
        }

        /// <summary>
        /// Gets the unit plural.
        /// </summary>
        public override string Plural {
            get { return "Megaherz"; }
        }
		#endregion
    }
}
