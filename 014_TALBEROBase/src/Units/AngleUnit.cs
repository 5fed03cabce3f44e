namespace TALBERO.Base.Units
{
    /// <summary>
    /// Provides an abstract base class for angle unit implementations.
    /// </summary>
    /// <remarks>AngleUnit and LengthUnit are "decimal" units in the sense that
    /// they are assigned a delta of zero. It is required by the <see cref="LinearConverter"/>
    /// implementation.
    /// </remarks>
    public abstract class AngleUnit : LinearUnit
    {
        /// <summary>
        /// Adds no members; it groups angle units under LinearUnit so the converter can tell them
        /// apart from other unit kinds.
        /// </summary>
        protected AngleUnit() :
            base()
        {
        }
    }
}
