using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using TALBERO.Base.Structures;
using Range = TALBERO.Base.Structures.Range;
using TALBERO.Base.Units;
using TALBERO.WPF.Bindings;

namespace TALBERO.Data
{
    /// <summary>
    /// Интервал глубин.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(DepthIntervalTypeConverter))]
    public class DepthInterval
    {
        #region Поля

        /// <summary>
        /// Пустой интервал.
        /// </summary>
        public readonly static DepthInterval Empty = new DepthInterval(new Depth(0), new Depth(0));

        #endregion Поля

        #region Конструкторы

        /// <summary>
        /// Инициализация.
        /// </summary>
        public DepthInterval()
        {
        }

        /// <summary>
        /// Инициализация.
        /// </summary>
        /// <param name="top">Верхняя граница.</param>
        /// <param name="bottom">Нижняя граница.</param>
        public DepthInterval(Depth top, Depth bottom)
        {
            // Nothing here checks that top is not greater than bottom. Only DepthIntervalConverter
            // enforces that order.
            this.top = top;
            this.bottom = bottom;
        }

        /// <summary>
        /// Инициализация.
        /// </summary>
        /// <param name="depthInterval">Глубина.</param>
        private DepthInterval(DepthInterval depthInterval) : this(depthInterval.top, depthInterval.bottom)
        {
        }

        #endregion Конструкторы
        
        /// <summary>
        /// Создает копию.
        /// </summary>
        /// <param name="depthInterval">Объект, который необходимо скопировать.</param>
        /// <returns>Копию.</returns>
        public static DepthInterval CreateCopy(DepthInterval depthInterval)
        {
            // Empty is treated as a singleton: a copy of Empty is Empty itself, which keeps
            // reference-based Empty checks working.
            if (depthInterval == DepthInterval.Empty)
            {
                return DepthInterval.Empty;
            }

            // Depth is a struct, so the copy's bounds are independent of the original.
            return new DepthInterval(depthInterval);
        }

        #region Общие свойства

        private Depth top;

        /// <summary>
        /// Верхняя граница.
        /// </summary>
        public Depth Top
        {
            get { return top; }
        }

        private Depth bottom;

        /// <summary>
        /// Нижняя граница.
        /// </summary>
        public Depth Bottom
        {
            get { return bottom; }
        }

        /// <summary>
        /// Длина.
        /// </summary>
        public Depth Length
        {
            get
            {
                // Only the Empty instance is special-cased. A separate 0–0 interval gives 0
                // anyway.
                if (this == DepthInterval.Empty)
                {
                    return new Depth(0);
                }
                return (bottom - top);
            }
        }

        /// <summary>
        /// Средняя точка.
        /// </summary>
        public Depth Middle
        {
            get
            {
                // No special case for Empty, which gives 0.
                return (top + bottom) / 2;
            }
        }

        #endregion Общие свойства        

        #region Общие методы

        /// <summary>
        /// Проверяет, что интервал включает глубину. 
        /// </summary>
        /// <param name="depth">Глубина.</param>
        /// <returns>true - интервал включает глубину, false - интервал не включает глубину.</returns>
        public bool Include(Depth depth)
        {
            // Empty contains no depth, not even 0, although its bounds are 0–0.
            if (this == DepthInterval.Empty)
            {
                return false;
            }

            // Both ends are inclusive and compared to the millimetre.
            return (Top <= depth) && (depth <= Bottom);
        }

        /// <summary>
        /// Пересечение.
        /// </summary>
        /// <param name="interval">Интервал.</param>
        /// <returns>Пересечение.</returns>
        public DepthInterval Intersect(DepthInterval interval)
        {
            if (interval == null)
            {
                throw new ArgumentNullException("interval");
            }

            // Every operator == here treats Empty by reference, so only the Empty instance itself
            // short-circuits.
            if (this == DepthInterval.Empty || interval == DepthInterval.Empty)
            {
                return DepthInterval.Empty;
            }

            Depth top;
            top = new Depth();
            Depth bottom;
            bottom = new Depth();

            // Takes the deeper top and the shallower bottom. For example, 10–20 and 15–30 give
            // 15–20.
            if (this.Top < interval.Top)
            {
                top = interval.Top;
            }
            else
            {
                top = this.Top;
            }

            if (this.Bottom < interval.Bottom)
            {
                bottom = this.Bottom;
            }
            else
            {
                bottom = interval.Bottom;
            }

            // Disjoint intervals give Empty. Intervals that touch, such as 10–15 and 15–20, give
            // the single point 15–15.
            if (top > bottom)
            {
                return DepthInterval.Empty;
            }

            return new DepthInterval(top, bottom);
        }

