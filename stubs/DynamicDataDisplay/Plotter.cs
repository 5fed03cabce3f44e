// Stand-in for Microsoft Research's DynamicDataDisplay charting library, which no package registry
// here serves: the plotters, their viewport and line graphs as this program calls them, plain (the
// graphs hold their points and draw nothing).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay.Charts;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.Navigation;

namespace Microsoft.Research.DynamicDataDisplay
{
    /// <summary>
    /// Hosts its children in a panel and attaches each one to itself while it is a child.
    /// </summary>
    [ContentProperty("Children")]
    public class Plotter : ContentControl
    {
        private readonly Grid host = new Grid { Background = Brushes.Transparent };
        private readonly ObservableCollection<PlotterElement> children = new ObservableCollection<PlotterElement>();

        public Plotter()
        {
            Content = host;
            children.CollectionChanged += OnChildrenChanged;
        }

        public ObservableCollection<PlotterElement> Children
        {
            get { return children; }
        }

        private void OnChildrenChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (PlotterElement element in e.OldItems)
                {
                    element.Detach(this);
                    host.Children.Remove(element);
                }
            }
            if (e.NewItems != null)
            {
                foreach (PlotterElement element in e.NewItems)
                {
                    host.Children.Add(element);
                    element.Attach(this);
                }
            }
        }
    }

    /// <summary>
    /// A plotter with a data viewport and an undo record of its changes.
    /// </summary>
    public class Plotter2D : Plotter
    {
        private readonly Viewport2D viewport;
        private readonly UndoProvider undoProvider = new UndoProvider();

        public Plotter2D()
        {
            viewport = new Viewport2D(this);
        }

        public Viewport2D Viewport
        {
            get { return viewport; }
        }

        public UndoProvider UndoProvider
        {
            get { return undoProvider; }
        }

        /// <summary>
        /// Shows the bounds of every line graph's data.
        /// </summary>
        public void FitToView()
        {
            viewport.FitToView();
        }
    }

    /// <summary>
    /// A plotter with two axes and a default context menu among its children.
    /// </summary>
    public class ChartPlotter : Plotter2D
    {
        private readonly DefaultContextMenu defaultContextMenu = new DefaultContextMenu();

        public ChartPlotter()
        {
            // This constructor adds only the context menu, while the library's ChartPlotter also
            // sets up its own axes and mouse navigation, so nothing here draws axes or answers the
            // mouse unless the program adds it.
            Children.Add(defaultContextMenu);
        }

        public DefaultContextMenu DefaultContextMenu
        {
            get { return defaultContextMenu; }
        }

        /// <summary>
        /// Both axis properties stay null until set, and setting one does not add the axis to
        /// Children, unlike the library, where the plotter starts with numeric axes and setting one
        /// swaps it among the children.
        /// </summary>
        public NumericAxis HorizontalAxis { get; set; }

        public NumericAxis VerticalAxis { get; set; }
    }

    /// <summary>
    /// An element of a plotter; Plotter is the one it is attached to, or null.
    /// </summary>
    public class PlotterElement : FrameworkElement
    {
        public Plotter Plotter { get; private set; }

        internal void Attach(Plotter plotter)
        {
            Plotter = plotter;
            OnPlotterAttached(plotter);
        }

        internal void Detach(Plotter plotter)
        {
            OnPlotterDetaching(plotter);
            Plotter = null;
        }

        protected virtual void OnPlotterAttached(Plotter plotter)
        {
        }

        protected virtual void OnPlotterDetaching(Plotter plotter)
        {
        }
    }

    public enum Viewport2DPanningState
    {
        NotPanning,
        Panning
    }

    /// <summary>
    /// The visible data rectangle of a plotter and its output area on screen.
    /// </summary>
    public class Viewport2D : DependencyObject
    {
        public static readonly DependencyProperty VisibleProperty =
            DependencyProperty.Register("Visible", typeof(DataRect), typeof(Viewport2D), new PropertyMetadata(new DataRect(new Point(0, 0), new Point(1, 1))));

        public static readonly DependencyProperty UsesApproximateContentBoundsComparisonProperty =
            DependencyProperty.RegisterAttached("UsesApproximateContentBoundsComparison", typeof(bool), typeof(Viewport2D), new PropertyMetadata(true));

        private readonly Plotter2D plotter;

        internal Viewport2D(Plotter2D plotter)
        {
            this.plotter = plotter;
            UseApproximateContentBoundsComparison = true;
        }

        public DataRect Visible
        {
            get { return (DataRect)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        public Rect Output
        {
            // Here Output is the plotter's whole rendered size, starting at 0,0, whereas the
            // library measures the central data area inside the axes, so screen-to-data mappings
            // here span the full control.
            get { return new Rect(plotter.RenderSize); }
        }

        public CoordinateTransform Transform
        {
            get { return new CoordinateTransform(Visible, Output); }
        }

        public Viewport2DPanningState PanningState { get; set; }

        public bool UseApproximateContentBoundsComparison { get; set; }

        public static void SetUsesApproximateContentBoundsComparison(DependencyObject element, bool value)
        {
            element.SetValue(UsesApproximateContentBoundsComparisonProperty, value);
        }

        internal void FitToView()
        {
            Rect bounds = Rect.Empty;
            foreach (PlotterElement element in plotter.Children)
            {
                LineGraph line = element as LineGraph;
                if (line != null)
                {
                    bounds.Union(line.Bounds);
                }
            }
            if (!bounds.IsEmpty)
            {
                Visible = new DataRect(bounds.TopLeft, bounds.BottomRight);
            }
        }
    }

    /// <summary>
    /// Records each captured change of a property as its old and new value.
    /// </summary>
    public class UndoProvider
    {
        private readonly Stack<Tuple<DependencyObject, DependencyProperty, object, object>> changes = new Stack<Tuple<DependencyObject, DependencyProperty, object, object>>();
        private object oldValue;

        public void CaptureOldValue(DependencyObject target, DependencyProperty property, object value)
        {
            oldValue = value;
        }

        public void CaptureNewValue(DependencyObject target, DependencyProperty property, object value)
        {
            // Changes are pushed but never read back: there is no undo or redo here, unlike the
            // library's UndoProvider, which can restore recorded values.
            changes.Push(Tuple.Create(target, property, oldValue, value));
        }
    }

    public class Description
    {
        public Description(string full)
        {
            Full = full;
        }

        public string Full { get; private set; }
    }

    /// <summary>
    /// A line through the points of a data source, mapped through DataTransform.
    /// </summary>
    public class LineGraph : PlotterElement
    {
        internal LineGraph(IPointDataSource dataSource, Color stroke, double thickness, string description)
        {
            DataSource = dataSource;
            Stroke = stroke;
            StrokeThickness = thickness;
            Description = new Description(description);
        }

        internal IPointDataSource DataSource { get; private set; }

        internal Color Stroke { get; private set; }

        internal double StrokeThickness { get; private set; }

        public Description Description { get; private set; }

        public DataTransform DataTransform { get; set; }

        internal Rect Bounds
        {
            get
            {
                Rect bounds = Rect.Empty;
                foreach (Point point in DataSource.GetPoints())
                {
                    bounds.Union(DataTransform == null ? point : DataTransform.DataToViewport(point));
                }
                return bounds;
            }
        }
    }

    public static class Plotter2DExtensions
    {
        public static LineGraph AddLineGraph(this Plotter2D plotter, IPointDataSource dataSource, double lineThickness, string description)
        {
            return AddLineGraph(plotter, dataSource, Colors.Black, lineThickness, description);
        }

        public static LineGraph AddLineGraph(this Plotter2D plotter, IPointDataSource dataSource, Color lineColor, double lineThickness, string description)
        {
            LineGraph graph = new LineGraph(dataSource, lineColor, lineThickness, description);
            plotter.Children.Add(graph);
            return graph;
        }
    }

    public static class ColorHelper
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// A colour of random hue at full saturation and brightness.
        /// </summary>
        public static Color CreateRandomHsbColor()
        {
            double hue = random.NextDouble() * 6;
            int sector = (int)hue;
            byte rise = (byte)(255 * (hue - sector));
            byte fall = (byte)(255 - rise);
            switch (sector)
            {
                case 0: return Color.FromRgb(255, rise, 0);
                case 1: return Color.FromRgb(fall, 255, 0);
                case 2: return Color.FromRgb(0, 255, rise);
                case 3: return Color.FromRgb(0, fall, 255);
                case 4: return Color.FromRgb(rise, 0, 255);
                default: return Color.FromRgb(255, 0, fall);
            }
        }
    }
}
