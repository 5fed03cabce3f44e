/*
 * Represents a parameter object, either read from a file or built in code from a name, value and
 * units. The reading constructor collects the long name and every VALUES attribute. The public
 * constructor wraps one supplied value as an ASCII-coded VALUE. Value and Units expose only the
 * first collected entry as text, and both fall back to an empty string when there is none.
 */
using System.Collections.Generic;

namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// Defines a set of Static data values
    /// </summary>
    public class StaticParameter
    {
        private OBNAME objname = new OBNAME();
        /// <summary>
        /// объектное имя OBNAME, определяющее объект
        /// </summary>
        internal OBNAME Objname
        {
            get { return objname; }
        }

        private string longname = "";
        public string Name
        {
            get { return objname.Name; }
        }

        public string LONGNAME
        {
            get { return longname; }
        }

        /// <summary>
        /// Each VALUES attribute appends here, so a parameter that lists the identifier twice ends
        /// up with two entries. Only index 0 is shown by Value and Units.
        /// </summary>
        private IList<VALUE> values = new List<VALUE>();
        /// <summary>
        /// список значений
        /// </summary>
        internal IList<VALUE> VALUES
        {
            get { return values; }
        }

        public string Value
        {
            get 
            {
                string temp = "";
                // The list is created with the object and never replaced, so in practice the count
                // check decides. An empty list gives "".
                if (VALUES != null && VALUES.Count > 0)
                {
                    temp = VALUES[0].ToString();
                }
                return temp;
            }
        }

        public string Units
        {
            get
            {
                if (VALUES != null && VALUES.Count > 0)
                {
                    return VALUES[0].Units;
                }
                return "";
            }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        internal StaticParameter()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        internal StaticParameter(Component_OBJECT Obj)
        {
            objname = new OBNAME(Obj.Objname);
            for (int i = 0; i < Obj.Attributes.Count; i++)
            {
                string identifier = "";
                if (Obj.Attributes[i].Descriptor.L)
                {
                    identifier = Obj.Attributes[i].Lable.Value;
                }
                else
                {
                    identifier = Obj.TEMPLATE[i].Lable.Value;
                }
                VALUE value = Obj.Attributes[i].Value;
                if (value != null)
                {
                    if (identifier == DlisIdentifierResource.LONGNAME)
                    {
                        longname = ((ASCII)value.Value).Value;
                    }
                    else if (identifier == DlisIdentifierResource.VALUES)
                    {
                        values.Add(value);
                    }
                }
            }
        }

        public StaticParameter(string nameParameter, object valueParameter, string unitsParameter, string description)
        {
            // The object name is built from the two fixed numbers and the given name.
            objname = new OBNAME(10, 0, nameParameter);
            longname = description;
            VALUE temp = new VALUE();
            // SetValue runs first, and Representation_Code is then set to ASCII whatever the type
            // of valueParameter was.
            temp.SetValue(valueParameter);
            temp.Representation_Code = Dlistype.ASCII;
            temp.Units = unitsParameter;
            values.Add(temp);
        }
    }
}