        /// <summary>
        /// Проверяет, включает ли интервал другой интервал.
        /// </summary>
        /// <param name="interval">Интервал.</param>
        /// <returns>true - интервал включает другой интервал, false - не включает.</returns>
        public bool Include(DepthInterval interval)
        {
            if (interval == null)
            {
                throw new ArgumentNullException("interval");
            }

            if (this == DepthInterval.Empty || interval == DepthInterval.Empty)
            {
                return false;
            }

            // A intervals contains another exactly when intersecting with it leaves the other
            // unchanged. Equality is to the millimetre.
            return interval == this.Intersect(interval);
        }

        /// <summary>
        /// Равно.
        /// </summary>
        /// <param name="interval1">Интервал.</param>
        /// <param name="interval2">Интервал.</param>
        /// <returns>В случае успеха - true, иначе - false.</returns>
        public static bool operator ==(DepthInterval interval1, DepthInterval interval2)
        {
            if (object.ReferenceEquals(interval1, null) && object.ReferenceEquals(interval2, null))
            {
                return true;
            }

            if (object.ReferenceEquals(interval1, null) || object.ReferenceEquals(interval2, null))
            {
                return false;
            }

            // Empty differs from every other interval, including another 0–0 instance, because
            // exactly one reference being Empty makes the intervals unequal.
            if (object.ReferenceEquals(interval1, DepthInterval.Empty) ^ object.ReferenceEquals(interval2, DepthInterval.Empty))
            {
                return false;
            }

            // Bounds are compared with Depth ==, that is, rounded to millimetres.
            return interval1.Top == interval2.Top && interval1.Bottom == interval2.Bottom;
        }

        /// <summary>
        /// Неравно.
        /// </summary>
        /// <param name="interval1">Глубина.</param>
        /// <param name="interval2">Глубина.</param>
        /// <returns>В случае успеха - true, иначе - false.</returns>
        public static bool operator !=(DepthInterval interval1, DepthInterval interval2)
        {
            return !(interval1 == interval2);
        }
        /// <summary>
        /// Объединение интервалов.
        /// </summary>
        /// <param name="interval1">Интервал 1.</param>
        /// <param name="interval2">Интервал 2.</param>
        /// <returns>Объединение.</returns>
        public static DepthInterval Conv(DepthInterval interval1, DepthInterval interval2)
        {
            #region Checking
            // Checks argument nulls before the Empty tests. Operator == handles null without
            // dereferencing it.
            if (interval1 == null || interval2 == null)
            {
                if (interval1 == null)
                {
                    throw new ArgumentNullException("interval1");
                }

                if (interval2 == null)
                {
                    throw new ArgumentNullException("interval2");
                }
            }
            #endregion Checking

            if ((interval1 == DepthInterval.Empty) && (interval2 == DepthInterval.Empty))
            {
                return DepthInterval.Empty;
            }

            // Returns a copy, so the caller never receives the argument instance itself.
            if (interval1 == DepthInterval.Empty)
            {
                return new DepthInterval(interval2);
            }

            if (interval2 == DepthInterval.Empty)
            {
                return new DepthInterval(interval1);
            }

            Depth top;
            top = new Depth();

            Depth bottom;
            bottom = new Depth();

            if (interval1.Top < interval2.Top)
            {
                top = interval1.Top;
            }
            else
            {
                top = interval2.Top;
            }

            // The result spans from the shallower top to the deeper bottom, including any gap. For
            // example, 10–12 and 20–25 give 10–25.
            if (interval1.Bottom > interval2.Bottom)
            {
                bottom = interval1.Bottom;
            }
            else
            {
                bottom = interval2.Bottom;
            }

            return new DepthInterval(top, bottom);
        }    

        /// <summary>
        /// Смещает интервал на указанную величину
        /// </summary>
        /// <param name="depth">Смещение</param>
        public void Shift(Depth depth)
        {
            // Empty must never be changed, because it is a shared static instance.
            if (this == DepthInterval.Empty)
            {
                return;
            }

            // Changes this instance in place. The hash depends only on length, which a shift
            // keeps.
            this.top += depth;
            this.bottom += depth;
        }

        #endregion Общие методы

        #region Перепределенные методы
        public override bool Equals(object obj)
        {
            var depth = obj as DepthInterval;
            if (depth == null)
            {
                return false;
            }
            return this == depth;
        }

        public override int GetHashCode()
        {
            // Based only on length, so equal intervals share a hash. Convert.ToInt32 throws above
            // about 2,147 km.
            return Convert.ToInt32(Length.Millimeter);
        }

