/*
 * Reads a zone object into a name, a description, a domain name and two bounds. Description and
 * domain are kept as typed ASCII and IDENT objects. Maximum and minimum are stored as the text
 * returned by VALUE.ToString. Labels are resolved per attribute, from the attribute or else the
 * same-index template entry, and unmatched labels are ignored.
 */
namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// Defines a domain of values (e.g. time) over which simultaneously recorded data is 
    /// recorded and a name to be associated with the domain.
    /// </summary>
    public class StaticZone
    {
        #region Поля

        // Zone description or qualifying comments
        private ASCII description;

        // Name of domain
        private IDENT domain;

        // Zone maximum
        private string maximum;

        // Zone minimum
        private string minimum;

        private OBNAME objname = new OBNAME();

        #endregion

        #region Свойства

        /// <summary>
        /// объектное имя OBNAME, определяющее объект
        /// </summary>
        internal OBNAME Objname
        {
            get { return objname; }
        }

        public string Name
        {
            get { return objname.Name; }
        }

        public string DESCRIPTION
        {
            get 
            {
                if (description != null)
                {
                    return description.Value;
                }
                return "";
            }
        }

        public string DOMAIN
        {
            get 
            {
                if (domain != null)
                {
                    // Reads the IDENT payload directly.
                    return domain.Value;
                }
                return "";
            }
        }

        /// <summary>
        /// Returns null, not an empty string, when no MAXIMUM attribute with a value was read. This
        /// differs from DESCRIPTION and DOMAIN.
        /// </summary>
        public string MAXIMUM
        {
            get { return maximum; }
        }

        public string MINIMUM
        {
            get { return minimum; }
        }

        #endregion

        #region Конструктор

        /// <summary>
        /// Default constructor.
        /// </summary>
        internal StaticZone()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        internal StaticZone(Component_OBJECT Obj)
        {
            objname = new OBNAME(Obj.Objname);
            for (int i = 0; i < Obj.Attributes.Count; i++)
            {
                string identifier = "";
                // The label comes from the attribute when Descriptor.L is set, and otherwise from
                // TEMPLATE at the same index.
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
                    if (identifier == DlisIdentifierResource.DESCRIPTION)
                    {
                        description = (ASCII)value.Value;
                    }
                    else if (identifier == DlisIdentifierResource.DOMAIN)
                    {
                        domain = (IDENT)value.Value;
                    }
                    else if (identifier == DlisIdentifierResource.MAXIMUM)
                    {
                        // Converted to text at once, so the representation code and units are not
                        // kept as separate values.
                        maximum = value.ToString();
                    }
                    else if (identifier == DlisIdentifierResource.MINIMUM)
                    {
                        minimum = value.ToString();
                    }
                }
            }
        }
        #endregion
    }
}
