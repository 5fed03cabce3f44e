/*
 * Describes one component of an explicitly formatted logical record, whose role is a set, an
 * attribute, an absent attribute or an object. The descriptor's T, N, L, C, R, U and V flags
 * record which optional fields are present. Each static factory sets the role plus exactly the
 * flags for the fields it fills. Raw value bytes wait in valueBytes until they are decoded into
 * Value. The copy constructor builds new descriptor, identifier, count and unit objects from the
 * source but shares its VALUE reference.
 */
namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// Класс описывает компонент (SET, ATTRIB, OBJECT) логической записи формата DLIS.
    /// </summary>
    internal class Component
    {
        #region VARIABLES
        private Descriptor descriptor = new Descriptor();

        /// <summary>
        /// No initializer, so this stays null unless a SET factory or the Type setter assigns it;
        /// objname and componentValue below behave the same way.
        /// </summary>
        private IDENT type; //Type of the SET component
        private IDENT name = new IDENT();//Name of the SET component.

        private OBNAME objname;//Имя объекта
        private IDENT lable = new IDENT();//Метка атрибута

        /// <summary>
        /// Starts as UVARI(1, 1) rather than null, so a component built without the C flag still
        /// carries a count object.
        /// </summary>
        private UVARI count = new UVARI(1, 1);
        /// <summary>
        /// Defaults to IDENT, so a component without the R flag still reports a representation
        /// code.
        /// </summary>
        private Dlistype code = Dlistype.IDENT; //Код представления значения в записи

        private UNITS units = new UNITS();
        private VALUE componentValue;

        /// <summary>
        /// Filled only by the factories that set the V flag; the array is kept by reference, so
        /// later changes to the caller's array show through here.
        /// </summary>
        internal byte[] valueBytes; //Зона хранения значности записи до раскодировки её.
        #endregion
        #region PROPERTIES
        public Descriptor Descriptor
        {
            get { return descriptor; }
            set { descriptor = value; }
        }

        public IDENT Type
        {
            get { return type; }
            set { type = value; }
        }

        public IDENT Name
        {
            get { return name; }
            set { name = value; }
        }

        public OBNAME Objname
        {
            get { return objname; }
            set { objname = value; }
        }

        public IDENT Lable
        {
            get { return lable; }
            set { lable = value; }
        }

        public UVARI Count
        {
            get { return count; }
            set { count = value; }
        }

        public Dlistype Representation_Code
        {
            get { return code; }
            set { code = value; }
        }

        public VALUE Value
        {
            get { return componentValue; }
            set { componentValue = value; }
        }

        public UNITS Units
        {
            get { return units; }
            set { units = value; }
        }
        #endregion
        #region MAIN CONSTRUCTORS
        public Component()
        {
        }

        /// <summary>
        /// Builds new Descriptor, IDENT, OBNAME, UVARI and UNITS instances from the source's
        /// fields. It assigns the same VALUE reference, and valueBytes is left null in the copy.
        /// </summary>
        public Component(Component c)
        {
            this.descriptor = new Descriptor(c.descriptor);
            this.type = new IDENT(c.type);
            this.name = new IDENT(c.name);
            this.objname = new OBNAME(c.objname);
            this.lable = new IDENT(c.lable);
            this.count = new UVARI(c.count);
            this.code = c.code;
            this.units = new UNITS(c.units);
            this.componentValue = c.componentValue;
        }
        #endregion

        #region STATIC CONSTRUCTORS
        /// <summary> Создаёт компонент SET с меткой и именем </summary>
        public static Component SET_TN(string SetType, string name)
        {
            // Each flag is set next to the field it announces, so the descriptor always matches
            // the fields filled: here T goes with Type and N with Name.
            Component component = new Component();
            component.descriptor.role = Role.SET;
            component.descriptor.T = true;
            component.Type = new IDENT(SetType);
            component.descriptor.N = true;
            component.Name = new IDENT(name);
            return component;
        }

        /// <summary> Создаёт компонент SET с меткой </summary>
        public static Component SET_T(string SetType)
        {
            // The nested initializer has no new, so it sets role and T on the Descriptor already
            // created by the field initializer instead of replacing it; the other
            // initializer-style factories rely on the same rule.
            return new Component
            {
                descriptor = {
                    role = Role.SET,
                    T = true,
                },
                Type = new IDENT(SetType),
            };
        }

        /// <summary> Создаёт компонент ABSATR </summary>
        public static Component ABSATR()
        {
            // Only the role is set; no presence flag is raised and no field is filled.
            return new Component
            {
                descriptor = {
                    role = Role.ABSATR,
                },
            };
        }

        /// <summary> Создаёт компонент с меткой </summary>
        public static Component ATRIB_L(string lable)
        {
            return new Component
            {
                descriptor = {
                    role = Role.ATTRIB,
                    L = true,
                },
                Lable = new IDENT(lable),
            };
        }

        /// <summary> Создаёт компонент с меткой и представлением </summary>
        public static Component ATRIB_LR(string lable, Dlistype type)
        {
            Component component = new Component();
            component.descriptor.role = Role.ATTRIB;
            component.descriptor.L = true;
            component.Lable = new IDENT(lable);
            component.descriptor.R = true;
            // R is raised together with the code; without R the default IDENT code would still be
            // stored but not announced.
            component.Representation_Code = type;
            return component;
        }

        /// <summary> Создаёт компонент с меткой, представлением и счётчиком </summary>
        public static Component ATRIB_LCR(string lable, int count, Dlistype type)
        {
            Component component = new Component();
            component.descriptor.role = Role.ATTRIB;
            component.descriptor.L = true;
            component.Lable = new IDENT(lable);
            component.descriptor.C = true;
            // Uses the single-argument UVARI constructor, unlike the two-argument default in the
            // field initializer.
            component.Count = new UVARI(count);
            component.descriptor.R = true;
            component.Representation_Code = type;
            return component;
        }

        /// <summary> Создаёт полный компонент с метками единиц измерения и представлением в комплекте с счётчиком. </summary>
        public static Component ATRIB_LCRU(string lable, int count, Dlistype type, string units)
        {
            Component component = new Component();
            component.descriptor.role = Role.ATTRIB;
            component.descriptor.L = true;
            component.Lable = new IDENT(lable);
            component.descriptor.C = true;
            component.Count = new UVARI(count);
            component.descriptor.R = true;
            component.Representation_Code = type;
            // This factory raises L, C, R and U together; it is the only one that sets units
            // alongside a label.
            component.descriptor.U = true;
            component.Units = new UNITS(units);
            return component;
        }

        /// <summary> Создаёт компонент со значностью </summary>
        public static Component ATRIB_V(byte[] value)
        {
            // The V flag marks valueBytes as present; Value stays null until something decodes
            // these bytes.
            return new Component
            {
                descriptor = {
                    role = Role.ATTRIB,
                    V = true,
                },
                valueBytes = value,
            };
        }

        /// <summary> Создаёт компонент с меткой единиц измерения и значностью </summary>
        public static Component ATRIB_UV(string units, byte[] value)
        {
            Component component = new Component();
            component.descriptor.role = Role.ATTRIB;
            component.descriptor.U = true;
            component.Units = new UNITS(units);
            component.descriptor.V = true;
            component.valueBytes = value;
            return component;
        }

        /// <summary> Создаёт компонент со счётчиком и значностью. </summary>
        public static Component ATRIB_CV(int count, byte[] value)
        {
            Component component = new Component();
            component.descriptor.role = Role.ATTRIB;
            component.descriptor.C = true;
            component.Count = new UVARI(count);
            component.descriptor.V = true;
            component.valueBytes = value;
            return component;
        }

        /// <summary> Создаёт компонент с представлением и значностью. </summary>
        public static Component ATRIB_RV(Dlistype type, byte[] value)
        {
            Component component = new Component();
            component.descriptor.role = Role.ATTRIB;
            component.descriptor.R = true;
            component.Representation_Code = type;
            component.descriptor.V = true;
            component.valueBytes = value;
            return component;
        }

        /// <summary> Создаёт компонент с представлением, счётчиком и значностью </summary>
        public static Component ATRIB_CRV(int count, Dlistype type, byte[] value)
        {
            Component component = new Component();
            component.descriptor.role = Role.ATTRIB;
            component.descriptor.C = true;
            component.Count = new UVARI(count);
            component.descriptor.R = true;
            component.Representation_Code = type;
            component.descriptor.V = true;
            component.valueBytes = value;
            return component;
        }

        /// <summary> Создаёт компонент OBJECT с именем. </summary>
        public static Component OBJECT_N(OBNAME name)
        {
            // The N flag is raised, but the name goes into objname (an OBNAME), not into the IDENT
            // Name used by SET components.
            return new Component
                       {
                           descriptor = { role = Role.OBJECT, N = true },
                           objname = name
                       };
        }
        #endregion
    }
}
