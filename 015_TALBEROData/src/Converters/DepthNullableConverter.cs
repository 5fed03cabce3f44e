using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using TALBERO.Base.Units;
using TALBERO.WPF.Bindings;

namespace TALBERO.Data.Converters
{
    /// <summary>
    /// Конвертер для глубины, допускает задание <see cref="System.Nullable"/> значений
    /// </summary>
    [ValueConversion(typeof(Depth?), typeof(string))]
    public class DepthNullableConverter : ValidationRule, IValueConverter
    {
        #region Private Members

        /// <summary>
        /// Underlining depth converter
        /// </summary>
        private DepthConverter depthConverter = new DepthConverter();

        #endregion

        #region Implements IValueConverter

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null depth shows as an empty text box and is not handed to the inner converter.
            if (value == null)
                return string.Empty;

            return depthConverter.Convert(value, targetType, parameter, culture);
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or whitespace-only text converts back to null, meaning no depth; anything else
            // goes to the inner converter untrimmed.
            if (value == null)
                return null;

            string text = value.ToString();
            text = text.Trim();

            if (String.IsNullOrEmpty(text))
                return null;

            return depthConverter.ConvertBack(value, targetType, parameter, culture);
        }

        #endregion

        #region Overrides ValidationRule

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
            // Blank input is valid because it stands for null; only non-blank text is checked by
            // the depth rules.
            if (value == null)
                return new ValidationResult(isValid: true, errorContent: null);

            string text = value.ToString();
            text = text.Trim();

            if (String.IsNullOrEmpty(text))
                return new ValidationResult(isValid: true, errorContent: null);

            return depthConverter.Validate(value, cultureInfo);
        }
        
        #endregion

        #region Internal Properties

        /// <summary>
        /// Gives DepthNullableBinding access to the inner converter for its units and format.
        /// </summary>
        internal DepthConverter InnerConverter
        {
            get { return depthConverter; }
        }
        #endregion
    }
}
