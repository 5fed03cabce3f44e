/*
 * Reads a tool object: its descriptive text fields, its status, and three lists of object names
 * for the parts, channels and parameters linked to the tool. The constructor resolves each
 * attribute's label, from the attribute or else the template entry at the same index. It then
 * either stores the typed payload or, for the list attributes, appends every element of
 * value.Values cast to OBNAME. The properties turn all of this into plain strings. Text fields
 * yield empty strings when absent, and the list properties return new lists of names.
 */
using System.Collections.Generic;

namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// Defines a surface or downhole tool.
    /// </summary>
    public class StaticTool
    {
        #region Поля

        private OBNAME objname = new OBNAME();

        /// <summary>
        /// Parts that make up the tool.
        /// </summary>
        private IList<OBNAME> parts = new List<OBNAME>();

        /// <summary>
        /// Channels measured by Source data acquisition sensors of the tool.
        /// </summary>
        private IList<OBNAME> channels = new List<OBNAME>();

        /// <summary>Перекрёстные ссылки на Параметры DLIS с текущим инструментом.
        /// </summary>
        private IList<OBNAME> perametrs = new List<OBNAME>();

        /// <summary>
        /// Kept as ASCII so that null marks an absent attribute and the getter can return "".
        /// </summary>
        private ASCII description;

        private ASCII trademarkname;

        private ASCII genericname;

        /// <summary>
        /// Formatted by STATUS.ToString only when the property is read.
        /// </summary>
        private STATUS status;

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

        public string GENERICNAME
        {
            get 
            {
                if (genericname != null)
                {
                    return genericname.Value;
                }
                return "";
            }
        }

        public string TRADEMARKNAME
        {
            get
            {
                if (trademarkname != null)
                {
                    return trademarkname.Value;
                }
                return "";
            }
        }

        public string STATUS
        {
            get 
            {
                if (status != null)
                {
                    return status.ToString();
                }
                return "";
            }
        }


        public IList<string> PARTS
        {
            get
            {
                // A new list is built on every read, so changes made by the caller do not reach
                // the stored names. For example, three parts give three names in their stored
                // order.
                IList<string> names = new List<string>();
                if (parts != null)
                {
                    foreach (OBNAME objname in parts)
                    {
                        names.Add(objname.Name);
                    }
                }
                return names;
            }
        }

        public IList<string> Canals
        {
            get 
            {
                IList<string> names = new List<string>();
                // This loop and the parameter loop below read their lists without a null check.
                // Both lists are created with the object and never replaced.
                foreach (OBNAME objname in channels)
                {
                    names.Add(objname.Name);
                }
                return names;
            }
        }


        public IList<string> Parametrs
        {
            get
            {
                IList<string> names = new List<string>();

                foreach (OBNAME objname in perametrs)
                {
                    names.Add(objname.Name);
                }
                return names;
            }
        }
        #endregion

        #region Конструктор

        /// <summary>
        /// Default constructor.
        /// </summary>
        internal StaticTool() 
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        internal StaticTool(Component_OBJECT Obj)
        {
            this.objname = new OBNAME(Obj.Objname);
            for (int i = 0; i < Obj.Attributes.Count; i++)
            {
                string identifier = "";
                // Descriptor.L decides whether the label comes from the attribute or from TEMPLATE
                // at the same index.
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
                    // The first matching identifier is used. A later attribute with the same
                    // identifier replaces a single field but extends a list.
                    if (identifier == DlisIdentifierResource.TRADEMARKNAME)
                    {
                        trademarkname = (ASCII)value.Value;
                    }
                    else if (identifier == DlisIdentifierResource.DESCRIPTION)
                    {
                        description = (ASCII)value.Value;
                    }
                    else if (identifier == DlisIdentifierResource.STATUS)
                    {
                        status = (STATUS)value.Value;
                    }
                    else if (identifier == DlisIdentifierResource.GENERIC_NAME)
                    {
                        genericname = (ASCII)value.Value;
                    }
                    else if (identifier == DlisIdentifierResource.PARTS)
                    {
                        // Every element of the VALUE's Values collection must be an OBNAME, or the
                        // cast throws. An attribute holding two references adds two entries.
                        foreach (object objname in value.Values)
                        {
                            parts.Add((OBNAME)objname);
                        }
                    }
                    else if (identifier == DlisIdentifierResource.CHANNELS)
                    {
                        foreach (object objname in value.Values)
                        {
                            channels.Add((OBNAME)objname);
                        }
                    }
                    else if (identifier == DlisIdentifierResource.PARAMETERS)
                    {
                        foreach (object objname in value.Values)
                        {
                            perametrs.Add((OBNAME)objname);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
