/*
 * Holds a signed 8-bit value, -128 to 127, for display only; there is no byte conversion.
 */
using System.Globalization;

namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// tip dannyh SSHORT
    /// </summary>
    internal class SSHORT
    {
        #region Nested classes

        #region Member Variables

        #endregion

        #region Properties

        public sbyte Value
        {
            get;
            set;
        }

        #endregion

        #region Construktions

        public SSHORT()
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
            // Formats with the current culture, which decides how the negative sign of a value
            // such as -3 is written.
            return Value.ToString(CultureInfo.CurrentCulture);
        }

        #endregion

        #endregion


    }
}
