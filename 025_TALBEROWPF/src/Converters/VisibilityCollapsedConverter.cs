/*
 * Converts between bool and Visibility in both directions, mapping false to Collapsed, and a
 * ReverseConvert parameter inverts the bool-to-Visibility mappings. Each method first checks
 * whether the value is already a Visibility, so either end of a binding may hold the Visibility.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace TALBERO.WPF.Converters
{
    /// <summary>
    /// Конвертер для DataBinding. Конвертирует Boolean в Visibility. В случае false проставляет Visibility.Collapsed, в случае true - Visibility.Visible.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class VisibilityCollapsedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A Visibility input yields true only for Visible; the parameter is not consulted on
            // this path.
            if (value is Visibility)
            {
                return ((Visibility)value == Visibility.Visible);
            }
            else
            {
                if (parameter is ReverseConvert)
                    return (((bool)value) ? Visibility.Collapsed : Visibility.Visible);
                else
                    return (((bool)value) ? Visibility.Visible : Visibility.Collapsed);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Here ReverseConvert inverts only the Visibility-to-bool result; a bool input is
            // mapped without reversal.
            if (value is Visibility)
            {
                if (parameter is ReverseConvert)
                    return ((Visibility)value != Visibility.Visible);
                else
                    return ((Visibility)value == Visibility.Visible);
            }
            else
            {
                return (((bool)value) ? Visibility.Visible : Visibility.Collapsed);
            }
        }
    }
}
