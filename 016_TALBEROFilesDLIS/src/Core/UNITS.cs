/*
 * Holds a units text with a one-byte length and writes it as the length byte followed by the ASCII
 * bytes. Unlike IDENT, it keeps the text's case.
 */
using System;
using System.Text;

namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// tip dannyh UNITS
    /// </summary>
    internal class UNITS
    {
        #region Nested classes

        #region Member Variables

        private byte length;

        private string text;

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

        public string Value
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        #endregion

        #region Constructions

        public UNITS()
        {
            Length = 0;
            Value = "";
        }

        /// <summary>
        /// Copies length and text from the source, which must not be null because it is
        /// dereferenced without a check.
        /// </summary>
        public UNITS(UNITS I)
        {
            Length = I.Length;
            Value = I.Value;
        }

        public UNITS(string text)
        {
            // Convert.ToByte throws OverflowException for text over 255 characters.
            Length = Convert.ToByte(text.Length);
            Value = text;
        }

        #endregion

        #region Methods

        /// <summary>
        /// převod do nezaměnitelného formátu
        /// </summary>
        /// <returns></returns>
        public byte[] ToBytes()
        {
            byte[] text_bytes = Encoding.ASCII.GetBytes(text);
            // The buffer comes from the length field, so Length must match the text; "m/s" with
            // Length 3 gives 03 6D 2F 73. Encoding.ASCII writes characters outside ASCII as '?'.
            byte[] bytes = new byte[1 + length];
            bytes[0] = length;
            text_bytes.CopyTo(bytes, 1);
            return bytes;
        }

        /// <summary>
        /// zpětný převod do zobrazitelného formátu
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return text;
        }

        #endregion

        #endregion
    }
}
