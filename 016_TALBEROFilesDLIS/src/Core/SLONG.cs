/*
 * Wraps a signed 32-bit integer and writes it as 4 bytes, most significant first on a
 * little-endian host.
 */
using System;
using System.Globalization;

namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// tip dannyh SLONG
    /// </summary>
    internal class SLONG
    {
        #region Nested classes

        #region Member Variables

        #endregion

        #region Properties

        public int Value
        {
            get;
            set;
        }

        #endregion

        #region Construktions

        public SLONG()
        {
            Value = 0;
        }

        public SLONG(int value)
        {
            Value = value;
        }

        #endregion

        #region Methods

        /// <summary>
        /// převod do nezaměnitelného formátu
        /// </summary>
        /// <returns></returns>
        public byte[] ToBytes()
        {
            byte[] buf = BitConverter.GetBytes(Value);
            // Reverses BitConverter's order: 258 gives 00 00 01 02, and -1 gives FF FF FF FF, its
            // two's-complement form.
            byte[] bytes = { buf[3], buf[2], buf[1], buf[0] };
            return bytes;
        }

        /// <summary>
        /// zpětný převod do zobrazitelného formátu
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Displayed with current-culture formatting, so the minus sign follows the user's
            // settings.
            return Value.ToString(CultureInfo.CurrentCulture);
        }

        #endregion

        #endregion


    }
}
