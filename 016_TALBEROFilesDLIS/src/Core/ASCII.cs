/*
 * Holds a text value together with a separately stored length, and serializes them as that
 * length's variable-size prefix followed by one byte per character. The length is derived from the
 * text only in the string constructor. Assigning Value later leaves Length unchanged, so both must
 * be kept in step before ToBytes is called.
 */
using System;
using System.Linq;
using System.Text;

namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// tip dannyh ASCII
    /// </summary>
    internal class ASCII
    {
        #region Nested classes

        #region Member Variables

        private UVARI length;

        private string text;

        #endregion

        #region Properties

        public UVARI Length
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

        public ASCII()
        {
            Length = new UVARI();
            Value = "";
        }


        /// <summary>
        /// Converts each character to its own byte. Convert.ToByte throws for any character above
        /// 255, and the catch then re-encodes the whole string with Encoding.ASCII, where non-ASCII
        /// characters become '?'.
        /// </summary>
        private byte[] textToBytes()
        {

            try
            {
                string txt = text.ToString();
                byte[] bts = new byte[txt.Length];
                for (int j = 0; j < txt.Length; j++)
                {
                    bts[j] = Convert.ToByte(txt[j]);
                }

                return bts;
            }
            catch (Exception)
            {
                return Encoding.ASCII.GetBytes(text);
            }
        }

        public ASCII(string text)
        {
            Length = new UVARI(text.Length);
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
            byte[] len = length.ToBytes();
            byte[] text_bytes = textToBytes();
            // The buffer is sized by the prefix length plus the character count, e.g. "ab" with
            // Length 2 gives 02 61 62.
            byte[] bytes = new byte[len.Count() + text.Length];
            len.CopyTo(bytes, 0);
            text_bytes.CopyTo(bytes, len.Count());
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
