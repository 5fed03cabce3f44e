/*
 * Turns a bound value into a bool that says whether the value is non-null, or whether it is null
 * when Inverse is set. Converting back throws NotSupportedException.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace TALBERO.WPF.Converters
{
    public class ObjectToBoolConverter : IValueConverter
    {
        /// <summary>
        /// When true, null gives true and any object gives false; the default of false reverses
        /// this.
        /// </summary>
        public bool Inverse { get; set; }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Inverse)
                return value == null;
            else
                return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
