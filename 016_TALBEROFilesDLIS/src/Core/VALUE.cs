/*
 * Holds one decoded DLIS value: a representation code, a list of raw typed objects and a units
 * string. SetValue appends objects, and the Value property exposes only the first one.
 * ParseTodouble and ToString cast that first object according to Representation_Code. The code and
 * the stored object type must therefore agree, since each branch casts Value directly to the class
 * named by the code. ParseTodouble turns numeric codes into a double, while ToString renders most
 * codes, numeric or textual, through the stored object's own ToString.
 */
using System;
using System.Collections.Generic;

namespace TALBERO.Files.DLIS.Core
{
    #region VALUE
    class VALUE
    {
        /// <summary>
        /// Defaults to IDENT, which matches the placeholder that Value returns when nothing has
        /// been added.
        /// </summary>
        private Dlistype code = Dlistype.IDENT;
        /// <summary>
        /// Every SetValue call appends here, and nothing replaces or clears entries, so repeated
        /// calls accumulate.
        /// </summary>
        private IList<Object> values = new List<Object>();
        private String units = "";
        public Dlistype Representation_Code
        {
            get { return code; }
            set { code = value; }
        }
        /// <summary>
        /// Reads only the first stored object: after SetValue(a) and SetValue(b), Value is a, while
        /// Values holds both.
        /// </summary>
        public Object Value
        {
            get
            {
                if (values.Count > 0)
                {
                    return values[0];
                }
                // With no stored object a new IDENT is returned, so an empty instance yields an
                // IDENT placeholder rather than null.
                return new IDENT();
            }
        }
        public void SetValue(Object value)
        {
            values.Add(value);
        }
        public String Units
        {
            get { return units; }
            set { units = value; }
        }
        public IList<Object> Values
        {
            get { return values; }
        }
        public VALUE()
        {
            this.Representation_Code = Dlistype.IDENT;
        }
        /// <summary>
        /// Gives the first stored object as a double and returns true for the numeric codes handled
        /// below. Every other code, including ISINGL, DTIME and the text codes, sets val to 0 and
        /// returns false.
        /// </summary>
        public bool ParseTodouble(out double val)
        {
            if (this.Representation_Code == Dlistype.SLONG)
            {
                val = ((SLONG)this.Value).Value;
                return true;
            }
            if (this.Representation_Code == Dlistype.FDOUBL)
            {
                FDOUBL fdoubl = (FDOUBL)this.Value;
                // An FDOUBL flagged NAN is reported as not convertible: val becomes 0 and the
                // result is false, so callers can tell it apart from a real zero.
                if (fdoubl.NAN)
                {
                    val = 0;
                    return false;
                }
                val = ((FDOUBL)this.Value).Value;
                return true;
            }
            if (this.Representation_Code == Dlistype.UVARI)
            {
                val = ((UVARI)this.Value).Value;
                return true;
            }
            if (this.Representation_Code == Dlistype.SSHORT)
            {
                val = ((SSHORT)this.Value).Value;
                return true;
            }
            if (this.Representation_Code == Dlistype.SNORM)
            {
                val = ((SNORM)this.Value).Value;
                return true;
            }
            if (this.Representation_Code == Dlistype.USHORT)
            {
                val = ((USHORT)this.Value).Value;
                return true;
            }
            if (this.Representation_Code == Dlistype.UNORM)
            {
                val = ((UNORM)this.Value).Value;
                return true;
            }
            if (this.Representation_Code == Dlistype.ULONG)
            {
                // This converts straight to double, so the full unsigned range is kept.
                val = Convert.ToDouble(((ULONG)this.Value).Value);
                return true;
            }
            if (this.Representation_Code == Dlistype.FSHORT)
            {
                val = ((FSHORT)this.Value).Value;
                return true;
            }
            if (this.Representation_Code == Dlistype.FSINGL)
            {
                val = ((FSINGL)this.Value).Value;
                return true;
            }
            if (this.Representation_Code == Dlistype.VSINGL)
            {
                val = ((VSINGL)this.Value).Value;
                return true;
            }
            val = 0;
            return false;
        }

        /// <summary>
        /// Returns an empty string when the code has no branch below. The first group of checks is
        /// independent and the rest form an else-if chain, but Representation_Code holds a single
        /// value, so at most one branch assigns val.
        /// </summary>
        public override String ToString()
        {
            String val = "";
            if (this.Representation_Code == Dlistype.ASCII)
            {
                val = ((ASCII)this.Value).ToString();
            }
            if (this.Representation_Code == Dlistype.IDENT)
            {
                // Casting a null first entry yields null, so this check keeps a null stored
                // through SetValue from reaching ToString; val then stays empty.
                if ((IDENT)this.Value != null)
                {
                    val = ((IDENT)this.Value).ToString();
                }
            }
            if (this.Representation_Code == Dlistype.OBNAME)
            {
                val = ((OBNAME)this.Value).ToString();
            }
            if (this.Representation_Code == Dlistype.UVARI)
            {
                val = ((UVARI)this.Value).ToString();
            }
            if (this.Representation_Code == Dlistype.UNITS)
            {
                val = ((UNITS)this.Value).ToString();
            }
            if (this.Representation_Code == Dlistype.FSHORT)
            {
                val = ((FSHORT)this.Value).ToString();
            }
            else if (this.Representation_Code == Dlistype.FSINGL)
            {
                val = ((FSINGL)this.Value).ToString();
            }
            else if (this.Representation_Code == Dlistype.ISINGL)
            {
                val = ((ISINGL)this.Value).ToString();
            }
            else if (this.Representation_Code == Dlistype.VSINGL)
            {
                val = ((VSINGL)this.Value).ToString();
            }
            else if (this.Representation_Code == Dlistype.FDOUBL)
            {
                val = ((FDOUBL)this.Value).ToString();
            }
            else if (this.Representation_Code == Dlistype.SSHORT)
            {
                val = ((SSHORT)this.Value).ToString();
            }
            else if (this.Representation_Code == Dlistype.SNORM)
            {
                val = ((SNORM)this.Value).ToString();
            }
            else if (this.Representation_Code == Dlistype.SLONG)
            {
                val = ((SLONG)this.Value).ToString();
            }
            else if (this.Representation_Code == Dlistype.USHORT)
            {
                val = ((USHORT)this.Value).ToString();
            }
            else if (this.Representation_Code == Dlistype.UNORM)
            {
                val = ((UNORM)this.Value).ToString();
            }
            else if (this.Representation_Code == Dlistype.ULONG)
            {
                val = ((ULONG)this.Value).ToString();
            }
            else if (this.Representation_Code == Dlistype.DTIME)
            {
                val = ((DTIME)this.Value).ToString();
            }
            else if (this.Representation_Code == Dlistype.STATUS)
            {
                val = ((STATUS)this.Value).ToString();
            }
            

            return val;
        }
    }
    #endregion VALUE
}
