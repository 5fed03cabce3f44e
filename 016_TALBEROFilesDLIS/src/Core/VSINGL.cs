/*
 * Holds a float with a separate NaN flag and writes it as 4 bytes. It uses exponent bias 128 and a
 * fraction normalised to [0.5, 1), and swaps the two bytes of each 16-bit half relative to
 * FSINGL's order.
 */
using System;
using System.Globalization;

namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// tip dannyh VSINGL
    /// </summary>
    internal class VSINGL
    {
        #region Nested classes

        #region Member Variables

        private float floatValue;

        public bool NaN;

        #endregion

        #region Properties

        public float Value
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

        public VSINGL()
        {
            floatValue = 0;
        }


        public VSINGL(float value)
        {
            floatValue = value;
            if (float.IsNaN(value))
            {
                NaN = true;
            }

        }

        public VSINGL(double value)
        {
            floatValue = (float)value;
            if (double.IsNaN(value))
            {
                NaN = true;
            }

        }

        #endregion

        #region Methods

        private byte[] SEF2Bytes(byte S, byte E, uint F)
        {
            byte[] res = new byte[4];
            // Byte 1 takes the sign and the upper 7 exponent bits, and byte 0 takes the lowest
            // exponent bit over the top fraction bits. Bytes 3 and 2 hold the middle and low
            // fraction bytes.
            res[1] = (byte)((S << 7) + (E >> 1));
            res[0] = (byte)((E << 7) + (F >> 16));
            res[3] = (byte)((F >> 8) & 255);
            res[2] = (byte)(F & 255);
            return res;
        }
        
        /// <summary>
        /// převod do nezaměnitelného formátu
        /// </summary>
        /// <returns></returns>
        public byte[] ToBytes()
        {
            byte S = 0;
            byte E = 0;
            uint F = 0;

            if (NaN)
            {
                // Tested first, since a NaN Value would otherwise reach the log-based branch. NaN
                // becomes sign 1 with zero exponent and fraction, written as 00 80 00 00.
                E = 0;
                S = 1;
            }
            else if (Value == 0)
            {
                E = 0;
                S = 0;
            }
            else
            {
                S = (byte)((Value < 0) ? 1 : 0);
                float value = (float)Math.Abs(Value);
                // E is floor(log2 v) + 129, so for 6.0 E is 131 and F is (6 / 8 - 0.5) * 2^24 =
                // 4194304, written as C0 41 00 00.
                E = (byte)((Math.Log(value) / Math.Log(2)) + 1 + 128);
                F = (uint)(((value / Math.Pow(2, (E - 128))) - 0.5) * 16777216);
            }


            return SEF2Bytes(S, E, F);

        }
               
        /// <summary>
        /// zpětný převod do zobrazitelného formátu
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            if (!NaN)
            {
                return floatValue.ToString(CultureInfo.CurrentCulture);
            }
            return "";
        }

        #endregion

        #endregion
    }
}
