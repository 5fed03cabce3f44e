/*
 * Holds one object of a DLIS set: its OBNAME, taken from the Component passed in, and two lists of
 * Component_ATTRIBUTE, its own attributes and the set's template, both starting empty. ORIGIN
 * reads the two lists side by side by index, using the template's label when an attribute's
 * descriptor has no label flag, so the lists must line up position by position.
 */
using System.Collections.Generic;

namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// Объект из последовательности компонентов ORIGIN
    /// </summary>
    class Component_OBJECT
    {
        /// <summary>
        /// Only read in the constructor to take the object name.
        /// </summary>
        private Component component;
        private OBNAME objname;
        public OBNAME Objname
        {
            get
            {
                return objname;
            }
            set
            {
                objname = value;
            }
        }
        private IList<Component_ATTRIBUTE> attributes = new List<Component_ATTRIBUTE>();
        public IList<Component_ATTRIBUTE> Attributes
        {
            get
            {
                return attributes;
            }
            set
            {
                attributes = value;
            }
        }

        /// <summary>
        /// Template attributes of the set; an attribute at index i falls back to the label at index
        /// i here.
        /// </summary>
        private IList<Component_ATTRIBUTE> template = new List<Component_ATTRIBUTE>();
        public IList<Component_ATTRIBUTE> TEMPLATE
        {
            get
            {
                return template;
            }
            set
            {
                template = value;
            }
        }

        public Component_OBJECT(Component copyComponent)
        {
            this.component = copyComponent;
            this.objname = component.Objname;
        }
    }
}
