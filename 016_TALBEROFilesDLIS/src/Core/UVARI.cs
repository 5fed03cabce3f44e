/*
 * Holds an integer with a separate Length byte and writes it in 1, 2 or 4 bytes, chosen from the
 * value alone; ToBytes does not read Length. The top bits of the first byte give the size: top bit
 * clear for one byte, 10 for two bytes, 11 for four.
 */
using System;
using System.Globalization;


namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// tip dannyh UVARI
    /// </summary>
    internal class UVARI
    {
        #region Nested classes

        #region Member Variables

        private byte length;

        private int intValue;

        #endregion

        #region Properties

        public byte Length
        {
            get
            {
                return length;
            }
            set
            {
                length = value;
            }
        }

        public int Value
        {
            get
            {
                return intValue;
            }
            set
            {
                intValue = value;
            }
        }

        #endregion

        #region Constructions

        public UVARI()
        {
            Length = 1;
            Value = 0;
        }

        public UVARI(UVARI U)
        {
            // A null source leaves Length and Value at 0.
            if (U != null)
            {
                Length = U.Length;
                Value = U.Value;
            }
        }

        public UVARI(byte length, int value)
        {
            Length = length;
            Value = value;
        }

        /// <summary>
        /// Sets Length to 0 here, whereas the parameterless constructor uses 1; neither affects the
        /// encoding.
        /// </summary>
        public UVARI(int value)
        {
            Length = 0;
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
            byte[] buf = Types.Int32ToBytes(intValue);
            // Values below 128 fit one byte as they are: 127 gives 7F.
            if (intValue < Math.Pow(2, 7)) //menee 7
            {
                byte[] bytes = new byte[1];
                bytes[0] = buf[0];
                return bytes;
            }
            if (intValue < Math.Pow(2, 14))// menee 14
            {
                byte[] bytes = new byte[2];
                // Sets the top bit to mark two bytes: 300 (0x012C) gives 81 2C.
                bytes[0] = (byte)(buf[1] + 128);
                bytes[1] = buf[0];
                return bytes;
            }
            if (intValue < Math.Pow(2, 30))//az 30
            {
                byte[] bytes = new byte[4];
                bytes[3] = buf[0];
                bytes[2] = buf[1];
                bytes[1] = buf[2];
                // Adds 64 + 128 to mark four bytes: 70000 (0x11170) gives C0 01 11 70.
                bytes[0] = (byte)(buf[3] + 64 + 128);
                return bytes;
            }
            // Values of 2^30 or more have no encoding and return null.
            return null;
        }

        /// <summary>
        /// zpětný převod do zobrazitelného formátu
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string res = "";
            res = Value.ToString(CultureInfo.CurrentCulture);
            return res;
        }

        #endregion

        #endregion
    }
}
