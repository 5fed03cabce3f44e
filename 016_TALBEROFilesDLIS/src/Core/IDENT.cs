/*
 * Holds an identifier text, upper-cased on every assignment, with a one-byte length, and writes it
 * as that length byte followed by the ASCII bytes.
 */
using System.Text;

namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// tip dannyh IDENT
    /// </summary>
    internal class IDENT
    {
        #region Nested classes

        #region Member Variables

        private byte length;

        private string text;

        #endregion

        #region Protperties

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
                // ToUpper runs on each assignment, so "gr" is stored and written as "GR".
                text = value.ToUpper();
            }
        }

        #endregion

        #region Construktions

        public IDENT()
        {
            Length = 0;
            Value = "";
        }

        public IDENT(IDENT I)
        {
            // A null source leaves Length at 0 and the text null.
            if (I != null)
            {
                Length = I.Length;
                Value = I.Value;
            }
        }

        public IDENT(string text)
        {
            // Convert.ToByte throws OverflowException for text longer than 255 characters.
            Length = System.Convert.ToByte(text.Length);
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
            // The buffer is sized from the length field, not from the text, so Length must equal
            // the character count; "ABC" with Length 3 gives 03 41 42 43.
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
