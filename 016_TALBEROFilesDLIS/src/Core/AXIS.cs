/*
 * Builds a read-only description of one axis from a parsed object by walking its attributes and
 * keeping the coordinate, spacing and identifier values it finds. Each attribute's label comes
 * either from the attribute itself or from the template entry at the same position. Numeric values
 * are parsed to double, and the units are stored beside each number. Only the constructor that
 * takes a Component_OBJECT fills the fields. The default constructor leaves both numbers at 0,
 * both units empty and ID null.
 */
namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// Describes a frame axis.
    /// </summary>
    public class AXIS
    {
        #region Поля

        /// <summary>
        /// The object name.
        /// </summary>
        private OBNAME objname = new OBNAME();

        /// <summary>
        /// Holds the parsed COORDINATES attribute. It stays 0 when the attribute is absent or
        /// cannot be parsed, so 0 cannot tell a missing value from a real zero.
        /// </summary>
        private double coordinates;

        /// <summary>
        /// Units.
        /// </summary>
        private string coordinatesUnits = "";

        private double spacing;

        /// <summary>
        /// Units.
        /// </summary>
        private string spacingUnits = "";

        /// <summary>
        /// Stays null until an AXISID attribute with a value is read.
        /// </summary>
        private string id;

        #endregion

        #region Свойства

        internal OBNAME Objname
        {
            get { return objname; }
        }

        /// <summary>
        /// Units.
        /// </summary>
        public string CoordinatesUnits
        {
            get { return coordinatesUnits; }
        }

        /// <summary>
        /// Units.
        /// </summary>
        public string SpacingUnits
        {
            get { return spacingUnits; }
        }

        public string ID
        {
            get { return id; }
        }

        /// <summary>
        /// The object name.
        /// </summary>
        public string Name
        {
            get { return objname.Name; }
        }

        public double COORDINATES
        {
            get { return coordinates; }
            set { coordinates = value; }
        }

        public double SPACING
        {
            get { return spacing; }
            set { spacing = value; }
        }

        #endregion

        #region Конструктор

        /// <summary>
        /// Default constructor.
        /// </summary>
        internal AXIS()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        internal AXIS(Component_OBJECT Obj)
        {
            objname = new OBNAME(Obj.Objname);

            // Attribute i is paired with TEMPLATE[i]. The template must therefore have an entry at
            // every index where an attribute carries no label of its own.
            for (int i = 0; i < Obj.Attributes.Count; i++)
            {
                string identifier = "";

                // Descriptor.L marks an attribute that carries its own label. Without it, the
                // label is taken from the template entry at the same index.
                if (Obj.Attributes[i].Descriptor.L)
                {
                    identifier = Obj.Attributes[i].Lable.Value;
                }
                else
                {
                    identifier = Obj.TEMPLATE[i].Lable.Value;
                }

                VALUE value = Obj.Attributes[i].Value;
                // An attribute with a null value is skipped, so its field keeps its default.
                if (value != null)
                {
                    // Each branch overwrites its field, so if an identifier appears twice the
                    // later attribute wins.
                    if (identifier == DlisIdentifierResource.COORDINATES)
                    {
                        double temp = 0;
                        // If parsing fails, the value is set to 0 explicitly. The units are
                        // recorded in either case.
                        if (value.ParseTodouble(out temp))
                        {
                            COORDINATES = temp;
                        }
                        else
                        {
                            COORDINATES = 0;
                        }
                        coordinatesUnits = value.Units;
                    }
                    else if (identifier == DlisIdentifierResource.SPACING)
                    {
                        double temp = 0;
                        if (value.ParseTodouble(out temp))
                        {
                            SPACING = temp;
                        }
                        else
                        {
                            SPACING = 0;
                        }
                        spacingUnits = value.Units;
                    }
                    else if (identifier == DlisIdentifierResource.AXISID)
                    {
                        // The cast expects an IDENT payload. A value of any other type throws
                        // InvalidCastException.
                        id = ((IDENT)value.Value).Value;
                    }
                }
            }
        }
        #endregion
    }
}
