using System;
using System.Collections.Generic;
using System.Linq;
using TALBERO.Base.Units;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Controls;
using TALBERO.WPF.Bindings;
using System.Windows;
using Microsoft.Practices.Prism;
using System.ComponentModel;

namespace TALBERO.Data
{
    /// <summary>
    /// Глубина.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(DepthTypeConverter))]
    public struct Depth : IConvertible, IComparable
    {
        /// <summary>
        /// Always stored in metres; every unit property and operator converts to and from this
        /// field.
        /// </summary>
        private double theValue;

        #region Конструкторы

        /// <summary>
        ///  Инициализация.
        /// </summary>
        /// <param name="meter">Значение в метрах.</param>
        public Depth(double meter)
        {
            theValue  = meter;
        }
                
        /// <summary>
        ///  Инициализация.
        /// </summary>
        public Depth(Depth depth) : this(depth.Meter)
        {
            
        }

        /// <summary>
        ///  Инициализация.
        /// </summary>
        /// <param name="value">Значение.</param>
        /// <param name="units">Единицы измерения.</param>
        public Depth(double value, LengthUnit units)
        {
            if (units == null)
            {
                throw new ArgumentNullException("units");
            }

            // LengthUnit does the conversion to metres, so the stored value stays in metres
            // whatever unit the caller used.
            theValue = units.ToMeters(value);
        } 
        #endregion

        /// <summary>
        /// Sentinel for a depth that has not been entered. ToString and DepthConverter turn it into
        /// an empty string, and the ConvertBack of a converter with ValidOnly false returns it for
        /// empty input. Because comparison is by millimetre, any value that rounds to the same
        /// millimetre is treated as this sentinel too.
        /// </summary>
        public readonly static Depth IncorrectDepth = new Depth( -100000);



        public readonly static Depth Zero = new Depth(0);       

        #region Общие свойства


        /// <summary>
        /// Возвращает или задает элемент в миллиметрах.
        /// </summary>
        public double Millimeter
        {
            // For example, 1.2345 m gives 1234.5 mm. Equality, ordering and hashing all go through
            // this property.
            get { return theValue * 1000; }
            set { theValue = value / 1000; }
        }

        /// <summary>
        /// Возвращает или задает элемент в сантиметрах.
        /// </summary>
        public double Centimeter
        {
            get { return theValue * 100; }
            set { theValue = value / 100; }
        }


        /// <summary>
        /// Возвращает или задает элемент в метрах.
        /// </summary>
        public double Meter
        {
            get { return theValue; }
            set { theValue = value; }
        }

        /// <summary>
        /// Возвращает или задает элемент в дюймах.
        /// </summary>
        public double Inch
        {
            // 0.0254 m per inch. For example, 0.254 m gives 10 inches.
            get { return theValue / 0.0254; }
            set { theValue = value * 0.0254; }
        }

        /// <summary>
        /// Возвращает или задает элемент в футах.
        /// </summary>
        public double Foot
        {
            // 0.3048 m per foot. For example, 3.048 m gives 10 feet.
            get { return theValue / 0.3048; }
            set { theValue = value * 0.3048; }
        }

        
        /// <summary>
        /// Возвращае значение без учета знака.
        /// </summary>
        public Depth Abs
        {
            get
            {
                if (Meter >= 0)
                {
                    return new Depth(Meter);
                }
                else
                {
                    return new Depth(-Meter);
                }
            }
        }

        #endregion Общие свойства

        #region Общие методы

        /// <summary>
        /// Устанавливает значение.
        /// </summary>
        /// <param name="value">Значение.</param>
        /// <param name="units">Единицы измерения.</param>
        public void SetValue(double value, LengthUnit units)
        {
            if (units == null)
            {
                throw new ArgumentNullException("units");
            }

            // Overwrites the whole value in metres. Because Depth is a struct, calling this on a
            // copy held in a property does not change the original.
            theValue = units.ToMeters(value);
        }


        /// <summary>
        /// Возвращает значение.
        /// </summary>
        /// <param name="units">Единицы измерения.</param>
        /// <returns>Значение.</returns>
        public double GetValue(LengthUnit units)
        {
            if (units == null)
            {
                throw new ArgumentNullException("units");
            }

            // Returns the stored metres expressed in the given unit. Nothing here rounds the
            // result.
            return units.FromMeters(theValue);           
        }

        #endregion Общие методы
       
        #region Операторы

