/*
 * Wraps a double with a separate not-a-number flag, and writes it as 8 bytes, most significant
 * first on a little-endian host, or as eight 0xFF bytes when flagged.
 */
using System;
using System.Globalization;

namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// tip dannyh FDOUBL
    /// </summary>
    internal class FDOUBL
    {
        #region Nested classes

        #region Member Variables

        public double Value;

        public bool NAN;

        #endregion

        #region Construktions

        public FDOUBL()
        {
            Value = 0;
        }

        /// <summary>
        /// A NaN argument sets only the flag and leaves Value at 0, so ToString and ToBytes test
        /// the flag first.
        /// </summary>
        public FDOUBL(double value)
        {
            if (double.IsNaN(value))
            {
                NAN = true;
            }
            else
            {
                Value = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// převod do nezaměnitelného formátu
        /// </summary>
        /// <returns></returns>
        public byte[] ToBytes()
        {
            if (NAN)
            {
                byte[] res = new byte[8];
                for (int i = 0; i < 8; i++)
                {
                    res[i] = 255;
                }
                return res;
            }

            byte[] buf = BitConverter.GetBytes(Value);
            // Reverses BitConverter's byte order. On a little-endian machine 1.0 comes out as 3F
            // F0 00 00 00 00 00 00.
            byte[] bytes = { buf[7], buf[6], buf[5], buf[4], buf[3], buf[2], buf[1], buf[0] };
            return bytes;

        }
        /// <summary>
        /// zpětný převod do zobrazitelného formátu
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            if (!NAN)
            {
                return Value.ToString(CultureInfo.CurrentCulture);
            }
            // A flagged value displays as an empty string.
            return "";
        }

        #endregion

        #endregion
    }
}