        public override string ToString()
        {
             return ToString(CultureInfo.CurrentCulture);
        }

        public string ToString(IFormatProvider provider)
        {
            // Empty shows a resource text instead of "0.00 - 0.00".
            return this != Empty ? Top.ToString(provider) + " - " + Bottom.ToString(provider) : DataResources.No;
        } 
        #endregion Перепределенные методы
    }

    #region TypeConver

    /// <summary>
    /// TypeConverter для конвертации из Range в DepthInterval
    /// </summary>
    public class DepthIntervalTypeConverter : TypeConverter
    {
        #region TypeConverter members

        /// <summary>
        /// Returns whether this converter can convert an object of the given type to the type of this converter.
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="sourceType">sourceType</param>
        /// <returns>bool</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string) || sourceType == typeof(Range))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts the given value to the type of this converter.
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="culture">culture</param>
        /// <param name="value">value to convert</param>
        /// <returns>object</returns>
        public override object ConvertFrom(ITypeDescriptorContext context,
                                           CultureInfo culture, object value)
        {
            string depthIntervalStr = string.Empty;
            if (value is Range)
            {
                // A Range is converted through its text form, so it must format as "top-bottom" to
                // be accepted.
                depthIntervalStr = ((Range)value).ToString(culture);
            }
            if (value is string)
            {
                depthIntervalStr = (string)value;
            } 
            
            if(!string.IsNullOrEmpty(depthIntervalStr))
            {
                // A new converter has no FullDepthInterval limit, so only format and order are
                // checked.
                var converter = new DepthIntervalConverter();

                // Validation runs first so that invalid text throws with a readable message.
                // ConvertBack alone would quietly return Empty.
                var validationResult = converter.Validate(depthIntervalStr, culture);

                if(validationResult.IsValid)
                {
                    return converter.ConvertBack(depthIntervalStr, typeof(DepthInterval), null, culture);
                }
                else
                {
                    // ErrorContent is always non-null when validation fails here.
                    throw new InvalidOperationException(validationResult.ErrorContent.ToString());
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Converts the given object to another type. The most common types to convert are to and from a string object. 
        /// The default implementation will make a call to ToString on the object if the object is valid and if the destination 
        /// type is string. If this cannot convert to the desitnation type, this will throw a NotSupportedException.
        /// </summary>
        ///<param name="context">context</param>
        /// <param name="culture">culture</param>
        /// <param name="value">value to convert</param>
        /// <param name="destinationType"> destinationType</param>
        /// <returns>object</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
            object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return ((DepthInterval)value).ToString(culture);
            }
            if (destinationType == typeof(Range))
            {
                var depthInterval = (DepthInterval) value;
                var top = depthInterval.Top;
                // The Range is built from the bounds in metres. For Empty that is 0–0.
                return new Range(top.Meter, depthInterval.Bottom.Meter);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Returns whether this object can convert itself to the type that this converter supports.
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="destinationType">destinationType</param>
        /// <returns>bool</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string) || destinationType == typeof(Range))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Valids the given value is a valid value for the type that this type converter is for.
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="value">Source value</param>
        /// <returns>bool</returns>
        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            string depthIntervalStr = string.Empty;
            if(value is string)
            {
                depthIntervalStr = (string) value;
            }else if(value is Range)
            {
                depthIntervalStr = ((Range) value).ToString();
            }

            if (!string.IsNullOrEmpty(depthIntervalStr))
            {
                var converter = new DepthIntervalConverter();

                var validationResult = converter.Validate(depthIntervalStr, CultureInfo.CurrentCulture);

                return validationResult.IsValid;
            }

            // Null, empty text and other types are all reported as invalid.
            return false;
        }
        #endregion
    }

    #endregion TypeConver
    #region Конвертер преобразования DepthInterval

    /// <summary>
    /// Конвертер преобразования DepthInterval
    /// </summary>
    [ValueConversion(typeof(DepthInterval), typeof(string))]
    public class DepthIntervalConverter : ValidationRule, IValueConverter
    {

        #region ValueConverter implementation

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DepthInterval)
            {
                var depthInterval = (DepthInterval) value;
                return depthInterval.ToString(culture);
            }
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DepthInterval.Empty;
            }

            // Only leading spaces are trimmed. Trailing spaces and spaces around the '-' are left
            // for double.TryParse, which allows surrounding white space by default.
            string val = value.ToString().TrimStart(' ');

            // The search starts at index 1, so a leading minus belongs to the first number. For
            // example, "-5-10" splits into "-5" and "10". A negative bottom such as "5--3" splits
            // at the first '-' and fails the t >= f order check.
            int indexOfSeparator = val.IndexOf('-', 1);

