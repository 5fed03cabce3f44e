/*
 * Negates a bool in both directions, so true becomes false and false becomes true. Any other
 * value, including null, gives DependencyProperty.UnsetValue, which tells the binding that no
 * value was produced.
 */
using System;
using System.Windows.Data;

namespace TALBERO.WPF.Converters
{
    [ValueConversion(typeof(bool), typeof(bool))]
    public class InverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, 
            System.Globalization.CultureInfo culture)
        {
            if (value is bool)
                return !(bool)value;
            else
                return System.Windows.DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (value is bool)
                return !(bool)value;
            else
                return System.Windows.DependencyProperty.UnsetValue;
        }
    }
}
