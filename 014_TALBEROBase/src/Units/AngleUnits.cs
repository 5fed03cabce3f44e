namespace TALBERO.Base.Units
{
    /// <summary>
    /// Set of common angle units
    /// </summary>
    public static class AngleUnits
    {
        /// <summary>
        /// Degree angle unit
        /// </summary>
        public static AngleUnit Degree
        {
            // One shared instance, so units can be compared by reference.
            get { return degree; }
        }

        /// <summary>
        /// Degree unit
        /// </summary>
        private static AngleUnit degree = new Degree();
    }
}