            if (indexOfSeparator == -1)
            {
                return DepthInterval.Empty;
            }

            string from = val.Substring(0, indexOfSeparator);
            string to = val.Substring(indexOfSeparator + 1);

            double f, t;

            // TryParse uses the culture argument. Any
            // parse failure, reversed order or bound outside FullDepthInterval gives Empty.
            if (double.TryParse(from, NumberStyles.Float | NumberStyles.AllowThousands, culture, out f) && double.TryParse(to, NumberStyles.Float | NumberStyles.AllowThousands, culture, out t) && t >= f)
            {
                // An Empty limit means there is no constraint.
                if (FullDepthInterval == DepthInterval.Empty || FullDepthInterval.Include(new DepthInterval(new Depth(f), new Depth(t))))
                {
                    return new DepthInterval(new Depth(f), new Depth(t));
                }
            }
            return DepthInterval.Empty;
        }        

        #endregion

        #region ValidationRule members

        /// <summary>
        /// When overridden in a derived class, performs validation checks on a value. 
        /// </summary>
        /// <param name="value">The value from the binding target to check.</param>
        /// <param name="cultureInfo">The culture to use in this rule.</param>
        /// <returns>
        /// A <see cref="T:System.Windows.Controls.ValidationResult"/> object.
        /// </returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (value == null)
            {
                return new ValidationResult(false, "value == null");
            }

            // These steps must match ConvertBack so that text which validates also converts to the
            // same interval.
            string val = value.ToString().TrimStart(' ');

            if(string.IsNullOrWhiteSpace(val))
            {
                return new ValidationResult(false, DataResources.InvalidDepthIntervalFormat);
            }       
            
            // Index 1 is safe here: the string is non-blank after trimming leading spaces, so it
            // has at least one character.
            int indexOfSeparator = val.IndexOf('-', 1);

            if (indexOfSeparator == -1)
            {
                return new ValidationResult(false, DataResources.InvalidDepthIntervalFormat);
            }

            string from = val.Substring(0, indexOfSeparator);
            string to = val.Substring(indexOfSeparator + 1);

            double f, t;

            if (double.TryParse(from, NumberStyles.Float | NumberStyles.AllowThousands, cultureInfo, out f) && double.TryParse(to, NumberStyles.Float | NumberStyles.AllowThousands, cultureInfo, out t))
            {
                // Equal ends are allowed, which gives a single-point interval.
                if (t < f)
                {
                    return new ValidationResult(false, DataResources.InvalidDepthInterval);
                }

                DepthInterval depthInterval = new DepthInterval(new Depth(f), new Depth(t));
                if (this.FullDepthInterval != DepthInterval.Empty && !this.FullDepthInterval.Include(depthInterval))
                {
                    string message = DataResources.ExpectedDepthInterval + this.FullDepthInterval.ToString();
                    return new ValidationResult(false, message);
                }
                
                return new ValidationResult(true, null);                
            }         
          
            return new ValidationResult(false, DataResources.InvalidDepthIntervalFormat);
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Empty is the default, meaning no limit on entered intervals.
        /// </summary>
        private DepthInterval fullDepthInterval = DepthInterval.Empty;
        internal DepthInterval FullDepthInterval
        {
            get { return this.fullDepthInterval; }
            set { this.fullDepthInterval = value; }
        }

        #endregion
    }

    #endregion Конвертер преобразования DepthInterval

    #region Внедрение, binding

    /// <summary>
    /// Внедрение DepthInterval.
    /// </summary>
    public class DepthIntervalBinding : BindingExt
    {
        private DepthIntervalConverter depthIntervalConverter = new DepthIntervalConverter();
        #region Конструкторы

        /// <summary>
        /// Инициализация.
        /// </summary>
        public DepthIntervalBinding()
            : base()
        {
            ValidatesOnExceptions = true;
            ValidatesOnDataErrors = true;
            Converter = depthIntervalConverter;
            // One instance serves as both converter and validation rule, so FullDepthInterval
            // limits both.
            ValidationRules.Add(depthIntervalConverter);
        }

        #endregion Конструкторы

        #region Свойства, доступные для разметки
        /// <summary>
        /// Полный упорядоченный интервал.
        /// </summary>
        public DepthInterval FullDepthInterval
        {
            get
            {
                return this.depthIntervalConverter.FullDepthInterval;
            }
            set
            {
                this.depthIntervalConverter.FullDepthInterval = value;
            }
        }     
        #endregion Свойства, доступные для разметки
    }

    #endregion Внедрение, binding
}
