/*
 * Holds one DLIS channel description: its object name, long name, units, representation code,
 * dimensions, element limits and axis references, plus values taken from the file's AXIS objects.
 * The reading constructor walks a Component_OBJECT's attributes and fills these fields and the
 * exist* flags. It then looks up the channel's first and last axes in the shared axis list to set
 * the sampling step, start coordinate and measurement point, and uses the first origin's producer
 * code to decide IsWave. SeparateSubChannels recursively splits a multi-dimensional channel into
 * one-dimensional children built by the internal copy constructor; each child inherits the
 * parent's code, units, flags and axis list. The other public methods read the same dimension and
 * axis lists to report byte size, sub-channel counts and the degree-unit axis.
 */
using System;
using System.Collections.Generic;
using TALBERO.Files.DLIS.Core.Input;
using System.Globalization;
using TALBERO.Base;
using TALBERO.Files.DLIS.Core;

namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// Channel в форматы Dlis
    /// </summary>
    public class CHANNL
    {
        #region Поля и Свойства

        /// <summary>
        /// Признак выбора канала. Используется тогда, когда нужно выбрать часть каналов из всех, имеющихся.
        /// </summary>
        /// <value>If is checked.</value>
        public bool? IsChecked { get; set; }

        /// <summary>
        /// Шаг дискретизации
        /// </summary>
        private double step;

        /// <summary>
        /// Начальная координата
        /// </summary>
        private double delay;

        /// <summary>
        /// Код Компаний
        /// </summary>
        private int codeCompany;        

        /// <summary>
        /// Была ли кривая записана Стоунем.
        /// </summary>
        private bool isWave = false;

        /// <summary>
        /// Описание оси.
        /// </summary>
        private string axisDescryption;

        /// <summary>
        /// Код формата записанных значений
        /// </summary>
        private byte code;

        /// <summary>
        /// Имя канала 
        /// </summary>
        /// <value>Имя.</value>
        public string Name
        {
            get
            {
                return objname.Name;
            }
        }

        /// <summary>
        /// Имя,ID,Origin
        /// </summary>
        /// <value>The objname.</value>
        internal OBNAME Objname
        {
            get
            {
                return objname;
            }
        }

        /// <summary>
        /// Starts as a fresh OBNAME because the dummy-channel constructor writes the name into
        /// objname.Text instead of replacing the object; the other two constructors replace it with
        /// a new OBNAME built from their argument.
        /// </summary>
        private OBNAME objname = new OBNAME();

        /// <summary>
        /// Все оси в файле
        /// </summary>
        private IList<AXIS> allAXIS;

        /// <summary>
        /// Расшифровка канала
        /// </summary>
        private string description = "";

        /// <summary>
        /// Расшифровка канала
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Шаг дискретизации.
        /// </summary>
        /// <value>The sampling step.</value>
        public double SamplingStep
        {
            get
            {
                return step;
            }
        }

        /// <summary>
        /// Размерность Шага дискретизации.
        /// </summary>
        /// <value>Размерность Шага дискретизации.</value>
        public string SamplingStepUnits
        {
            get
            {
                return stepUnits;
            }
        }

        /// <summary>
        /// Размерность Шага дискретизации.
        /// </summary>
        private string stepUnits = "";

        /// <summary>
        /// Момент начала записи относительно глобального нуля
        /// </summary>
        /// <value>The delay.</value>
        public double Delay
        {
            get
            {
                return delay;
            }
        }

        /// <summary>
        /// Размерность Момента начала записи относительно глобального нуля.
        /// </summary>
        private string delayUnits = "";

        /// <summary>
        /// Размерность Момента начала записи относительно глобального нуля.
        /// </summary>
        /// <value>The delay units.</value>
        public string DelayUnits
        {
            get
            {
                return delayUnits;
            }
        }

        /// <summary>
        /// Имеется ли ось.
        /// </summary>
        internal bool existAxis = false;

        /// <summary>
        /// Имеется ли свойство канала.
        /// </summary>
        internal bool existPROPERTIES = false;

        /// <summary>
        /// Имеется ли код представления.
        /// </summary>
        internal bool existREPRESENTATIONCODE = false;

        /// <summary>
        /// Имеется ли UNITS канала.
        /// </summary>
        internal bool existUNITS = false;

        /// <summary>
        /// Имеется ли ось.
        /// </summary>
        internal bool existAXIS = false;

        /// <summary>
        /// Имеется ли ELEMENTLIMIT.
        /// </summary>
        internal bool existELEMENTLIMIT = false;

        /// <summary>
        /// Имеется ли источник.
        /// </summary>
        internal bool existSOURCE = false;

        /// <summary>
        /// Определяет существует ли ось у канала.
        /// </summary>
        /// <value><c>true</c> if this instance is exist axis; otherwise, <c>false</c>.</value>
        public bool IsExistAxis
        {
            get
            {
                return existAxis;
            }
        }

        /// <summary>
        /// Описание оси. 
        /// </summary>
        /// <value>The axis comment.</value>
        public string AxisComment
        {
            get
            {
                return axisDescryption;
            }
        }

        /// <summary>
        /// Длинное имя.
        /// </summary>
        private string LongName = "";

        /// <summary>
        /// Длинное имя. Расшифровка сокращённого имени.
        /// </summary>
        /// <value>The longname.</value>
        public string LONGNAME
        {
            get
            {
                return LongName;
            }
        }

        /// <summary>
        /// Свойства кривой
        /// </summary>
        private string properties = "";

        /// <summary>
        /// Свойства кривой
        /// </summary>
        /// <value>Свойства кривой</value>
        public string PROPERTIES
        {
            get
            {
                return properties;
            }
        }

        /// <summary>
        /// Код формата записанных значений
        /// </summary>
        /// <value>The representationcode.</value>
        public byte REPRESENTATIONCODE
        {
            get
            {
                return code;
            }
        }

        /// <summary>
        /// Код формата записанных значений в строковом представлении. 
        /// </summary>
        /// <value>Размер в байтах.</value>
        public string RepresentationcodeToString
        {
            get
            {
                // Casts the stored byte to the Dlistype enum, so a code with no matching enum
                // member prints as its number rather than a name.
                return ((Dlistype)REPRESENTATIONCODE).ToString();
            }
        }

        /// <summary>
        /// Единица измерения канала
        /// </summary>
        private string units = "";

        /// <summary>
        /// Единица измерения канала
        /// </summary>
        /// <value>Единица измерения канала</value>
        public string UNITS
        {
            get
            {
                return units;
            }
        }

        /// <summary>
        /// Размерности канала
        /// </summary>
        private IList<int> dimention = new List<int>();

        /// <summary>
        /// Размерности канала
        /// </summary>
        /// <value>The DIMENSION.</value>
        public IList<int> DIMENSION
        {
            get
            {
                return dimention;
            }
        }

        /// <summary>
        /// Размерности канала в строковом представлении. 
        /// </summary>
        /// <returns>Размерности.</returns>
        public string Dimention()
        {
            // Builds a bracketed list with " ; " between values, for example DIMENSION [8, 3]
            // gives "[ 8 ; 3 ]" and an empty list gives "[  ]".
            string dems = "[ ";

            for (int i = 0; i < DIMENSION.Count; i++)
            {
                dems += DIMENSION[i].ToString(CultureInfo.CurrentCulture);

                if (i < DIMENSION.Count - 1)
                {
                    dems += " ; ";
                }
            }

            dems += " ]";

            return dems;
        }

        /// <summary>
        /// Оси канала
        /// </summary>
        private IList<OBNAME> axis = new List<OBNAME>();

        /// <summary>
        /// Axis object names in attribute order; Separate removes the last one together with the
        /// last DIMENSION entry, and the degree-axis index found here is used to index DIMENSION.
        /// </summary>
        internal IList<OBNAME> AXIS
        {
            get
            {
                return axis;
            }
        }

        /// <summary>
        /// Оси канала.
        /// </summary>
        /// <value>The axis.</value>
        public string Axis
        {
            get
            {
                string axisName = "";

                // Joins the axis names with ", ", for example axes A and B give "A, B"; with no
                // axes the result is an empty string.
                if (this.AXIS != null)
                {
                    for (int j = 0; j < this.AXIS.Count; j++)
                    {
                        axisName += this.AXIS[j].Name;

                        if (j < this.AXIS.Count - 1)
                        {
                            axisName += ", ";
                        }
                    }

                    axisName = axisName ?? "";
                }

                return axisName;
            }
        }

        /// <summary>
        /// Реальное количество элементов в каждом подканале.
        /// </summary>
        private IList<int> elementLimit = new List<int>();

        /// <summary>
        /// Реальное количество элементов в каждом подканале.
        /// </summary>
        /// <value>The ELEMENTLIMIT.</value>
        public IList<int> ELEMENTLIMIT
        {
            get
            {
                return elementLimit;
            }
        }

        /// <summary>
        /// Вид каналов, предластиначетсвует для цветной разбивки каналов. 
        /// </summary>
        /// <value>The kind of the canal.</value>
        public object CanalKind
        {
            get;
            set;
        }

        /// <summary>
        /// Была ли кривая записана Стоунем.
        /// </summary>
        /// <value><c>true</c> if this instance is wave; otherwise, <c>false</c>.</value>
        public bool IsWave
        {
            get
            {
                return isWave;
            }
        }

        /// <summary>
        /// Точка замера канала.
        /// </summary>
        private double measurementPoint;

        /// <summary>
        /// Точка замера канала.
        /// </summary>
        /// <value>The measurement point.</value>
        public double MeasurementPoint
        {
            get
            {
                return measurementPoint;
            }
        }

        /// <summary>
        /// Размерность точка замера канала.
        /// </summary>
        private string measurementPointUnits;

        /// <summary>
        /// Точка замера канала.
        /// </summary>
        /// <value>Размерность точки замера канала.</value>
        public string MeasurementPointUnits
        {
            get
            {
                return measurementPointUnits;
            }
        }

        #endregion

        #region Конструкторы

        /// <summary>
        /// Конструктор.
        /// </summary>
        public CHANNL()
        {
        }

        /// <summary>
        /// Конструктор. Создает фиктивный канал.
        /// </summary>
        /// <param name="name">Имя.</param>
        /// <param name="canalunits">Размерности.</param>
        /// <param name="description">Описание.</param>
        /// <param name="valueCount">Количество значений.</param>
        /// <param name="type">Тип (код) значений.</param>
        public CHANNL(string name, string canalunits, string description, int valueCount, Dlistype type)
        {
            // Dummy channel for export: one dimension of valueCount elements with the same element
            // limit, and no axis, so step, delay and measurement point stay 0.
            objname.Text.Value = name;
            units = canalunits;
            this.Description = description;
            dimention.Add(valueCount);
            elementLimit.Add(valueCount);
            code = (byte)type;
        }

        /// <summary>
        /// Конструктор. Конструктор для канала 
        /// </summary>
        /// <param name="new_objname">Имя.</param>
        /// <param name="description">Описание.</param>
        /// <param name="new_PROPERTIES">Свойства.</param>
        /// <param name="new_measurementPoint">Точка замера канала.</param>
        /// <param name="new_measurementPointUnits">Размерность точка замера канала.</param>
        /// <param name="new_DIMENSION">Размерности канала.</param>
        /// <param name="new_AXIS">Оси канала.</param>
        /// <param name="new_ELEMENT_LIMIT">Реальное количество элементов в каждом подканале.</param>
        /// <param name="BigCanal">Канала.</param>
        /// <param name="new_IsChecked">Is checked.</param>
        /// <param name="new_kind">Kind.</param>
        internal CHANNL(OBNAME new_objname, string description, string new_PROPERTIES, double new_measurementPoint, string new_measurementPointUnits, IList<int> new_DIMENSION, IList<OBNAME> new_AXIS, IList<int> new_ELEMENT_LIMIT, CHANNL BigCanal, bool? new_IsChecked, object new_kind)
        {
            // Child channel built by Separate: the name, description, properties, measurement
            // point and the three lists come from the caller, while code, units, the axis list and
            // the exist flags come from BigCanal.
            this.CanalKind = new_kind;
            this.IsChecked = new_IsChecked;
            this.objname = new OBNAME(new_objname);
            this.Description = description;
            // Shares the parent's list of file axes by reference so that GetAxis and further
            // splitting can still resolve axis names.
            this.allAXIS = BigCanal.allAXIS;
            // Children get no long name, so LONGNAME is empty on every channel made by Separate;
            // the descriptive text is carried in Description instead.
            this.LongName = "";
            this.properties = new_PROPERTIES;
            this.code = BigCanal.REPRESENTATIONCODE;
            this.units = BigCanal.UNITS;
            // The lists are stored as given, not copied here; Separate passes the same
            // new_DIMENSION, new_AXIS and new_ELEMENT_LIMIT objects to every child of one call.
            this.dimention = new_DIMENSION;
            this.axis = new_AXIS;
            this.elementLimit = new_ELEMENT_LIMIT;
            this.measurementPoint = new_measurementPoint;
            this.measurementPointUnits = new_measurementPointUnits;
            this.existPROPERTIES = BigCanal.existPROPERTIES;
            this.existREPRESENTATIONCODE = BigCanal.existREPRESENTATIONCODE;
            this.existUNITS = BigCanal.existUNITS;
            this.existAXIS = BigCanal.existAXIS;
            this.existELEMENTLIMIT = BigCanal.existELEMENTLIMIT;
            this.existSOURCE = BigCanal.existSOURCE;

            // Step, step units and delay are inherited only when the parent had an AXIS attribute;
            // delayUnits, axisDescryption and existAxis are not copied by this constructor.
            if (BigCanal.existAXIS)
            {
                this.step = BigCanal.step;
                this.stepUnits = BigCanal.stepUnits;
                this.existAXIS = true;
                this.delay = BigCanal.delay;
            }
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="Obj">Obj.</param>
        /// <param name="ListAXIS">List axis.</param>
        /// <param name="origins">Origins.</param>
        internal CHANNL(Component_OBJECT Obj, IList<AXIS> ListAXIS, IList<ORIGIN> origins)
        {
            // Channels read from a file start selected.
            IsChecked = true;
            objname = new OBNAME(Obj.Objname);
            allAXIS = ListAXIS;

            int i;
            string type;
            VALUE value;

            for (i = 0; i < Obj.Attributes.Count; i++)
            {
                type = "";

                // An attribute with its label bit set carries its own label; otherwise the label
                // is taken from the template entry at the same index, so Attributes and TEMPLATE
                // must line up index by index.
                if (Obj.Attributes[i].Descriptor.L == true)
                {
                    type = Obj.Attributes[i].Lable.Value;
                }
                else
                {
                    type = Obj.TEMPLATE[i].Lable.Value;
                }

                value = Obj.Attributes[i].Value;

                // Attributes without a value are skipped, and labels not matched below are
                // ignored, so their fields keep their initial values and their exist flags stay
                // false.
                if (value != null)
                {
                    // A long name also overwrites Description with the channel resource text
                    // followed by the long name.
                    if (type == DlisIdentifierResource.LONGNAME)
                    {
                        LongName = ((ASCII)value.Value).Value;
                        Description = DlisCoreResource.canal + ": " + LONGNAME;
                    }
                    else if (type == DlisIdentifierResource.PROPERTIES)
                    {
                        properties = ((IDENT)value.Value).Value;
                        existPROPERTIES = true;
                    }
                    else if (type == DlisIdentifierResource.REPRESENTATIONCODE)
                    {
                        code = ((USHORT)value.Value).Value;
                        existREPRESENTATIONCODE = true;
                    }
                    else if (type == DlisIdentifierResource.UNITS)
                    {
                        units = ((UNITS)value.Value).Value;
                        existUNITS = true;
                    }
                    else if (type == DlisIdentifierResource.DIMENSION)
                    {
                        // Each DIMENSION entry is read as a UVARI; an attribute with several
                        // values gives a multi-dimensional channel, for example two values 8 and 3
                        // give DIMENSION [8, 3].
                        for (int k = 0; k < value.Values.Count; k++)
                        {
                            dimention.Add(((UVARI)value.Values[k]).Value);
                        }
                    }
                    else if (type == DlisIdentifierResource.AXIS)
                    {
                        foreach (object val in value.Values)
                        {
                            axis.Add((OBNAME)val);
                        }

                        existAXIS = true;
                    }
                    else if (type == DlisIdentifierResource.ELEMENTLIMIT)
                    {
                        foreach (object val in value.Values)
                        {
                            elementLimit.Add(((UVARI)val).Value);
                        }

                        existELEMENTLIMIT = true;
                    }
                }
            }

            // A channel without DIMENSION holds one element, as Size() counts it.
            if (dimention.Count == 0)
            {
                dimention.Add(1);
            }

            string axisName;
            {
                // Axis data is looked up by name in the file's axis list, first for the last axis
                // of this channel and then for the first one; with a single axis both lookups hit
                // the same AXIS.
                if (this.AXIS.Count > 0)
                {
                    // The last axis can supply the measurement point.
                    axisName = this.AXIS[this.AXIS.Count - 1].Name;

                    foreach (AXIS axis in allAXIS)
                    {
                        if (axis.Name == axisName)
                        {
                            // The measurement point is set only when the last dimension is 1; for
                            // any other size the search stops and MeasurementPoint stays 0 with
                            // null units.
                            if (dimention[dimention.Count - 1] != 1)
                            {
                                break;
                            }

                            measurementPoint = axis.COORDINATES;
                            measurementPointUnits = axis.CoordinatesUnits;
                            break;
                        }
                    }

                    // The first matching axis gives step, start coordinate and their units and
                    // sets existAxis, which IsExistAxis reports; existAXIS above only records that
                    // the attribute was present.
                    axisName = this.AXIS[0].Name;

                    foreach (AXIS axis in allAXIS)
                    {
                        if (axis.Name == axisName)
                        {
                            existAxis = true;
                            step = axis.SPACING;
                            stepUnits = axis.SpacingUnits;
                            delay = axis.COORDINATES;
                            delayUnits = axis.CoordinatesUnits;
                            // Builds a text block of axis name, axis ID and start coordinate,
                            // adding the delay units and a newline when units exist and only a
                            // newline otherwise.
                            axisDescryption = DlisCoreResource.axis + ": " + axis.Name + '\n' + DlisIdentifierResource.AXISID + ": " + axis.ID + '\n' + DlisCoreResource.startCoordinate + ": " + delay;

                            if (!String.IsNullOrEmpty(delayUnits))
                            {
                                axisDescryption += " " + delayUnits + '\n';
                            }
                            else
                            {
                                axisDescryption += '\n';
                            }

                            // The step line ends with a newline only when step units are present.
                            if (!String.IsNullOrEmpty(stepUnits))
                            {
                                axisDescryption += DlisCoreResource.step + ": " + step + " " + stepUnits + '\n';
                            }
                            else
                            {
                                axisDescryption += DlisCoreResource.step + ": " + step;
                            }

                            break;
                        }
                    }
                }

                // Only the first origin's producer code is used; with no origins codeCompany stays
                // 0 and IsWave stays false.
                if (origins.Count != 0)
                {
                    codeCompany = origins[0].PRODUCERCODE;

                    if (objname != null && objname.Text != null)
                    {
                        // IsWave is decided from the producer code and the channel's mnemonic
                        // through CanalIsWave.
                        isWave = CanalIsWave(codeCompany, objname.Text.Value);
                    }
                }
            }
        }

        #endregion

        #region Методы

        /// <summary>
        /// Описание скоростной оси. 
        /// </summary>
        /// <returns>Описание скоростной оси.</returns>
        public string GetDegAxisComent()
        {
            // Produces the same text layout as axisDescryption in the reading constructor, but for
            // the first axis whose coordinate units are degrees, and an empty string when there is
            // none.
            AXIS axis = GetDegAxis();

            if (axis == null)
            {
                return String.Empty;
            }

            string axisComment = "";
            axisComment = DlisCoreResource.axis + ": " + axis.Name + '\n' + DlisIdentifierResource.AXISID + ": " + axis.ID + '\n' + DlisCoreResource.startCoordinate + ": " + axis.COORDINATES;

            if (!String.IsNullOrEmpty(axis.CoordinatesUnits))
            {
                axisComment += " " + axis.CoordinatesUnits + '\n';
            }
            else
            {
                axisComment += '\n';
            }

            if (!String.IsNullOrEmpty(axis.SpacingUnits))
            {
                axisComment += DlisCoreResource.step + ": " + axis.SPACING + " " + axis.SpacingUnits + '\n';
            }
            else
            {
                axisComment += DlisCoreResource.step + ": " + axis.SPACING;
            }

            return axisComment;
        }

        /// <summary>
        /// Скоростная ось. 
        /// </summary>
        /// <returns>Скоростная ось.</returns>
        public AXIS GetDegAxis()
        {
            // Returns the first axis, in AXIS order, whose coordinate units equal the deg
            // identifier resource, or null when none matches.
            foreach (var item in this.AXIS)
            {
                AXIS axis = GetAxis(item);

                if (axis.CoordinatesUnits == DlisIdentifierResource.deg)
                {
                    return axis;
                }
            }
            return null;
        }

        /// <summary>
        /// Количество значений на в одном подканале.
        /// </summary>
        /// <returns>The sub canal values count.</returns>
        public int SubCanalValuesCount()
        {
            // A result of 0 from GetDegAxisIndex is taken as no degree axis, so the method returns
            // 0; otherwise it returns the dimension at that index, for example DIMENSION [60, 8]
            // with the degree axis at index 1 gives 8.
            int i = GetDegAxisIndex();

            if (i == 0)
            {
                return 0;
            }

            return dimention[i];
        }

        /// <summary>
        /// Количество подканалов.
        /// </summary>
        /// <returns>The canal count.</returns>
        public int GetCanalCount()
        {
            int i = GetDegAxisIndex();

            if (i == 0)
            {
                return 0;
            }

            // Multiplies every dimension except the one at the degree-axis index, for example
            // DIMENSION [60, 8] with index 1 gives 60, and [4, 60, 8] with index 2 gives 240.
            int canalCount = 1;

            for (int j = 0; j < dimention.Count; j++)
            {
                if (j != i)
                {
                    canalCount *= dimention[j];
                }
            }

            return canalCount;
        }

        /// <summary>
        /// Возвращает скоростную ось. В случае ошибки возвращается 0
        /// </summary>
        /// <returns>The DEG axis index.</returns>
        public int GetDegAxisIndex()
        {
            // Scans AXIS in order and returns the position of the first axis in degrees; 0 is also
            // the result when no axis matches.
            for (int i = 0; i < this.AXIS.Count; i++)
            {
                OBNAME name = this.AXIS[i];
                AXIS axis = GetAxis(name);

                if (axis.CoordinatesUnits == DlisIdentifierResource.deg)
                {
                    return i;
                }
            }

            return 0;
        }

        /// <summary>
        /// Осъ.
        /// </summary>
        /// <returns>Осъ.</returns>
        /// <param name="ObnameAxis">Obname axis.</param>
        internal AXIS GetAxis(OBNAME ObnameAxis)
        {
            string axisName = ObnameAxis.Name;

            // Matches by name only, returning the first file axis with that name or null when none
            // has it.
            foreach (AXIS axis in allAXIS)
            {
                if (axis.Name == axisName)
                {
                    return axis;
                }
            }

            return null;
        }

        /// <summary>
        /// Размер в байтах.
        /// </summary>
        /// <returns>Размер в байтах.</returns>
        public int Size()
        {
            // Multiplies all dimensions and then the byte size of the representation code, for
            // example DIMENSION [8, 3] with a 4-byte code gives 96; an empty DIMENSION leaves the
            // volume at 1.
            int size = 0;
            int vol = 1;

            foreach (int dim in dimention)
            {
                vol *= dim;
            }

            {
                int s = Types.Size((Dlistype)code);
                size = s * vol;
            }

            return size;
        }

        #region Разбивка канала

        /// <summary>
        /// Разделяет канал, который имеет одну или более осей, на отдельные каналы, которые имеют одну ось.
        /// </summary>
        /// <returns></returns>
        /// <param name="BigCanal">Big canal.</param>
        private static IList<CHANNL> Separate(CHANNL BigCanal)
        {
            // Works on the last dimension only; for DIMENSION [8, 3] with axes A and B this call
            // makes three children with DIMENSION [8] and axis A, and each child is returned as is
            // because it has one dimension.
            IList<CHANNL> SeparateCanals = new List<CHANNL>();

            // Recursion stops at one dimension or fewer. Each call peels off the last dimension and makes
            // that many children, each with one fewer axis, dimension and element limit.
            if (BigCanal.DIMENSION.Count <= 1)
            {
                SeparateCanals.Add(BigCanal);
                return SeparateCanals;
            }

            IList<int> DIMENSION = BigCanal.DIMENSION;
            int len = BigCanal.DIMENSION.Count;
            // The size of the last dimension is the number of children this call creates.
            int number = DIMENSION[len - 1];

            IList<int> new_DIMENSION = new List<int>(DIMENSION);
            new_DIMENSION.RemoveAt(new_DIMENSION.Count - 1);

            IList<OBNAME> new_AXIS = new List<OBNAME>(BigCanal.AXIS);
            new_AXIS.RemoveAt(new_AXIS.Count - 1);

            IList<int> new_ELEMENT_LIMIT = new List<int>(BigCanal.ELEMENTLIMIT);
            new_ELEMENT_LIMIT.RemoveAt(new_ELEMENT_LIMIT.Count - 1);

            OBNAME new_objname = new OBNAME(BigCanal.objname);

            string getObnameConst = new_objname.Name;
            AXIS axis = null;

            // Finds the file axis matching the channel's last axis; its start coordinate and
            // spacing label each child.
            foreach (AXIS ax in BigCanal.allAXIS)
            {
                if (ax.Name == BigCanal.AXIS[BigCanal.AXIS.Count - 1].Name)
                {
                    axis = ax;
                    break;
                }
            }

            {
                {
                    {
                        {
                            {
                                double value;
                                value = axis.COORDINATES;

                                // Child i is named after the parent with "(i)" appended and
                                // described with the parent's description plus the axis name and
                                // coordinate, for example start 10 and spacing 2 give coordinates
                                // 10, 12, 14 for three children.
                                for (int i = 1; i <= number; i++)
                                {
                                    string description = BigCanal.Description + '\n' + DlisCoreResource.axis + " " + axis.Objname.Name + "(" + value + " " + axis.CoordinatesUnits + ")";
                                    // Uses the parent's name saved before the loop, so every child
                                    // gets one suffix rather than a growing chain of suffixes.
                                    string getObname = getObnameConst + "(" + Convert.ToString(i, CultureInfo.CurrentCulture) + ")";
                                    new_objname.Text.Value = getObname;
                                    new_objname.Text.Length = Convert.ToByte(getObname.Length);
                                    CHANNL new_BigCanal = new CHANNL(new_objname, description, BigCanal.PROPERTIES, BigCanal.MeasurementPoint, BigCanal.MeasurementPointUnits, new_DIMENSION, new_AXIS, new_ELEMENT_LIMIT, BigCanal, BigCanal.IsChecked, BigCanal.CanalKind);
                                    // Each child is split again before being added, so the output
                                    // is in depth-first order down to one-dimensional channels.
                                    SeparateCanals.AddRange(Separate(new_BigCanal));
                                    value += axis.SPACING;
                                }

                                return SeparateCanals;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Разделяет канал, который имеет одну или более осей, на отдельные каналы, которые имеют одну ось.
        /// </summary>
        /// <returns>The separate sub channels.</returns>
        public IList<CHANNL> SeparateSubChannels()
        {
            // Fills an empty description from the long name before splitting, since every child
            // description starts with the parent's description.
            if (String.IsNullOrEmpty(this.Description))
            {
                this.Description = DlisCoreResource.canal + ": " + LONGNAME;
            }

            return Separate(this);
        }

        #endregion

        #region Приватные методы

        /// <summary>
        /// Шлюмбергер
        /// </summary>
        /// <returns><c>true</c>, if schlumberger is wave was ised, <c>false</c> otherwise.</returns>
        /// <param name="mnemonic">Mnemonic.</param>
        private static bool SchlumbergerIsWave(string mnemonic)
        {
            // Mnemonics matched exactly and case-sensitively; repeated entries only cost extra
            // comparisons.
            string[] schlumbergerMnemonics = new string[]
            { 
                "ACCE",
                "VDL",
                "LSA1",
                "LSA2",
                "LSA3",
                "LSA4",
                "VDL",
                "WF5",
                "WF6",
                "WF7",
                "WF8",
                "WF9",
                "AMPL",
                "LSA2",
                "LSA3",
                "LSA4",
                "AMCO",
                "AMCO_RT",
                "AMRA",
                "AMTA",
                "WF1F",
                "WF1I",
                "WF1T",
                "WF2F",
                "WF2I",
                "WF2T",
                "WF3F",
                "WF3I",
                "WF3T",
                "WF4F",
                "WF4I",
                "WF4T",
                "CHE",
                "SHE",
                "STE",
                "S1RA",
                "S1TA",
                "HTT1",
                "HTT2",
                "HTT3",
                "HTT4",
                "TT",
                "TT1",
                "TT2",
                "TT2S",
                "TT3",
                "TT4",
                "TT4S",
                "TTFS",
                "TTSL",
                "TTRS",
                "LTT1",
                "LTT2",
                "LTT3",
                "LTT4",
                "SMTT",
                "TT",
                "TT1",
                "TT2",
                "TT3",
                "TT4",
                "TTFS",
                "TTL1",
                "TTL2",
                "TTL3",
                "TTL4",
                "TTS1",
                "TTS2",
                "TTS3",
                "TTS4",
                "TTSL",
                "LTT1",
                "LTT2",
                "LTT3",
                "LTT4",
                "SMTT",
                "TT",
                "TT1",
                "TT2",
                "TT3",
                "TT4",
                "TTFS",
                "TTIC",
                "TTS1",
                "TTS3",
                "TTS4",
                "TTSL",
                "T1RA",
                "T1TA",
                "TTCO",
                "TTCO_RT",
                "TTRA",
                "TTTA"
            };

            // An exact match in the list returns true before any prefix check is made.
            foreach (string schlumbMnem in schlumbergerMnemonics)
            {
                if (schlumbMnem == mnemonic)
                {
                    return true;
                }
            }

            // Two-letter prefixes are checked only for names of at least two characters: any name
            // starting "WF" matches, and "TT" matches only when the third character parses as a
            // byte, for example "TT7" is true and "TTX" falls through.
            if (mnemonic.Length > 1)
            {
                byte res;

                if (mnemonic.Substring(0, 2) == "WF")
                {
                    return true;
                }
                else if (mnemonic.Substring(0, 2) == "TT" && Byte.TryParse(mnemonic.Substring(2, 1), out res))
                {
                    return true;
                }
                else if (mnemonic.Length > 2)
                {
                    // Names of at least three characters also match on the prefixes "LSA", "HTT",
                    // "LTT" and "TTS"; everything else returns false.
                    if (mnemonic.Substring(0, 3) == "LSA")
                    {
                        return true;
                    }
                    else if (mnemonic.Substring(0, 3) == "HTT")
                    {
                        return true;
                    }
                    else if (mnemonic.Substring(0, 3) == "LTT")
                    {
                        return true;
                    }
                    else if (mnemonic.Substring(0, 3) == "TTS")
                    {
                        return true;
                    }
                    
                }
            }

            return false;
        }

        /// <summary>
        /// Baker Atlas
        /// </summary>
        /// <returns><c>true</c>, if atlas is wave was backered, <c>false</c> otherwise.</returns>
        /// <param name="mnemonic">Mnemonic.</param>
        private static bool BakerAtlasIsWave(string mnemonic)
        {
            // Mnemonics matched exactly and case-sensitively for the second producer code;
            // repeated entries are harmless.
            string[] bakerMnemonics = new string[] 
            { 
                "PORA",
                "PORA",
                "QP11",
                "QP12",
                "QP13",
                "QP14",
                "QP15",
                "QP16",
                "QP17",
                "QP18",
                "QP19",
                "QP21",
                "QP22",
                "QP23",
                "QP24",
                "QP25",
                "QP26",
                "QP27",
                "QP28",
                "CTT3" ,
                "CTT5" ,
                "PPT" ,
                "MTT" ,
                "HTT" ,
                "SG11",
                "SG12",
                "SG21" ,
                "SG22" ,
                "CWV3" ,
                "CWV5",
                "HWV",
                "MWV",
                "DWV",
                "CGN3",
                "CGN5",
                "HGN",
                "HGN6",
                "MGN",
                "HGN6",
                "DGN",
                "HST",
                "HST6",
                "MST",
                "MST6",
                "ST11",
                "ST12",
                "ST21",
                "ST22",
                "CST3",
                "CST5",
                "DST"
            };

            foreach (string bakerMnem in bakerMnemonics)
            {
                if (bakerMnem == mnemonic)
                {
                    return true;
                }
            }

            // After the exact list, any name of two or more characters starting with "QP", "SG" or
            // "ST" matches, for example "ST99" is true.
            if (mnemonic.Length > 1)
            {
                if (mnemonic.Substring(0, 2) == "QP")
                {
                    return true;
                }
                else if (mnemonic.Substring(0, 2) == "SG")
                {
                    return true;
                }
                else if (mnemonic.Substring(0, 2) == "ST")
                {
                    return true;
                }
                else if (mnemonic.Length > 2)
                {
                    #region MST, HST, HGN
                    if (mnemonic.Substring(0, 3) == "MST")
                    {
                        return true;
                    }
                    else if (mnemonic.Substring(0, 3) == "HST")
                    {
                        return true;
                    }
                    else if (mnemonic.Substring(0, 3) == "HGN")
                    {
                        return true;
                    }
                    #endregion
                    #region mnemonic.Substring

                    // The three-letter prefixes "MST", "HST", "HGN", "CWV", "CGN" and "CST" are
                    // checked only for names longer than two characters.
                    if (mnemonic.Substring(0, 3) == "CWV")
                    {
                        return true;
                    }
                    else if (mnemonic.Substring(0, 3) == "CGN")
                    {
                        return true;
                    }
                    else if (mnemonic.Substring(0, 3) == "CST")
                    {
                        return true;
                    }

                    #endregion
                   
                }
            }

            return false;
        }

        #endregion

        #region Статические методы

        /// <summary>
        /// Проверяет была ли производительность Стоуном
        /// </summary>
        /// <returns><c>true</c>, if is wave was wiside, <c>false</c> otherwise.</returns>
        /// <param name="company">Company.</param>
        /// <param name="mnemonic">Mnemonic.</param>
        private static bool CanalIsWave(int company, string mnemonic)
        {
            // Only producer codes 440 and 150 have mnemonic lists; any other code gives false
            // regardless of the mnemonic.
            if (company == 440)
            {
                return SchlumbergerIsWave(mnemonic);
            }
            else if (company == 150)
            {
                return BakerAtlasIsWave(mnemonic);
            }

            return false;
        }

        #endregion

        #endregion
    }
}
