/*
 * Holds a floating-point value that is only stored and displayed; this class has no byte
 * conversion.
 */
using System.Globalization;

namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// tip dannyh FSHORT
    /// </summary>
    internal class FSHORT
    {
        #region Nested classes

        #region Member Variables

        private double floatValue;

        #endregion

        #region Properties

        /// <summary>
        /// Plain get/set over the backing field, with no range check.
        /// </summary>
        public double Value
        {
            get
            {
                return floatValue;
            }
            set
            {
                floatValue = value;
            }
        }

        #endregion

        #region Construktions

        public FSHORT()
        {
            floatValue = 0;
        }

        #endregion

        #region Methods

        /// <summary>
        /// zpětný převod do zobrazitelného formátu
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Formatting uses the current culture, so the decimal separator follows the user's
            // settings, e.g. 1.5 may show as 1,5.
            return floatValue.ToString(CultureInfo.CurrentCulture);
        }

        #endregion

        #endregion
    }
}