        /// <summary>
        /// Сравнение.
        /// </summary>
        /// <param name="left">Левая часть.</param>
        /// <param name="right">Правая часть.</param>
        /// <returns>В случае успеха - true, в случае неудачи - false.</returns>
        public static bool operator !=(Depth left, Depth right)
        {
            // Depths are compared after rounding to whole millimetres, so values less than half a
            // millimetre apart count as equal. For example, 1.0004 m and 1.0001 m both become 1000
            // mm. Convert.ToInt64 rounds halves to even, so 0.5 mm becomes 0 and 1.5 mm becomes 2.
            return Convert.ToInt64(left.Millimeter) != Convert.ToInt64(right.Millimeter);
        }
        
        /// <summary>
        /// Сравнение.
        /// </summary>
        /// <param name="left">Левая часть.</param>
        /// <param name="right">Правая часть.</param>
        /// <returns>В случае успеха - true, в случае неудачи - false.</returns>
        public static bool operator ==(Depth left, Depth right)
        {
            return Convert.ToInt64(left.Millimeter) == Convert.ToInt64(right.Millimeter);
        }

        /// <summary>
        /// Сравнение.
        /// </summary>
        /// <param name="left">Левая часть.</param>
        /// <param name="right">Правая часть.</param>
        /// <returns>В случае успеха - true, в случае неудачи - false.</returns>
        public static bool operator >=(Depth left, Depth right)
        {
            return Convert.ToInt64(left.Millimeter) >= Convert.ToInt64(right.Millimeter);
        }

        /// <summary>
        /// Сравнение.
        /// </summary>
        /// <param name="left">Левая часть.</param>
        /// <param name="right">Правая часть.</param>
        /// <returns>В случае успеха - true, в случае неудачи - false.</returns>
        public static bool operator <=(Depth left, Depth right)
        {
            return Convert.ToInt64(left.Millimeter) <= Convert.ToInt64(right.Millimeter);
        }

        /// <summary>
        /// Сравнение.
        /// </summary>
        /// <param name="left">Левая часть.</param>
        /// <param name="right">Правая часть.</param>
        /// <returns>В случае успеха - true, в случае неудачи - false.</returns>
        public static bool operator >(Depth left, Depth right)
        {
            return Convert.ToInt64(left.Millimeter) > Convert.ToInt64(right.Millimeter);
        }

