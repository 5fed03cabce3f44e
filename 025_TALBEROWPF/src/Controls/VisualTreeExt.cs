using System.Windows;
using System.Windows.Media;

namespace TALBERO.WPF.Controls
{
    public static class VisualTreeExt
    {
        /// <summary>
        /// The first element of type T below the given one in the visual tree (depth first), or
        /// null. Templates not yet applied are applied on the way, so a row that was never shown
        /// still yields its parts.
        /// </summary>
        public static T GetVisualChild<T>(this DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
                return null;

            var element = parent as FrameworkElement;
            if (element != null)
                element.ApplyTemplate();

            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                var result = child as T ?? child.GetVisualChild<T>();
                if (result != null)
                    return result;
            }
            return null;
        }
    }
}
