/*
 * One-way converter that shows a depth as text with three decimals.
 */
using System;

using System.Windows.Data;
using System.Globalization;


namespace WLDUI
{
    [ValueConversion(typeof(double), typeof(string))]
    public class DepthToStringConverter : IValueConverter
    {
        // Conversion of depth to its text form
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var depth = (double)value;
            // Formats with the current thread culture, not the culture argument; 12.5 becomes
            // 12.500 with that culture's decimal separator.
            return String.Format("{0:F3}", depth);

        }

        // Conversion back is not supported
        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
