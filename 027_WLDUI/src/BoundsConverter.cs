/*
 * One-way binding converter that turns a 3D visual into the axis-aligned box enclosing it.
 */
using System; 
using System.Windows;

using System.Windows.Data;
using System.Windows.Media.Media3D;

using System.Globalization;


namespace WLDUI
{
    [ValueConversion(typeof(Visual3D), typeof(Rect3D))]
    public class BoundsConverter : IValueConverter
    {
        // Conversion of visual to its bounds
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var visual = value as Visual3D;
            // HelixToolkit computes the bounds, starting from the identity transform. Null or
            // non-visual input yields Rect3D.Empty rather than an exception.
            if (visual != null) return HelixToolkit.Wpf.Visual3DHelper.FindBounds(visual, Transform3D.Identity);
            else return Rect3D.Empty;
        }

        // Conversion back is not supported
        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
