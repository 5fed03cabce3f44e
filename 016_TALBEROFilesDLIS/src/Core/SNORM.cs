/*
 * Holds a signed 16-bit value for display only; it has no byte conversion.
 */
using System.Globalization;

namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// tip dannyh SNORM
    /// </summary>
    internal class SNORM
    {
        #region Nested classes

        #region Member Variables

        #endregion

        #region Properties

        public short Value
        {
            get;
            set;
        }

        #endregion

        #region Construktions

        public SNORM()
        {
            Value = 0;
        }

        #endregion

        #region Methods

        /// <summary>
        /// zpětný převod do zobrazitelného formátu
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Formats with the current culture, so the negative sign of a value such as -5 follows
            // the user's settings.
            return Value.ToString(CultureInfo.CurrentCulture);
        }

        #endregion

        #endregion


    }
}
