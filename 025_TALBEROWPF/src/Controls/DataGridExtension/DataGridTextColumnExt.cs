/*
 * Provides an attached IsReadOnly flag whose change callback copies the new value onto
 * DataGridTextColumn.IsReadOnly.
 */
using System.Windows;
using System.Windows.Controls;

namespace TALBERO.WPF.Controls.DataGridExtension
{
    public static class DataGridTextColumnExt
    {
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.RegisterAttached("IsReadOnly", typeof(bool), typeof(DataGridTextColumnExt), new PropertyMetadata(false, Callback));

        public static void SetIsReadOnly(DependencyObject obj, bool isReadOnly)
        {
            obj.SetValue(IsReadOnlyProperty, isReadOnly);
        }

        public static bool GetIsReadOnly(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsReadOnlyProperty);
        }

        private static void Callback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Throws InvalidCastException when attached to anything but a DataGridTextColumn. The
            // callback runs only on a change, so setting false on a new column does nothing.
            DataGridTextColumn textColumn = (DataGridTextColumn)d;
            textColumn.IsReadOnly = (bool)e.NewValue;
        }
    }
}
