#region Using

using TALBERO.Base;
using TALBERO.Base.Units;

#endregion // Using

namespace TALBERO.Data
{

    #region [.Canal2DKind.]

    /// <summary>
    /// Represents a evolvent kind of 2D canals.
    /// </summary>
    public class Evolvent : Canal2DKind
    {
        #region Overrides

        /// <summary>
        /// Returns units of kind.
        /// </summary>
        public override UnitBase Units
        {
            // Two-dimensional evolvent kind measured in degrees.
            get
            {
                return AngleUnits.Degree;
            }
        }
        #endregion
    }

    #endregion // Canal2DKind

}
