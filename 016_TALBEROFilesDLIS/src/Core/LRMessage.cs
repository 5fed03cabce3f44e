/*
 * Reads a message object into string fields. The type comes from an IDENT value and the text from
 * an ASCII value. Time and the four depth and drift values are kept as the VALUE's ToString output
 * rather than as numbers. The constructor resolves each attribute's label, from the attribute
 * itself or else from the template entry at the same index, and dispatches on it. Any field with
 * no matching attribute, or whose attribute value is null, stays null.
 */
namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// Defines a log record that is an error message.
    /// </summary>
    public class LRMessage
    {
        #region Поля

        private OBNAME objname = new OBNAME();
        
        /// <summary>
        /// The getters return these fields directly, so callers see null rather than an empty
        /// string for missing attributes.
        /// </summary>
        private string messageType;
        private string time;
        private string boreholedrift;
        private string verticaldepth;
        private string radialdrift;
        private string angulardrift;
        private string text;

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

        public string TYPE
        {
            get { return messageType; }
        }

        public string TIME
        {
            get { return time; }
        }

        public string BOREHOLEDRIFT
        {
            get { return boreholedrift; }
        }

        public string VERTICALDEPTH
        {
            get { return verticaldepth; }
        }

        public string RADIALDRIFT
        {
            get { return radialdrift; }
        }

        public string ANGULARDRIFT
        {
            get { return angulardrift; }
        }

        public string TEXT
        {
            get { return text; }
        }

        #endregion

        #region Конструктор

        /// <summary>
        /// Default constructor.
        /// </summary>
        internal LRMessage() 
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        internal LRMessage(Component_OBJECT Obj)
        {
            objname = new OBNAME(Obj.Objname);
            for (int i = 0; i < Obj.Attributes.Count; i++)
            {
                string identifier = "";
                // Descriptor.L decides where the label lives. TEMPLATE is indexed by the same i,
                // so it must cover every attribute that relies on it.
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
                    if (identifier == DlisIdentifierResource.TYPE)
                    {
                        messageType = ((IDENT)value.Value).Value;
                    }
                    else if (identifier == DlisIdentifierResource.TIME)
                    {
                        // Stored as text, so a caller that needs a number has to parse it again.
                        time = value.ToString();
                    }
                    else if (identifier == DlisIdentifierResource.BOREHOLEDRIFT)
                    {
                        boreholedrift = value.ToString();
                    }
                    else if (identifier == DlisIdentifierResource.VERTICALDEPTH)
                    {
                        verticaldepth = value.ToString();
                    }
                    else if (identifier == DlisIdentifierResource.RADIALDRIFT)
                    {
                        radialdrift = value.ToString();
                    }
                    else if (identifier == DlisIdentifierResource.ANGULARDRIFT)
                    {
                        angulardrift = value.ToString();
                    }
                    else if (identifier == DlisIdentifierResource.TEXT)
                    {
                        // Cast to ASCII. A later TEXT attribute replaces an earlier one.
                        text = ((ASCII)value.Value).Value;
                    }
                }
            }
        }
        #endregion
    }
}