        /// <summary>
        /// Сравнение.
        /// </summary>
        /// <param name="left">Левая часть.</param>
        /// <param name="right">Правая часть.</param>
        /// <returns>1 - левая часть больше, -1 - меньше, 0 - равны.</returns>
        public static int Compare(Depth left, Depth right)
        {
            // Uses the same whole-millimetre rounding as the operators, so Compare returns 0
            // exactly when == is true.
            if (Convert.ToInt64(left.Millimeter) > Convert.ToInt64(right.Millimeter))
            {
                return 1;
            }

            if (Convert.ToInt64(left.Millimeter) < Convert.ToInt64(right.Millimeter))
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Сравнение.
        /// </summary>
        /// <param name="left">Левая часть.</param>
        /// <param name="right">Правая часть.</param>
        /// <returns>В случае успеха - true, в случае неудачи - false.</returns>
        public static bool operator <(Depth left, Depth right)
        {
            return Convert.ToInt64(left.Millimeter) < Convert.ToInt64(right.Millimeter);
        }
             
        /// <summary>
        /// отрицание.
        /// </summary>
        /// <param name="value">Объект.</param>
        /// <returns>Отрицание.</returns>
        public static Depth operator -(Depth value)
        {
            return new Depth(-(value.Meter));
        }

        /// <summary>
        /// Отрицание.
        /// </summary>
        /// <param name="value">Объект.</param>
        /// <returns>Отрицание.</returns>
        public static Depth Negate(Depth value)
        {
            return new Depth(-(value.Meter));
        }
        
        /// <summary>
        /// Вычитание.
        /// </summary>
        /// <param name="minuend">Уменьшаемое.</param>
        /// <param name="subtrahend">Вычитаемое.</param>
        /// <returns>Разность между элементами.</returns>
        public static Depth operator -(Depth minuend, Depth subtrahend)
        {
            return new Depth(minuend.Meter- subtrahend.Meter);
        }

        /// <summary>
        /// Вычитание.
        /// </summary>
        /// <param name="minuend">Уменьшаемое.</param>
        /// <param name="subtrahend">Вычитаемое.</param>
        /// <returns>Разность между элементами.</returns>
        public static Depth Subtract(Depth minuend, Depth subtrahend)
        {
            return new Depth(minuend.Meter - subtrahend.Meter);
        }

        /// <summary>
        /// Сложение.
        /// </summary>
        /// <param name="addend1">Первое слагаемое.</param>
        /// <param name="addend2">Второе слагаемое.</param>
        /// <returns>Сумма слагаемых.</returns>
        public static Depth operator +(Depth addend1, Depth addend2)
        {
            return new Depth(addend1.Meter + addend2.Meter);
        }

        /// <summary>
        /// Сложение.
        /// </summary>
        /// <param name="addend1">Первое слагаемое.</param>
        /// <param name="addend2">Второе слагаемое.</param>
        /// <returns>Сумма слагаемых.</returns>
        public static Depth Add(Depth addend1, Depth addend2)
        {
            return new Depth(addend1.Meter + addend2.Meter);
        }

        /// <summary>
        /// Деление.
        /// </summary>
        /// <param name="depth1">Глубина 1.</param>
        /// <param name="depth2">Глубина 2.</param>
        /// <returns>Частное.</returns>
        public static double operator /(Depth depth1, Depth depth2)
        {
            // The check rejects any divisor that rounds to 0 mm, not just exact zero. A divisor of
            // 0.0004 m therefore throws, even though the division itself would be finite.
            if (Convert.ToInt64(depth2.Millimeter) == 0)
            {
                throw new ArithmeticException(Resources.DepthDivideByZeroDepth);
            }

            // The quotient is taken from the unrounded metre values, so it can differ slightly
            // from a ratio of the rounded millimetres.
            return depth1.Meter / depth2.Meter;
        }

        /// <summary>
        /// Деление.
        /// </summary>
        /// <param name="depth1">Глубина 1.</param>
        /// <param name="depth2">Глубина 2.</param>
        /// <returns>Частное.</returns>
        public static double Divide(Depth depth1, Depth depth2)
        {
            if (Convert.ToInt64(depth2.Millimeter) == 0)
            {
                throw new ArithmeticException(Resources.DepthDivideByZeroDepth);
            }

            return depth1.Meter / depth2.Meter;
        }

        /// <summary>
        /// Деление.
        /// </summary>
        /// <param name="depth">Глубина.</param>
        /// <param name="value">Глубина.</param>
        /// <returns>Значение.</returns>
        public static Depth operator /(Depth depth, double value)
        {
            // Only an exact 0.0 is rejected here. A very small divisor still gives a very large
            // depth.
            if (value == 0)
            {
                throw new ArithmeticException(Resources.DepthDivideByZeroDepth);
            }

            return new Depth(depth.Meter / value);
        }

        /// <summary>
        /// Деление.
        /// </summary>
        /// <param name="depth">Глубина.</param>
        /// <param name="value">Глубина.</param>
        /// <returns>Значение.</returns>
        public static Depth Divide(Depth depth, double value)
        {
            if (value == 0)
            {
                throw new ArithmeticException(Resources.DepthDivideByZeroDepth);
            }

            return new Depth(depth.Meter / value);
        }

        /// <summary>
        /// Умножение.
        /// </summary>
        /// <param name="depth">Глубина.</param>
        /// <param name="value">Глубина.</param>
        /// <returns>Значение.</returns>
        public static Depth operator *(Depth depth, double value)
        {
            return new Depth(depth.Meter * value);
        }

        /// <summary>
        /// Умножение.
        /// </summary>
        /// <param name="depth">Глубина.</param>
        /// <param name="value">Глубина.</param>
        /// <returns>Значение.</returns>
        public static Depth Multiply(Depth depth, double value)
        {
            return new Depth(depth.Meter * value);
        }

        /// <summary>
        /// Умножение.
        /// </summary>
        /// <param name="depth">Глубина.</param>
        /// <param name="value">Глубина.</param>
        /// <returns>Значение.</returns>
        public static Depth operator *(double value, Depth depth)
        {
            // Multiplication is symmetric, so this simply reuses the depth * value form.
            return depth * value;
        }

        /// <summary>
        /// Умножение.
        /// </summary>
        /// <param name="depth">Глубина.</param>
        /// <param name="value">Глубина.</param>
        /// <returns>Значение.</returns>
        public static Depth Multiply(double value, Depth depth)
        {
            return new Depth(depth.Meter * value);
        }
        #endregion Операторы
        #region Object
        public override bool Equals(object obj)
        {
            // Equality is the millimetre comparison, so two depths that are Equals can have
            // different stored metres.
            return obj is Depth && this == (Depth)obj;
        }

        public override int GetHashCode()
        {
            // Rounds to millimetres like ==, so depths that compare equal usually share a hash.
            // Convert.ToInt32 throws OverflowException above about 2,147 km.
            return Convert.ToInt32(Millimeter);
        }

        public override string ToString()
        {
            // The not-entered sentinel is shown as an empty string instead of "-100000.00".
            if (this == IncorrectDepth)
            {
                return string.Empty;
            }
            // Two decimal places in metres, for example 12.345 m becomes "12.35" in the current
            // culture.
            return ToString("F2", System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Текстовое представление длины.
        /// </summary>
        /// <param name="format">Формат для конвертации в строку. Должен быть валидный формат для System.Double.</param>
        /// <param name="provider">IFormatProvider для конвертации в строку. Обычно передается CultureInfo.</param>
        /// <returns>Строка.</returns>
        public string ToString(string format, IFormatProvider provider)
        {
            if (this == IncorrectDepth)
            {
                return string.Empty;
            }
            return Meter.ToString(format, provider);
        }

        #endregion Object
        #region IConvertible members

        public TypeCode GetTypeCode()
        {
            return TypeCode.Object;
        }

        public bool ToBoolean(IFormatProvider provider)
        {
            // True for any depth that does not round to 0 mm.
            return !Equals(Zero);
        }

        public byte ToByte(IFormatProvider provider)
        {
            // These narrowing conversions round the metre value, and the Convert methods throw
            // OverflowException when it is out of range for the target type.
            return Convert.ToByte(Meter);
        }

        public char ToChar(IFormatProvider provider)
        {
            return Convert.ToChar(Meter);
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            throw new NotSupportedException();
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            return Convert.ToDecimal(Meter);
        }

        public double ToDouble(IFormatProvider provider)
        {
            return Meter;
        }

        public short ToInt16(IFormatProvider provider)
        {
            return Convert.ToInt16(Meter);
        }

        public int ToInt32(IFormatProvider provider)
        {
            return Convert.ToInt32(Meter);
        }

        public long ToInt64(IFormatProvider provider)
        {
            return Convert.ToInt64(Meter);
        }

        [CLSCompliant(false)]
        public sbyte ToSByte(IFormatProvider provider)
        {
            return Convert.ToSByte(Meter);
        }

        public float ToSingle(IFormatProvider provider)
        {
            return Convert.ToSingle(Meter);
        }

        public string ToString(IFormatProvider provider)
        {
            return ToString("F2", provider);
        }

        public object ToType(Type conversionType, IFormatProvider provider)
        {
            // Converts the metre value, not the Depth struct itself, to the requested type.
            return Convert.ChangeType(Meter, conversionType, provider);
        }

        [CLSCompliant(false)]
        public ushort ToUInt16(IFormatProvider provider)
        {
            return Convert.ToUInt16(Meter);
        }

        [CLSCompliant(false)]
        public uint ToUInt32(IFormatProvider provider)
        {
            return Convert.ToUInt32(Meter);
        }

        [CLSCompliant(false)]
        public ulong ToUInt64(IFormatProvider provider)
        {
            return Convert.ToUInt64(Meter);
        }
        #endregion IConvertible members

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // obj.GetType() throws NullReferenceException when obj is null, before the type check
            // is reached.
            if (obj.GetType() != typeof(Depth))
            {
                throw new ArgumentException("Object is not Depth");
            }

            return Compare(this, (Depth)obj);
        }

        #endregion
    }

    #region Конвертер преобразования Depth


    /// <summary>
    /// Конвертер преобразования Depth
    /// </summary>
    [ValueConversion(typeof(Depth), typeof(string))]
    public class DepthConverter : ValidationRule, IValueConverter
    {

        /// <summary>
        /// Удаляет все завершающие нули строки
        /// </summary>
        /// <param name="str">Строка</param>
        /// <returns></returns>
        private static string DelZero(string str)
        {
            // Null and empty strings are returned unchanged.
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }

            int n = 0;
            // Trailing zeros are trimmed only when the text contains the current culture's decimal
            // separator. Without that check, integers such as "100" would lose significant zeros.
            if (str.Contains(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator))
            {
                for (int i = str.Length - 1; i >= 0; i--)
                {
                    if (str[i] != '0')
                    {
                        break;
                    }

                    n++;
                }

                if (n > 0)
                {
                    str = str.Remove(str.Length - n);
                }

                // When nothing is left after the separator, it is removed too. For example,
                // "12.50" becomes "12.5", and "12.00" becomes "12." and then "12". Replace removes
                // every occurrence of the separator, not just the last one.
                if (str.EndsWith(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, false, CultureInfo.CurrentCulture))
                {
                    str = str.Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, string.Empty);
                }
            }

            return str;
        }             


