/*
 * Wraps an unsigned 16-bit value and writes it as 2 bytes, most significant first on a
 * little-endian host.
 */
using System;
using System.Globalization;

namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// tip dannyh UNORM
    /// </summary>
    internal class UNORM
    {
        #region Nested classes

        #region Member Variables

        #endregion

        #region Properties

        public ushort Value
        {
            get;
            set;
        }

        #endregion

        #region Construktions

        public UNORM()
        {
            Value = 0;
        }

        /// <summary>
        /// Stores the value as given; the full 0 to 65535 range fits the two output bytes.
        /// </summary>
        public UNORM(ushort value)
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
            // Swaps BitConverter's pair: 0x1234 gives 12 34, and 300 gives 01 2C.
            byte[] bytes = { buf[1], buf[0] };
            return bytes;
        }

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
