/*
 * Holds a single-precision value that can be set but is read back only through ToString; it has no
 * byte conversion.
 */
using System.Globalization;

namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// tip dannyh ISINGL
    /// </summary>
    internal class ISINGL
    {
        #region Nested classes

        #region Member Variables

        private float singleValue;

        #endregion

        #region Properties

        public float Value
        {
            set
            {
                singleValue = value;
            }
        }
        #endregion

        #region Construktions

        public ISINGL()
        {
            singleValue = 0;
        }

        #endregion

        #region Methods

        /// <summary>
        /// zpětný převod do zobrazitelného formátu
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Uses the current culture, so the decimal separator follows the user's settings.
            return singleValue.ToString(CultureInfo.CurrentCulture);
        }

        #endregion

        #endregion
    }
}