        #region ValueConverter implementation

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">A parameter (not used).</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The value in the converter units without trailing zeros.
        /// If wrong data: empty string.
        ///</returns>
        public object Convert(object value, Type targetType, object parameter,
                              CultureInfo culture)
        {
            if (value ==null)
            {
                return String.Empty;
            }
            if (value.GetType() != typeof (Depth))
            {
                return String.Empty;
            }
            var depth = (Depth) value;
            // With ValidOnly true, the sentinel is formatted as a number rather than shown blank.
            if (!ValidOnly && depth == Depth.IncorrectDepth)
            {
                return String.Empty;
            }
            // The value is rounded to a tenth of a millimetre before unit conversion, so the
            // display cannot show more precision than that. For example, 1.23456 m is 1234.56 mm,
            // which rounds to 1234.6 mm and then 1.2346 m.
            var distance = Math.Round(depth.Millimeter, 1, MidpointRounding.AwayFromZero) / 1000;
            var res = new Depth(distance);
            // Centimetres always use one decimal place, which with the 0.1 mm rounding above shows
            // whole millimetres. Other units use Format.
            if (Units == LengthUnits.Centimeter)
            {
                var dist = res.GetValue(Units);
                var v = dist.ToString("F1", culture);
                return DelZero(v);
            }
            else
            {
                var v = res.GetValue(Units).ToString(Format, culture);
                return DelZero(v);
            }
            
        }

