/*
 * Converts a DepthInterval to text and parses text of the form "from-to" back into an interval; it
 * also validates that text for bindings. ConvertBack and Validate split the text the same way.
 * Validate reports a resource message for each failure, while ConvertBack returns
 * DepthInterval.Empty instead. When FullDepthInterval is not Empty, both also require the parsed
 * interval to lie inside it.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using TALBERO.Base;
using TALBERO.Base.Units;
using TALBERO.Data;
using TALBERO.WPF.Properties;
using TALBERO.WPF.PropertyEditors.InterpretationProperties;

namespace TALBERO.WPF
{
    [ValueConversion(typeof(DepthInterval), typeof(string))]
    public class DepthIntervalConverter : ValidationRule, IValueConverter
    {
        /// <summary>
        /// Empty means there are no bounds; any other value limits accepted intervals to those it
        /// includes.
        /// </summary>
        DepthInterval fullDepthInterval = DepthInterval.Empty;

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,CultureInfo culture)
        {
            // Any value that is not a DepthInterval, including null, is shown as empty text.
            if (value is DepthInterval)
            {
                DepthInterval itvl = (DepthInterval)value;
                return itvl.ToString(culture);
            }
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DepthInterval.Empty;
            }
            // Only leading spaces are trimmed. Other surrounding white space is left to the number
            // parser, whose Float style allows leading and trailing white space.
            var str = value.ToString().TrimStart(' ');
            // This check also protects the IndexOf call below, which throws when the start index
            // is past the end of an empty string.
            if (str.Length == 0)
            {
                return DepthInterval.Empty;
            }

            // The search starts at index 1 so that a minus sign on the first number is not taken
            // as the separator: "-5-10" splits into "-5" and "10".
            int index = str.IndexOf('-', 1);
            if (index == -1)
            {
                return DepthInterval.Empty;
            }
            var fromStr = str.Substring(0, index);
            var toStr = str.Substring(index + 1);

            double from, to;
            // This parse uses the culture argument, like Convert; a reversed
            // range such as "20-10" gives Empty.
            if (double.TryParse(fromStr, NumberStyles.Float | NumberStyles.AllowThousands, culture, out from)
                && double.TryParse(toStr, NumberStyles.Float | NumberStyles.AllowThousands, culture, out to)
                && to >= from)
            {
                if (fullDepthInterval == DepthInterval.Empty
                    || fullDepthInterval.Include(new DepthInterval(new Depth(from), new Depth(to))))
                {
                    return new DepthInterval(new Depth(from), new Depth(to));
                }
            }

            return DepthInterval.Empty;
        }

        #endregion

        #region ValidationRule Members
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (value == null)
            {
                return new ValidationResult(false, "value == null");
            }

            var str = value.ToString().TrimStart(' ');
            // IsNullOrWhiteSpace also catches tabs or other white space left after TrimStart,
            // which removes only spaces.
            if (string.IsNullOrWhiteSpace(str))
            {
                return new ValidationResult(false, DataResources.InvalidDepthIntervalFormat);
            }

            int index = str.IndexOf('-', 1);
            if (index == -1)
            {
                return new ValidationResult(false, DataResources.InvalidDepthIntervalFormat);
            }
            var fromStr = str.Substring(0, index);
            var toStr = str.Substring(index + 1);

            double from, to;
            if (double.TryParse(fromStr, NumberStyles.Float | NumberStyles.AllowThousands, cultureInfo, out from)
                && double.TryParse(toStr, NumberStyles.Float | NumberStyles.AllowThousands, cultureInfo, out to))
            {
                // A reversed range gets its own message, InvalidDepthInterval, which is separate
                // from the format error.
                if (to < from)
                {
                    return new ValidationResult(false, DataResources.InvalidDepthInterval);
                }

                var itvl = new DepthInterval(new Depth(from), new Depth(to));
                if (fullDepthInterval != DepthInterval.Empty && !fullDepthInterval.Include(itvl))
                {
                    // The allowed interval is appended using its parameterless ToString.
                    string message = DataResources.ExpectedDepthInterval + fullDepthInterval;
                    return new ValidationResult(false, message);
                }

                return new ValidationResult(true, null);
            }

            return new ValidationResult(false, DataResources.InvalidDepthIntervalFormat);
        }

        #endregion

        /// <summary>
        /// DepthIntervalTypeConverter creates converters without setting this property, so those
        /// converters accept any interval.
        /// </summary>
        internal DepthInterval FullDepthInterval
        {
            get { return this.fullDepthInterval; }
            set { this.fullDepthInterval = value; }
        }
    }
}
