/*
 * Decodes the attribute byte of a logical record segment header into eight flags. BitArray numbers
 * bits from the least significant, so the most significant bit becomes b1_format and the least
 * significant becomes b8_Padding.
 */
using System;
using System.Collections;

namespace TALBERO.Files.DLIS.Core
{
    /// <summary>Класс хранит в себе все атрибуты одного сегмента</summary>
    internal class Attr
    {
        #region VARIABLES
        private BitArray Bits = null;

        public bool b1_format = false;
        public bool b2_not_first = false;
        public bool b3_not_last = false;
        public bool b4_encript = false;
        public bool b5_LRSEP = false;
        public bool b6_checksum = false;
        public bool b7_length = false;
        public bool b8_Padding = false;
        #endregion

        public Attr(byte Byte)
        {
            // Example: byte 0xA0 sets Bits[7] and Bits[5], so only b1_format and b3_not_last are
            // true.
            Bits = new BitArray(new byte[] { Byte });
            b1_format = Bits[7];
            b2_not_first = Bits[6];
            b3_not_last = Bits[5];
            b4_encript = Bits[4];
            b5_LRSEP = Bits[3];
            b6_checksum = Bits[2];
            b7_length = Bits[1];
            b8_Padding = Bits[0];
        }



    }
}