        /// <summary>
        /// Преобразует значение. 
        /// </summary>
        /// <param name="value">Значение с величиной и единицами измерения.</param>
        /// <param name="targetType">Тип.</param>
        /// <param name="parameter">Параметр (не используется).</param>
        /// <param name="culture">Культура.</param>
        /// <returns>Значение.</returns>
        public object ConvertBack(object value, Type targetType, object parameter,
                              CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }
            
            string val = value.ToString();
            // Empty input maps to the sentinel only when invalid values are allowed. Otherwise it
            // falls through to parsing, fails, and UnsetValue is returned.
            if (!ValidOnly && string.IsNullOrEmpty(val))
            {
                return Depth.IncorrectDepth;
            }

            double d;
            if (double.TryParse(val, NumberStyles.Any, culture, out d))
            {
                // With PositiveOnly set, zero and negative values are rejected. Rejected input
                // returns UnsetValue, so the source property keeps its old value.
                if (!positiveOnly || d > 0.0)
                {
                    // The entered number is read in the converter's Units, not always in metres.
                    return new Depth(d, Units);
                }
            }

            return DependencyProperty.UnsetValue;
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
            try
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                string val = value.ToString();
                if (!ValidOnly && string.IsNullOrEmpty(val))
                {
                    return new ValidationResult(true, null);
                }

                // Parse throws on bad text, and the catch below turns that exception's message
                // into the validation error.
                double d = double.Parse(val, cultureInfo);
                // This must accept and reject the same values as ConvertBack, so that text passing
                // validation also converts.
                if (positiveOnly)
                {
                    if (d <= 0.0)
                    {
                        return new ValidationResult(false,DataResources.PositiveValueExpected);
                    }
                }
            }
            catch (Exception e)
            {
                return new ValidationResult(false, e.Message);
            }

