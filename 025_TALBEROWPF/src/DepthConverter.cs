/*
 * Converts a Depth to display text in a chosen unit and number format, and parses text back into a
 * Depth. The same class also acts as a binding validation rule for that text. Convert rounds to a
 * tenth of a millimetre and strips trailing zeros; ConvertBack and Validate both apply the
 * PositiveOnly rule. Turning ValidOnly off lets empty text stand for Depth.IncorrectDepth in both
 * directions, and the derived class below turns it off in its constructor.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TALBERO.Base;
using TALBERO.Base.Units;
using TALBERO.Data;
using TALBERO.WPF.PropertyGrid;
using TALBERO.WPF.Properties;

namespace TALBERO.WPF
{
    [ValueConversion(typeof(Depth), typeof(string))]
    public class DepthConverter : ValidationRule, IValueConverter
    {
        /// <summary>
        /// When true, ConvertBack and Validate reject zero and negative numbers.
        /// </summary>
        private bool positiveOnly;

        internal bool validOnly = true;

        public DepthConverter()
        {
            this.Units = LengthUnits.Meter;
            this.Format = "F2";
        }

        /// <summary>
        /// Removes trailing zeros after the current culture's decimal separator, then removes the
        /// separator itself if nothing follows it: "12.50" becomes "12.5" and "10.0" becomes "10".
        /// The zero scan stops at the separator, so zeros in the integer part stay. Text without a
        /// separator is returned unchanged.
        /// </summary>
        private static string DelZero(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }

            int zeroCount = 0;
            if (str.Contains(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator))
            {
                for (int i = str.Length - 1; i >= 0; i--)
                {
                    if (str[i] != '0')
                        break;

                    zeroCount++;
                }
                if (zeroCount > 0)
                    str = str.Remove(str.Length - zeroCount);

                if (str.EndsWith(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, false, CultureInfo.CurrentCulture))
                {
                    str = str.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, string.Empty);
                }
            }

            return str;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            if (value.GetType() != typeof(Depth))
            {
                return string.Empty;
            }

            var depth = (Depth)value;
            // With ValidOnly off, the IncorrectDepth marker is shown as empty text, which matches
            // ConvertBack turning empty text into IncorrectDepth.
            if (!this.ValidOnly && depth == Depth.IncorrectDepth)
            {
                return string.Empty;
            }

            // Rounds the millimetre value to one decimal, with halves going away from zero, then
            // divides by 1000 to build the new Depth: 1234.56 becomes 1234.6, which becomes
            // 1.2346.
            double valueWithOneSymbolPrecision = Math.Round(depth.Millimeter, 1, MidpointRounding.AwayFromZero) / 1000.0;
            var depthWithOneSymbolPrecision = new Depth(valueWithOneSymbolPrecision);

            // Centimetres always use F1 and ignore Format, so a value of 123.46 is shown as
            // "123.5".
            if (this.Units == LengthUnits.Centimeter)
            {
                var valueWithMinimumCentimeterPrecision = depthWithOneSymbolPrecision.GetValue(this.Units);
                string result = valueWithMinimumCentimeterPrecision.ToString("F1", culture);
                return DelZero(result);
            }

            string s = depthWithOneSymbolPrecision.GetValue(this.Units).ToString(Format, culture);
            return DelZero(s);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            var str = value.ToString();
            // Empty text becomes IncorrectDepth only when ValidOnly is off. Otherwise it fails the
            // parse below and the method returns UnsetValue.
            if (!this.ValidOnly && string.IsNullOrEmpty(str))
            {
                return Depth.IncorrectDepth;
            }

            double x;
            // NumberStyles.Any accepts signs, thousands separators, exponents and currency
            // symbols. The parsed number is read in the configured Units.
            if (double.TryParse(str, NumberStyles.Any, culture, out x))
            {
                if (!this.positiveOnly || x > 0)
                {
                    return new Depth(x, this.Units);
                }
            }

            // Text that does not parse, or a non-positive number when PositiveOnly is set, returns
            // UnsetValue, which tells the binding that the converter produced no value.
            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// When implemented in a derived class, performs validation checks on a value.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Windows.Controls.ValidationResult"/> object.
        /// </returns>
        /// <param name="value">The value from the binding target to check.</param><param name="cultureInfo">The culture to use in this rule.</param>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Every failure, including the null check and double.Parse format errors, becomes an
            // invalid result that carries the exception's message.
            try
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                var str = value.ToString();
                if (!this.ValidOnly && string.IsNullOrEmpty(str))
                {
                    return new ValidationResult(true, null);
                }

                var d = double.Parse(str, cultureInfo);
                if (this.positiveOnly && d <= 0)
                {
                    return new ValidationResult(false, DataResources.PositiveValueExpected);
                }
            }
            catch (Exception e)
            {
                return new ValidationResult(false, e.Message);
            }

            return new ValidationResult(true, null);
        }

        public bool PositiveOnly
        {
            get { return this.positiveOnly; }
            set { this.positiveOnly = value; }
        }

        public virtual bool ValidOnly
        {
            get { return this.validOnly; }
            set { this.validOnly = value; }
        }

        public TALBERO.Base.Units.Length Units
        {
            get; set;
        }

        public string Format
        {
            get; set;
        }
    }

    [ValueConversion(typeof(Depth), typeof(string))]
    public class DepthConverterWithIncorrectValue : DepthConverter
    {
        public DepthConverterWithIncorrectValue()
        {
            validOnly = false;
        }
    }
}
