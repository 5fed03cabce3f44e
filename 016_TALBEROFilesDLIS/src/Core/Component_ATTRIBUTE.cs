/*
 * Holds one attribute of a DLIS component: its label, element count, representation code, value,
 * units and descriptor, together with the Component it was built from. One constructor builds it
 * from another attribute, passing the label, count, units, descriptor and component through their
 * types' constructors but sharing the same VALUE object. The other takes its fields directly from
 * a Component and creates only a new Descriptor from that component's one. Both constructors
 * overwrite every field, so the field initializers only hold until a constructor body runs.
 */
using System;
using System.Linq;


namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// Атрибут
    /// </summary>
    class Component_ATTRIBUTE
    {
        /// <summary>
        /// The Component this attribute was built from; the copy constructor wraps the source
        /// attribute's component in a new Component.
        /// </summary>
        public Component component;

        /// <summary>
        /// Соответствует технически обозначению атрибута
        /// </summary>
        private IDENT lable = new IDENT();
        public IDENT Lable
        {
            get
            {
                return lable;
            }
            set
            {
                lable = value;
            }
        }
        /// <summary>
        /// кол-во элементов в множестве. Натуральное число > 0
        /// </summary>
        private UVARI count = new UVARI(1, 1);
        /// <summary>
        /// Defaults to UVARI(1, 1), but both constructors replace it.
        /// </summary>
        public UVARI Count
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
            }
        }
        /// <summary>
        /// Определяет представление значений атрибута
        /// </summary>
        private Dlistype code = Dlistype.IDENT;
        public Dlistype Representation_Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }
        /// <summary>
        /// Указывают на кол-во элементов атрибута
        /// </summary>
        private VALUE componentValue;
        public VALUE Value
        {
            get
            {
                return componentValue;
            }
            set
            {
                componentValue = value;
            }
        }
        /// <summary>
        /// Единицы измерения
        /// </summary>
        private UNITS units = new UNITS();
        public UNITS Units
        {
            get
            {
                return units;
            }
            set
            {
                units = value;
            }
        }

        private Descriptor descriptor;
        public Descriptor Descriptor
        {
            get
            {
                return descriptor;
            }
            set
            {
                descriptor = value;
            }
        }

        public Component_ATTRIBUTE(Component_ATTRIBUTE copyComponent)
        {
            component = new Component(copyComponent.component);
            this.Lable = new IDENT(copyComponent.Lable);
            this.Count = new UVARI(copyComponent.Count);
            this.Representation_Code = copyComponent.Representation_Code;
            // The value is assigned by reference, so the copy and the source refer to the same
            // VALUE object.
            this.Value = copyComponent.Value;
            this.Units = new UNITS(copyComponent.Units);
            Descriptor = new Descriptor(copyComponent.descriptor);
        }

        /// <summary>
        /// Label, count, value and units are the component's own objects, so changing them through
        /// this attribute changes them in the component as well.
        /// </summary>
        public Component_ATTRIBUTE(Component copyComponent)
        {
            this.component = copyComponent;
            this.Lable = component.Lable;
            this.Count = component.Count;
            this.Representation_Code = component.Representation_Code;
            this.Value = component.Value;
            this.Units = component.Units;
            // The descriptor is the only member given its own object, so flags changed here do not
            // reach component.Descriptor.
            descriptor = new Descriptor(component.Descriptor);
        }
    }
}
