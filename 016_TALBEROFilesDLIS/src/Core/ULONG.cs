/*
 * Holds an unsigned 32-bit value for display only; there is no byte conversion.
 */
using System.Globalization;

namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// tip dannyh ULONG
    /// </summary>
    internal class ULONG
    {
        #region Nested classes

        #region Member Variables

        #endregion

        #region Properties

        /// <summary>
        /// Auto-property with no limits beyond those of uint, 0 to 4294967295.
        /// </summary>
        public uint Value
        {
            get;
            set;
        }

        #endregion

        #region Construktions

        public ULONG()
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
            // Formats through the current culture; a new instance shows 0.
            return Value.ToString(CultureInfo.CurrentCulture);
        }

        #endregion

        #endregion
    }
}
