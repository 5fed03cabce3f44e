/*
 * Holds a float with a separate NaN flag, and writes it as a 4-byte IEEE 754 single. It builds the
 * sign, the biased exponent and the 23-bit fraction by hand and packs them most significant byte
 * first.
 */
using System;
using System.Globalization;

namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// tip dannyh FSINGL
    /// </summary>
    internal class FSINGL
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

        public FSINGL()
        {
            floatValue = 0;
        }

        public FSINGL(double value)
        {
            if (double.IsNaN(value))
            {
                NaN = true;
            }
            else
            {
                Value = (float)value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The byte casts keep only the low bit of E at the top of the second byte, with the upper
        /// 7 bits of F below it.
        /// </summary>
        private byte[] SEF2Bytes(byte S, byte E, uint F)
        {
            byte[] res = { (byte)((S << 7) + (E >> 1)), (byte)((E << 7) + (F >> 16)), (byte)((F >> 8) & 255), (byte)(F & 255) };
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

            // The flag is tested before the zero check because a NaN object keeps Value at 0. NaN
            // becomes exponent 255 with fraction 1, giving 7F 80 00 01.
            if (NaN)
            {
                E = 255;
                F = 1;
            }
            else if (Value == 0)
            {
                E = 0;
                F = 0;
            }
            else if (float.IsInfinity(Value))
            {
                E = 255;
                F = 0;
            }
            else
            {
                S = (byte)((Value < 0) ? 1 : 0);
                float val = (float)Math.Abs(Value);
                // The exponent is the floor of log2 plus bias 127, via the byte cast. For 6.0,
                // log2 is about 2.585, so E is 129 and F is (6 / 4 - 1) * 2^23 = 4194304, packed
                // as 40 C0 00 00.
                E = (byte)((Math.Log(val) / Math.Log(2)) + 127);

                F = (uint)((((val) / Math.Pow(2, (E - 127))) - 1) * 8388608);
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