            return new ValidationResult(true, null);
        }

        #endregion

        #region Свойства

        private bool positiveOnly;

        /// <summary>
        /// Разрешены только положительные значения. 
        /// </summary>
        public bool PositiveOnly
        {
            get { return positiveOnly; }
            set { positiveOnly = value; }

        }

        /// <summary>
        /// Internal so the derived DepthConverterWithIncorrectValue can set it in its constructor.
        /// </summary>
        internal bool validOnly=true;

        /// <summary>
        /// Разрешены только валидные значения.
        /// </summary>
        public virtual bool ValidOnly
        {
            get { return validOnly; }
            set { validOnly = value; }

        }

        /// <summary>
        /// Defaults to metres. DepthBinding changes it by unit symbol.
        /// </summary>
        internal LengthUnit Units { get; set; }

        internal string Format { get; set; } 
      
        #endregion

        #region Конструкторы

        /// <summary>
        /// Конструктор без параметра.
        /// </summary>
        public DepthConverter()
        {
           
            Units = LengthUnits.Meter;
            Format = "F2";
          
        }
        #endregion
    }

    #endregion Конвертер преобразования Depth

    #region TypeConver

    /// <summary>
    /// TypeConverter для конвертации типов данных, используемых в TALBERO.Data
    /// </summary>
    public class DepthTypeConverter : TypeConverter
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
            if ((sourceType == typeof(string)) || (sourceType == typeof(double)))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts the given value to the type of this converter.
        /// </summary>
        ///<param name="context">context</param>
        /// <param name="culture">culture</param>
        /// <param name="value">value to convert</param>
        /// <returns>object</returns>
        public override object ConvertFrom(ITypeDescriptorContext context,
                                           CultureInfo culture, object value)
        {
            if (value is string)
            {
                // NumberStyles.Any allows thousands separators, signs and currency symbols in the
                // current culture. The value is always read as metres.
                return new Depth(double.Parse((string)value, NumberStyles.Any, culture));
            }
            else if(value is double)
            {
                return new Depth((double)value);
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
                // The cast throws InvalidCastException if value is not a Depth. ToString ignores
                // the culture argument and uses the current culture.
                var d = (Depth) value;
                return d.ToString();
            }
            if(destinationType ==typeof(double))
            {
                return ((Depth) value).Meter;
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
            if ((destinationType == typeof(string)) || (destinationType == typeof(double)))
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
            if(value is double)
                return true;

            double d;
            // Uses the current culture rather than a context culture, so the result can differ
            // from ConvertFrom called with another culture.
            return (value is string) && double.TryParse((string)value, NumberStyles.Any, CultureInfo.CurrentCulture, out d);
        }
        #endregion
    }

    #endregion TypeConver
  

    #region Конвертер преобразования Depth в строку с некорректным значением

    /// <summary>
    /// Конвертер преобразования Depth, допускающий некорректное значение:
    /// пустая строка преобразуется в некорректную глубину и обратно.
    /// </summary>
    [ValueConversion(typeof(Depth), typeof(string))]
    public class DepthConverterWithIncorrectValue : DepthConverter
    {
        public DepthConverterWithIncorrectValue()
        {           
            // Lets an empty field mean "no depth": empty text converts to IncorrectDepth, and
            // IncorrectDepth displays as empty text.
            this.validOnly = false;           
        }
    }
    #endregion Конвертер преобразования Depth в строку с некорректным значением

    #region Внедрение, binding

    /// <summary>
    /// Внедрение длины из сервиса единиц измерения по умолчанию. 
    /// </summary>
    public class DepthBinding : BindingExt
    {
        #region Конструкторы


        private void InitData()
        {
            // The same DepthConverter instance is used both as the value converter and as a
            // validation rule, so PositiveOnly, Units and Format apply to both.
            ValidatesOnExceptions = true;
            ValidatesOnDataErrors = true;
            Converter = depthConverter;
            // Each DepthBinding has its own converter instance, so settings made in markup do not
            // leak between bindings.
            ValidationRules.Add(depthConverter);

        }

        /// <summary>
        /// Инициализация
        /// </summary>
        public DepthBinding():base()
        {
            InitData();
           
        }

        public DepthBinding(string path) : base(path)
        {
            InitData();
        }

        #endregion Конструкторы

        #region Свойства, доступные для разметки

        private DepthConverter depthConverter = new DepthConverter();

        /// <summary>
        /// Разрешены только положительные значения. 
        /// </summary>
        public bool PositiveOnly
        {
            get { return depthConverter.PositiveOnly; }
            set { depthConverter.PositiveOnly = value; }

        }

        /// <summary>
        /// Единицы отображения глубины.
        /// </summary>
        public string Units
        {
            get { return depthConverter.Units.Symbol; }
            set
            {
                // Значение необходимо преобразовать в корректный объект, иначе свойство будет всегда null.
                LengthUnit unit = LengthUnits.GetUnitBySymbol(value);
                // An unknown symbol is ignored and the previous unit is kept.
                if (unit != null)
                {
                    depthConverter.Units = unit;
                }
            }            
          
        }

        public string Format
        {
            get
            {
                return depthConverter.Format;
            }
            set
            {
                // Any valid double format string. It is not used for centimetres.
                depthConverter.Format = value;
            }
        }
        #endregion Свойства, доступные для разметки
    }

    #endregion Внедрение, binding
}
