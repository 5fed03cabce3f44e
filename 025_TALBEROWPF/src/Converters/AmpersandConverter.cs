using System;
using System.Globalization;
using System.Windows.Data;

namespace TALBERO.WPF.Converters
{
    /// <summary>
    /// Turns a label with a Windows Forms access key ("&amp;Ok") into a WPF one ("_Ok"). A
    /// doubled "&amp;&amp;" stays a literal "&amp;", and a literal "_" is doubled so WPF shows it.
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class AmpersandConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            if (text == null)
                return value;

            return text.Replace("_", "__").Replace("&&", "\0").Replace('&', '_').Replace("\0", "&");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            if (text == null)
                return value;

            return text.Replace("&", "&&").Replace("__", "\0").Replace('_', '&').Replace("\0", "_");
        }
    }
}
