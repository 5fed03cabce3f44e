/*
 * Reads an equipment object and exposes each of its attributes as a string property. The
 * constructor resolves every attribute's label, from the attribute or else from the same-index
 * template entry. It stores the text-like attributes as their ASCII, STATUS or IDENT payload, and
 * the measurement attributes as the whole VALUE. Formatting waits until a getter runs: each one
 * calls Value or ToString on demand and returns an empty string when the attribute never appeared.
 * Nothing is changed after construction.
 */
namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// Defines the physical attributes of a surface or borehole equipment.
    /// </summary>
    public class StaticEquipment
    {
        #region Поля

        private OBNAME objname = new OBNAME();
        
        /// <summary>
        /// Kept as the typed ASCII object rather than a string, so that null marks an absent
        /// attribute.
        /// </summary>
        private ASCII trademarkname;

        /// <summary>
        /// Kept as the STATUS object. Its text form is produced only when the STATUS property is
        /// read.
        /// </summary>
        private STATUS status;

        /// <summary>
        /// An IDENT payload, like the serial number and location fields that follow.
        /// </summary>
        private IDENT typeEquipment;

        private IDENT serialnumber;

        private IDENT lacation;

        /// <summary>
        /// The measurement fields keep the entire VALUE, not a parsed number. This leaves units and
        /// representation available to its ToString.
        /// </summary>
        private VALUE height;

        private VALUE length;

        private VALUE mindiametr;

        private VALUE maxdiametr;

        private VALUE volume;

        private VALUE weight;

        private VALUE holesize;

        private VALUE pressure;

        private VALUE temperature;

        private VALUE verticaldepth;

        private VALUE radialdrift;

        private VALUE angulardrift;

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
        public string TRADEMARKNAME
        {
            get 
            {
                if (trademarkname != null)
                {
                    // Returns the raw ASCII Value, while the other getters go through ToString.
                    return trademarkname.Value;
                }
                // Returns an empty string, never null, when the attribute was absent. Every getter
                // below follows the same rule.
                return "";
            }
        }
        public string STATUS
        {
            get
            {
                if (status != null)
                {
                    // The text comes from the STATUS object's own ToString.
                    return status.ToString();
                }
                return "";
            }
        }

        public string TYPE
        {
            get
            {
                if (typeEquipment != null)
                {
                    // An IDENT is formatted through ToString here, not through its Value.
                    return typeEquipment.ToString();
                }
                return "";
            }
        }

        public string SERIALNUMBER
        {
            get
            {
                if (serialnumber != null)
                {
                    return serialnumber.ToString();
                }
                return "";
            }
        }

        public string LOCATION
        {
            get
            {
                if (lacation != null)
                {
                    return lacation.ToString();
                }
                return "";
            }
        }

        public string HEIGHT
        {
            get
            {
                if (height != null)
                {
                    // Returns the text form of the stored VALUE. No number is parsed or converted
                    // here.
                    return height.ToString();
                }
                return "";
            }
        }

        public string LENGTH
        {
            get
            {
                if (length != null)
                {
                    return length.ToString();
                }
                return "";
            }
        }
        public string MINIMUMDIAMETR
        {
            get
            {
                if (mindiametr != null)
                {
                    return mindiametr.ToString();
                }
                return "";
            }
        }

        public string MAXIMUMDIAMETR
        {
            get
            {
                if (maxdiametr != null)
                {
                    return maxdiametr.ToString();
                }
                return "";
            }
        }

        public string VOLUME
        {
            get
            {
                if (volume != null)
                {
                    return volume.ToString();
                }
                return "";
            }
        }

        public string WEIGHT
        {
            get
            {
                if (weight != null)
                {
                    return weight.ToString();
                }
                return "";
            }
        }

        public string HOLESIZE
        {
            get
            {
                if (holesize != null)
                {
                    return holesize.ToString();
                }
                return "";
            }
        }

        public string PRESSURE
        {
            get
            {
                if (pressure != null)
                {
                    return pressure.ToString();
                }
                return "";
            }
        }

        public string TEMPERATURE
        {
            get
            {
                if (temperature != null)
                {
                    return temperature.ToString();
                }
                return "";
            }
        }

        public string VERTICALDEPTH
        {
            get
            {
                if (verticaldepth != null)
                {
                    return verticaldepth.ToString();
                }
                return "";
            }
        }

        public string RADIALDRIFT
        {
            get
            {
                if (radialdrift != null)
                {
                    return radialdrift.ToString();
                }
                return "";
            }
        }

        public string ANGULARDRIFT
        {
            get
            {
                if (angulardrift != null)
                {
                    return angulardrift.ToString();
                }
                return "";
            }
        }

        #endregion

        #region Конструктор

        /// <summary>
        /// Default constructor.
        /// </summary>
        internal StaticEquipment()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        internal StaticEquipment(Component_OBJECT Obj)
        {
            objname = new OBNAME(Obj.Objname);
            for (int i = 0; i < Obj.Attributes.Count; i++)
            {
                string identifier = "";
                // The label comes from the attribute when Descriptor.L is set, and otherwise from
                // TEMPLATE at the same index. The two lists are therefore read in parallel.
                if (Obj.Attributes[i].Descriptor.L)
                {
                    identifier = Obj.Attributes[i].Lable.Value;
                }
                else
                {
                    identifier = Obj.TEMPLATE[i].Lable.Value;
                }
                VALUE value = Obj.Attributes[i].Value;
                // A null value leaves the field null, so its getter returns an empty string.
                if (value != null)
                {
                    // Identifiers are tested in order and the first match is used. A repeated
                    // identifier overwrites the earlier field, and unknown identifiers are
                    // dropped.
                    if (identifier == DlisIdentifierResource.TRADEMARKNAME)
                    {
                        // These casts expect the payload to be of the named type. A different type
                        // throws InvalidCastException.
                        trademarkname = (ASCII)value.Value;
                    }
                    else if (identifier == DlisIdentifierResource.STATUS)
                    {
                        status = (STATUS)value.Value;
                    }
                    else if (identifier == DlisIdentifierResource.TYPE)
                    {
                        typeEquipment = (IDENT)value.Value;
                    }
                    else if (identifier == DlisIdentifierResource.SERIALNUMBER)
                    {
                        serialnumber = (IDENT)value.Value;
                    }
                    else if (identifier == DlisIdentifierResource.LOCATION)
                    {
                        lacation = (IDENT)value.Value;
                    }
                    else if (identifier == DlisIdentifierResource.HEIGHT)
                    {
                        // From here on the VALUE itself is stored, so the units stay with the
                        // number.
                        this.height = value;
                    }
                    else if (identifier == DlisIdentifierResource.LENGTH)
                    {
                        this.length = value;
                    }
                    else if (identifier == DlisIdentifierResource.MINIMUMDIAMETR)
                    {
                        this.mindiametr = value;
                    }
                    else if (identifier == DlisIdentifierResource.MAXIMUMDIAMETR)
                    {
                        this.maxdiametr = value;
                    }
                    else if (identifier == DlisIdentifierResource.VOLUME)
                    {
                        this.volume = value;
                    }
                    else if (identifier == DlisIdentifierResource.WEIGHT)
                    {
                        this.weight = value;
                    }
                    else if (identifier == DlisIdentifierResource.HOLESIZE)
                    {
                        holesize = value;
                    }
                    else if (identifier == DlisIdentifierResource.PRESSURE)
                    {
                        pressure = value;
                    }
                    else if (identifier == DlisIdentifierResource.TEMPERATURE)
                    {
                        temperature = value;
                    }
                    else if (identifier == DlisIdentifierResource.VERTICALDEPTH)
                    {
                        verticaldepth = value;
                    }
                    else if (identifier == DlisIdentifierResource.RADIALDRIFT)
                    {
                        radialdrift = value;
                    }
                    else if (identifier == DlisIdentifierResource.ANGULARDRIFT)
                    {
                        angulardrift = value;
                    }
                }
            }
        }
        #endregion
    }
}
