/*
 * Converts the DataGrid new-item placeholder to null when converting back, and toward the target
 * only when AlwaysNull is set. Every other value passes through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace TALBERO.WPF.Controls.DataGridExtension
{
    public sealed class NewItemPlaceholderConverter : IValueConverter
    {
        public bool AlwaysNull
        {
            get;
            set;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (AlwaysNull && DataGridAttachExt.IsNewItemPlaceholder(value))
            {
                return null;
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (DataGridAttachExt.IsNewItemPlaceholder(value))
            {
                return null;
            }
            return value;
        }
    }
}
