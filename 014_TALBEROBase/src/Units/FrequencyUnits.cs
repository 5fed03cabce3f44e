namespace TALBERO.Base.Units {
	/// <summary>
	/// FrequencyUnits instances, for usage in value constructs and providing a
	/// common unit list for use in the TALBERO framework.
	/// </summary>
    public static class FrequencyUnits {
        /// <summary>
        /// These instances are created once and shared; they hold no state, so reusing them across
        /// callers has no side effects.
        /// </summary>
        private static FrequencyUnit herz = new Herz();
        private static FrequencyUnit kiloherz = new Kiloherz();
        private static FrequencyUnit megaherz = new Megaherz();

		#region Properties
        /// <summary>
        /// This always returns the same instance, so comparing by reference with this property
        /// works.
        /// </summary>
        public static FrequencyUnit Herz {
            get { return herz; }
        }

        public static FrequencyUnit Kiloherz {
            get { return kiloherz; }
        }

        public static FrequencyUnit Megaherz {
            get { return megaherz; }
        }
		#endregion
    }
}
