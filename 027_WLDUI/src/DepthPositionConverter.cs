/*
 * Converts a depth to a point on the vertical axis of the 3D scene and back. Depth grows downward
 * as negative Z and is optionally measured from a reference depth supplied by a callback.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Media3D;
using System.Globalization;

namespace WLDUI
{
    public delegate double ReferenceDepthGetter();
    [ValueConversion(typeof(double), typeof(Point3D))]
    public class DepthPositionConverter : IValueConverter
    {
        /// <summary>
        /// The callback is queried on every conversion, and depths are absolute when it is null;
        /// with reference 1200, depth 1250 maps to (0, 0, −50) and ConvertBack returns 1250.
        /// </summary>
        public ReferenceDepthGetter ReferenceDepth;
        // Conversion of depth to 3D position
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var depth = (double)value;
            if (ReferenceDepth != null) depth -= ReferenceDepth();
            return new Point3D(0, 0, -depth);
        }

        // Conversion of 3D position to depth
        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            var point = (Point3D)value;
            var depth = -point.Z;
            if (ReferenceDepth != null) depth += ReferenceDepth();
            return depth;
        }
    }
}
