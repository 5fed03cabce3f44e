/*
 * A TypeConverter between DepthInterval and both strings and Range values. Incoming strings and
 * Ranges are checked with a fresh DepthIntervalConverter's Validate and then parsed by its
 * ConvertBack, without any FullDepthInterval bound. Outgoing values are formatted with
 * DepthInterval.ToString, or split into Top and Bottom in meters to build a Range.
 */
using System;
using System.Windows.Controls;
using System.ComponentModel;
using System.Globalization;

using TALBERO.Base;
using TALBERO.Data;
using TALBERO.WPF.PropertyGrid;
using TALBERO.WPF.PropertyEditors;

namespace TALBERO.WPF
{
    public class DepthIntervalTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string)
                || sourceType == typeof(Range))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string str = string.Empty;

            // A Range is converted through its ToString, so it parses only if that text has the
            // "from-to" shape the interval converter expects.
            if (value is Range)
            {
                str = ((Range)value).ToString();
            }

            if (value is string)
            {
                str = (string)value;
            }

            // Null or an empty string skips this block and reaches the base TypeConverter, which
            // throws NotSupportedException.
            if (!string.IsNullOrEmpty(str))
            {
                var depthIntervalConverter = new DepthIntervalConverter();
                // Validation runs first, so a bad string raises InvalidOperationException with the
                // validator's message instead of quietly becoming DepthInterval.Empty in
                // ConvertBack.
                ValidationResult result = depthIntervalConverter.Validate(str, culture);

                if (result.IsValid)
                {
                    return depthIntervalConverter.ConvertBack(str, typeof(DepthInterval), null, culture);
                }
                else
                {
                    throw new InvalidOperationException(result.ErrorContent.ToString());
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // This uses the parameterless ToString, so the culture argument is not applied
                // here.
                return ((DepthInterval)value).ToString();
            }

            if (destinationType == typeof(Range))
            {
                // A value that is not a DepthInterval makes this cast throw.
                var itvl = (DepthInterval)value;
                double from = itvl.Top.Meter;
                double to = itvl.Bottom.Meter;

                return new Range(from, to);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string)
                || destinationType == typeof(Range))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Applies the same input rules as ConvertFrom, but checks against the current culture.
        /// Empty text and other types count as invalid instead of throwing.
        /// </summary>
        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            string str = string.Empty;

            if (value is string)
            {
                str = (string)value;
            }
            else if (value is Range)
            {
                str = ((Range)value).ToString();
            }

            if (!string.IsNullOrEmpty(str))
            {
                var depthIntervalConverter = new DepthIntervalConverter();
                ValidationResult result = depthIntervalConverter.Validate(str, CultureInfo.CurrentCulture);

                return result.IsValid;
            }
            return false;
        }
    }
}
