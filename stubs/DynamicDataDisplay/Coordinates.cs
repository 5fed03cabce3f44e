// Stand-in for Microsoft Research's DynamicDataDisplay charting library, which no package registry
// here serves: data rectangles and the coordinate mappings this program calls, computed.
using System;
using System.Windows;

namespace Microsoft.Research.DynamicDataDisplay
{
    /// <summary>
    /// A rectangle in data coordinates: Location is its corner of least x and y.
    /// </summary>
    public struct DataRect
    {
        public DataRect(Point point1, Point point2)
            : this()
        {
            XMin = Math.Min(point1.X, point2.X);
            YMin = Math.Min(point1.Y, point2.Y);
            Width = Math.Abs(point1.X - point2.X);
            Height = Math.Abs(point1.Y - point2.Y);
        }

        internal double XMin { get; set; }

        internal double YMin { get; set; }

        internal double Width { get; set; }

        internal double Height { get; set; }

        public Point Location
        {
            get { return new Point(XMin, YMin); }
            set
            {
                XMin = value.X;
                YMin = value.Y;
            }
        }
    }

    /// <summary>
    /// Maps the visible data rectangle onto the output rectangle on screen, y upward.
    /// </summary>
    public class CoordinateTransform
    {
        internal CoordinateTransform(DataRect visible, Rect output)
        {
            Visible = visible;
            Output = output;
        }

        internal DataRect Visible { get; private set; }

        internal Rect Output { get; private set; }
    }

    public static class CoordinateTransformExtensions
    {
        public static Point ScreenToViewport(this Point screenPoint, CoordinateTransform transform)
        {
            DataRect visible = transform.Visible;
            Rect output = transform.Output;
            return new Point(visible.XMin + (screenPoint.X - output.Left) / output.Width * visible.Width,
                visible.YMin + (output.Bottom - screenPoint.Y) / output.Height * visible.Height);
        }
    }

    /// <summary>
    /// Maps data points before they are shown.
    /// </summary>
    public abstract class DataTransform
    {
        internal abstract Point DataToViewport(Point point);
    }

    /// <summary>
    /// Swaps x and y.
    /// </summary>
    public class SwapTransform : DataTransform
    {
        internal override Point DataToViewport(Point point)
        {
            return new Point(point.Y, point.X);
        }
    }
}

namespace Microsoft.Research.DynamicDataDisplay.Common
{
    public static class DataRectExtensions
    {
        /// <summary>
        /// The rectangle scaled in x by the factor about the point's x.
        /// </summary>
        public static DataRect ZoomX(DataRect rect, Point center, double factor)
        {
            return new DataRect(new Point(center.X - (center.X - rect.XMin) * factor, rect.YMin),
                new Point(center.X + (rect.XMin + rect.Width - center.X) * factor, rect.YMin + rect.Height));
        }

        /// <summary>
        /// The rectangle scaled in y by the factor about the point's y.
        /// </summary>
        public static DataRect ZoomY(DataRect rect, Point center, double factor)
        {
            return new DataRect(new Point(rect.XMin, center.Y - (center.Y - rect.YMin) * factor),
                new Point(rect.XMin + rect.Width, center.Y + (rect.YMin + rect.Height - center.Y) * factor));
        }
    }
}
