// Stand-in for Microsoft Research's DynamicDataDisplay charting library, which no package registry
// here serves: data sources, navigation, axes and cursor as this program calls them, plain.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay.Charts.Axes;

namespace Microsoft.Research.DynamicDataDisplay.DataSources
{
    public interface IPointDataSource
    {
        IEnumerable<Point> GetPoints();
    }

    /// <summary>
    /// Several data sources read one after the other.
    /// </summary>
    public class CompositeDataSource : IPointDataSource
    {
        private readonly List<IPointDataSource> parts = new List<IPointDataSource>();

        public IEnumerable<IPointDataSource> DataParts
        {
            get { return parts; }
        }

        public void AddDataPart(IPointDataSource part)
        {
            parts.Add(part);
        }

        public IEnumerable<Point> GetPoints()
        {
            return parts.SelectMany(p => p.GetPoints());
        }
    }

    public static class DataSourceExtensions
    {
        /// <summary>
        /// A data source reading the points as they are when read.
        /// </summary>
        public static IPointDataSource AsDataSource(IEnumerable<Point> points)
        {
            return new EnumerableDataSource(points);
        }

        private class EnumerableDataSource : IPointDataSource
        {
            private readonly IEnumerable<Point> points;

            public EnumerableDataSource(IEnumerable<Point> points)
            {
                this.points = points;
            }

            public IEnumerable<Point> GetPoints()
            {
                return points;
            }
        }
    }
}

namespace Microsoft.Research.DynamicDataDisplay.Navigation
{
    /// <summary>
    /// A plotter element that changes the plotter's viewport from user input.
    /// </summary>
    public abstract class NavigationBase : PlotterElement
    {
        public Plotter2D Plotter2D
        {
            get { return Plotter as Plotter2D; }
        }

        public Viewport2D Viewport
        {
            get { return Plotter2D.Viewport; }
        }
    }

    /// <summary>
    /// Draws the Border rectangle over the adorned element.
    /// </summary>
    public class RectangleSelectionAdorner : Adorner
    {
        public RectangleSelectionAdorner(UIElement element)
            : base(element)
        {
        }

        public Rect? Border { get; set; }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (Border.HasValue)
            {
                drawingContext.DrawRectangle(new SolidColorBrush(Color.FromArgb(40, 0, 0, 255)), new Pen(Brushes.Blue, 1), Border.Value);
            }
        }
    }

    public class DefaultContextMenu : PlotterElement
    {
    }
}

namespace Microsoft.Research.DynamicDataDisplay.Charts.Axes
{
    public enum AxisPlacement
    {
        Left,
        Top,
        Right,
        Bottom
    }
}

namespace Microsoft.Research.DynamicDataDisplay.Charts
{
    public class NumericAxis : PlotterElement
    {
        public AxisPlacement Placement { get; set; }
    }
}

namespace Microsoft.Research.DynamicDataDisplay.Charts.Navigation
{
    public class CursorCoordinateGraph : PlotterElement
    {
    }
}
