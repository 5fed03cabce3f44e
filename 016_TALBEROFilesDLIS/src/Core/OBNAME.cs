/*
 * Combines a numeric origin, a one-byte copy number and an identifier into one name. It exposes
 * them either as three separately serialized byte arrays or as display strings. The origin is
 * copied on assignment, while the identifier is stored by reference.
 */
using System;
using System.Globalization;
using System.Collections.Generic;


namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// Tip dannyh Object Name
    /// </summary>
    internal class OBNAME
    {
        #region Nested classes

        #region Member Variables

        private UVARI origin;

        private byte copyNumber;

        private IDENT text;

        #endregion

        #region Properties

        /// <summary>
        /// Sobiret vse v odnu stroku
        /// </summary>
        public string Name
        {
            // Appends the copy number only when it is above zero, so "GR" with copy 2 gives "GR2"
            // and copy 0 gives "GR".
            get
            {
                string res = text.Value;

                if (copyNumber > 0)
                {
                    res += copyNumber.ToString(CultureInfo.CurrentCulture);
                }

                return res;
            }
        }

        public UVARI Origin
        {
            get
            {
                return origin;
            }
            set
            {
                // Wraps the assigned value in a new UVARI, so later changes to the caller's object
                // do not reach this name; a null assignment yields an origin of 0.
                origin = new UVARI(value);
            }
        }

        public byte CopyNumber
        {
            get
            {
                return copyNumber;
            }
            set
            {
                copyNumber = value;
            }
        }

        public IDENT Text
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

        public OBNAME()
        {
            Origin = new UVARI();
            CopyNumber = 0;
            Text = new IDENT();
        }

        public OBNAME(OBNAME O)
        {
            if (O != null)
            {
                Origin = new UVARI(O.Origin);
                CopyNumber = O.CopyNumber;
                Text = new IDENT(O.Text);
            }
        }

        public OBNAME(int origin, byte copy, string name)
        {
            Origin = new UVARI(origin);
            CopyNumber = copy;
            Text = new IDENT(name);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the origin, copy and identifier encodings in that order for the caller to
        /// concatenate. OBNAME(5, 0, "depth") gives [05], [00], [05 44 45 50 54 48].
        /// </summary>
        public IList<byte[]> ToListBytes()
        {
            IList<byte[]> res = new List<byte[]>();

            byte[] buf = origin.ToBytes();
            res.Add(buf);

            byte[] c_buf = new byte[1];
            c_buf[0] = CopyNumber;
            res.Add(c_buf);

            buf = text.ToBytes();
            res.Add(buf);

            return res;
        }

        public override string ToString()
        {
            string res = "";
            // Joins origin, copy number and identifier with " & ", e.g. "5 & 0 & DEPTH".
            res = Origin.ToString() + " & " + CopyNumber.ToString(CultureInfo.CurrentCulture) + " & " + Text.ToString();
            return res;
        }

        #endregion

        #endregion
    }
}
