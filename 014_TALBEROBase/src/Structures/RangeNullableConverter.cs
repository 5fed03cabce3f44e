/*
 * Converts between a nullable Range and text of the form "start-end" for WPF bindings, and also
 * checks such text as a ValidationRule. Empty text stands for no range. ConvertBack and Validate
 * split the text the same way, at the first '-' after the first character, so a leading minus
 * stays with the start number; Validate then also checks IsNormalize, MaximumRange and LowBound.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace TALBERO.Base.Structures
{
    /// <summary>
    /// Выполняет валидацию данных сконвертированных в тип Range
    /// и преобразует данные из строки в правильный формат.
    /// </summary>
    [ValueConversion(typeof(Range?), typeof(string))]
    public class RangeNullableConverter : ValidationRule, IValueConverter
    {
        /// <summary>
        /// Spans all doubles by default, so the inclusion check in Validate passes until
        /// MaximumRange is narrowed.
        /// </summary>
        private Range maximumRange = new Range(double.MinValue, double.MaxValue);
        /// <summary>
        /// At double.MinValue no Start can be below it, so LowBound limits nothing until set.
        /// </summary>
        private double lowBound = double.MinValue;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Range? res = (Range?)value;
            // A null value becomes empty text, which ConvertBack turns back into null.
            if (!res.HasValue) return string.Empty;
            return res.Value.ToString(culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string source = value.ToString().Trim(' ');
            if (string.IsNullOrEmpty(source)) return null;
            // One character cannot hold two numbers and a dash, so the binding gets UnsetValue.
            if (source.Length <= 1) return DependencyProperty.UnsetValue;
            int index = source.IndexOf('-', 1); // Первый символ может быть знаком самого числа.
            if (index == -1) return DependencyProperty.UnsetValue;
            // For "-5--2" the search from index 1 finds the dash at index 2, giving start "-5" and
            // end "-2".
            string start = source.Substring(0, index);
            string end = source.Substring(index + 1);
            double s, e;
            if (double.TryParse(start, System.Globalization.NumberStyles.Any, culture, out s)
                && double.TryParse(end, System.Globalization.NumberStyles.Any, culture, out e))
            {
                // No IsNormalize, MaximumRange or LowBound check is made here; only Validate
                // applies them.
                Range r = new Range(s, e);
                return r;
            }
            return DependencyProperty.UnsetValue;
        }

        internal Range MaximumRange
        {
            get { return maximumRange; }
            set { maximumRange = value; }
        }

        public double LowBound
        {
            get { return lowBound; }
            set { lowBound = value; }
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            if (value == null || string.IsNullOrEmpty(value.ToString())) return new ValidationResult(true, null); // Значение может быть не определено.
            string source = value.ToString().Trim(' ');
            if (source.Length <= 1) return new ValidationResult(false, Resources.InvalidRangeFormat);
            int index = source.IndexOf('-', 1); // Первый символ может быть знаком самого числа.
            if (index == -1) return new ValidationResult(false, Resources.InvalidRangeFormat);
            string start = source.Substring(0, index);
            string end = source.Substring(index + 1);
            double s, e;
            if (double.TryParse(start, System.Globalization.NumberStyles.Any, cultureInfo, out s)
                && double.TryParse(end, System.Globalization.NumberStyles.Any, cultureInfo, out e))
            {
                Range r = new Range(s, e);
                if (!r.IsNormalize) return new ValidationResult(false, Resources.InvalidRange);
                string message, message2;
                // Checks run in order: IsNormalize, inclusion in MaximumRange, then Start against
                // LowBound; the first failure gives the message.
                if (!MaximumRange.Include(r))
                {
                    message = Resources.RangeMustBeLimited + MaximumRange.ToString();
                    return new ValidationResult(false, message);
                }
                // Only Start is compared; with LowBound 0, "-1-5" splits into -1 and 5 and fails
                // here.
                if (r.Start < LowBound)
                {
                    message2 = string.Format(System.Globalization.CultureInfo.CurrentUICulture, Resources.ValueMustGreaterOrEqualThan, LowBound);
                    return new ValidationResult(false, message2);
                }
                return new ValidationResult(true, null);
            }
            return new ValidationResult(false, Resources.InvalidRangeFormat);
        }
    }
}
