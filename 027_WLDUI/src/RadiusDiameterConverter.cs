/*
 * Two-way converter between a radius and a diameter, with an optional extra amount added to the
 * diameter.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace WLDUI
{
    [ValueConversion(typeof(double), typeof(double))]
    public class RadiusDiameterConverter : IValueConverter
    {
        // Conversion of radius to diameter
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var radius = (double)value;
            var additional = 0.0;
            // The parameter must be a boxed double because it is unboxed directly; with radius 2
            // and parameter 0.5 the result is 4.5, and ConvertBack turns 4.5 into (4.5 − 0.5) / 2
            // = 2.
            if (parameter != null) additional = (double)parameter;

            return radius * 2 + additional;
        }

        // Conversion of diameter to radius
        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            var diameter = (double)value;
            var additional = 0.0;
            if (parameter != null) additional = (double)parameter;

            return (diameter - additional) / 2;
        }
    }
}
