using System;
using System.Globalization;
using System.Windows.Data;

namespace TALBERO.WPF.Bindings
{
    /// <summary>
    /// Shows a string as it is and trims leading and trailing white space from an edited one.
    /// Other values pass through unchanged.
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class StringTrimConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            return text != null ? text.Trim() : value;
        }
    }
}
