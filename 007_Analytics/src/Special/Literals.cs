/*
 * Holds the display names shared by the Bessel function classes and the Bessel derivative classes.
 * Each name is a letter followed by a subscript digit taken from Symbols.SubscriptDigits.
 */
namespace Analytics.Special {
    /// <exclude/>
    public static class Literals {
        public static readonly char ZeroIndex;
        public static readonly char OneIndex;
        public static readonly string BesselIName;
        public static readonly string BesselJName;
        public static readonly string BesselKName;
        public static readonly string BesselYName;
        public static readonly string BesselI0Name;
        public static readonly string BesselJ0Name;
        public static readonly string BesselK0Name;
        public static readonly string BesselY0Name;
        public static readonly string BesselI1Name;
        public static readonly string BesselJ1Name;
        public static readonly string BesselK1Name;
        public static readonly string BesselY1Name;

        /// <summary>
        /// Assignment order matters: the subscript characters and single-letter names are set
        /// before the combined names. Otherwise the combined names would be built from the default
        /// values '\0' and null.
        /// </summary>
        static Literals() {
            ZeroIndex = Symbols.SubscriptDigits[0];
            OneIndex = Symbols.SubscriptDigits[1];
            BesselIName = "I";
            BesselJName = "J";
            BesselKName = "K";
            BesselYName = "Y";
            // For example, BesselI0Name is "I" followed by the character at index 0 of
            // Symbols.SubscriptDigits.
            BesselI0Name = BesselIName + ZeroIndex;
            BesselJ0Name = BesselJName + ZeroIndex;
            BesselK0Name = BesselKName + ZeroIndex;
            BesselY0Name = BesselYName + ZeroIndex;
            BesselI1Name = BesselIName + OneIndex;
            BesselJ1Name = BesselJName + OneIndex;
            BesselK1Name = BesselKName + OneIndex;
            BesselY1Name = BesselYName + OneIndex;
        }
    }
}
