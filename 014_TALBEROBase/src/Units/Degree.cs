namespace TALBERO.Base.Units
{
    /// <summary>
    /// Class describing the measurment of angles in degree
    /// </summary>
    public class Degree : AngleUnit
    {
        #region Public Properties

        /// <summary>
        /// Degree angle is set to have a zero internal datum.
        /// </summary>
        public override double Delta
        {
            // Zero offset means conversion is a pure scale by Factor, which the converter requires
            // for angle units.
            get { return 0.0; }
        }

        /// <summary>
        /// Scale factor of the angle relative to
        /// its base unit. In this case,
        /// the scale factor is one.
        /// </summary>
        public override double Factor
        {
            // Degree is the base angle unit, so other angle units are expressed as multiples of
            // it.
            get { return 1.0; }
        }

        /// <summary>
        /// Name: degree
        /// </summary>
        public override string Name
        {
            get { return "Degree"; }
        }

        /// <summary>
        /// Symbol: °
        /// </summary>
        public override string Symbol
        {
            // Symbol and names are fixed strings, not taken from the localized unit resources.
            get { return "°"; }
        }

        /// <summary>
        /// Name used when the Quantity is other then one
        /// </summary>
        public override string Plural
        {
            get { return "Degrees"; }
        }
        #endregion
    }
}
