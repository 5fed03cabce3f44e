using System;
using System.Windows.Data;

namespace TALBERO.WPF.Converters
{
    /// <summary>
    /// Конвертер, который позволяет получить Type для объекта. Используется, например, для подписки событий DragOver и Drop в прямом XAML. В случае, если объект null, то возвращает Null.
    /// </summary>
    public class ObjectToTypeConverter : IValueConverter
    {
        /// <summary>
        /// Returns the runtime type, so a derived object gives its own type, not the declared one.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            if (value != null)
                return value.GetType();
            else
                return null;
        }

        /// <summary>
        /// One-way only; writing back always sets the source to null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
