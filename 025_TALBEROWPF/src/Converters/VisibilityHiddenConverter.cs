/*
 * Maps bool to Visibility with false becoming Hidden, so the element keeps its layout space, and
 * back with only Visible counting as true; a ReverseConvert parameter inverts both directions.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace TALBERO.WPF.Converters
{
    /// <summary>
    /// Конвертер для DataBinding. Конвертирует Boolean в Visibility. В случае false проставляет Visibility.Hidden, в случае true - Visibility.Visible.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class VisibilityHiddenConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter is ReverseConvert)
                return (((bool)value) ? Visibility.Hidden : Visibility.Visible);
            else
                return (((bool)value) ? Visibility.Visible : Visibility.Hidden);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Collapsed and Hidden both convert back to false, or to true when reversed.
            if (parameter is ReverseConvert)
                return ((Visibility)value != Visibility.Visible);
            else
                return ((Visibility)value == Visibility.Visible);
        }
    }
}
