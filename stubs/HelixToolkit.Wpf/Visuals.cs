// Stand-in for the HelixToolkit.Wpf 3-D library, which no package registry here serves: the
// viewport and visuals this program names, plain (they hold what is set on them and draw no
// meshes of their own).
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    /// <summary>
    /// A control hosting a Viewport3D with a camera on the scene's origin; its content is the
    /// viewport's visuals.
    /// </summary>
    [ContentProperty("Children")]
    public class HelixViewport3D : ContentControl
    {
        private readonly Viewport3D viewport = new Viewport3D
        {
            Camera = new PerspectiveCamera(new Point3D(1.5, -1.5, 0), new Vector3D(-1.5, 1.5, -0.5), new Vector3D(0, 0, 1), 45)
        };

        public HelixViewport3D()
        {
            // A transparent background makes the empty scene hit-testable, for drops and clicks.
            Grid host = new Grid { Background = Brushes.Transparent };
            host.Children.Add(viewport);
            Content = host;
        }

        public Viewport3D Viewport
        {
            get { return viewport; }
        }

        public Visual3DCollection Children
        {
            get { return viewport.Children; }
        }
    }

    /// <summary>
    /// A visual whose content is one geometry model; the two end points, material and visibility
    /// set on it are held, with no mesh to draw.
    /// </summary>
    public abstract class MeshElement3D : ModelVisual3D
    {
        public static readonly DependencyProperty Point1Property =
            DependencyProperty.Register("Point1", typeof(Point3D), typeof(MeshElement3D));

        public static readonly DependencyProperty Point2Property =
            DependencyProperty.Register("Point2", typeof(Point3D), typeof(MeshElement3D));

        public static readonly DependencyProperty MaterialProperty =
            DependencyProperty.Register("Material", typeof(Material), typeof(MeshElement3D));

        public static readonly DependencyProperty VisibleProperty =
            DependencyProperty.Register("Visible", typeof(bool), typeof(MeshElement3D), new PropertyMetadata(true));

        private readonly GeometryModel3D model = new GeometryModel3D();

        protected MeshElement3D()
        {
            Content = model;
        }

        public GeometryModel3D Model
        {
            get { return model; }
        }

        public Point3D Point1
        {
            get { return (Point3D)GetValue(Point1Property); }
            set { SetValue(Point1Property, value); }
        }

        public Point3D Point2
        {
            get { return (Point3D)GetValue(Point2Property); }
            set { SetValue(Point2Property, value); }
        }

        public Material Material
        {
            get { return (Material)GetValue(MaterialProperty); }
            set { SetValue(MaterialProperty, value); }
        }

        public bool Visible
        {
            get { return (bool)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }
    }

    /// <summary>
    /// A tube from Point1 to Point2 with the given outer and inner diameters.
    /// </summary>
    public class PipeVisual3D : MeshElement3D
    {
        public static readonly DependencyProperty DiameterProperty =
            DependencyProperty.Register("Diameter", typeof(double), typeof(PipeVisual3D));

        public static readonly DependencyProperty InnerDiameterProperty =
            DependencyProperty.Register("InnerDiameter", typeof(double), typeof(PipeVisual3D));

        public double Diameter
        {
            get { return (double)GetValue(DiameterProperty); }
            set { SetValue(DiameterProperty, value); }
        }

        public double InnerDiameter
        {
            get { return (double)GetValue(InnerDiameterProperty); }
            set { SetValue(InnerDiameterProperty, value); }
        }
    }

    /// <summary>
    /// An arrow from Point1 to Point2.
    /// </summary>
    public class ArrowVisual3D : MeshElement3D
    {
    }

    /// <summary>
    /// Line segments, one for each pair of points.
    /// </summary>
    public class LinesVisual3D : ModelVisual3D
    {
        public static readonly DependencyProperty ColorProperty =
            DependencyProperty.Register("Color", typeof(Color), typeof(LinesVisual3D), new PropertyMetadata(Colors.Black));

        public static readonly DependencyProperty ThicknessProperty =
            DependencyProperty.Register("Thickness", typeof(double), typeof(LinesVisual3D), new PropertyMetadata(1.0));

        public IList<Point3D> Points { get; set; }
    }

    /// <summary>
    /// The edges of a box, drawn with lines of the given diameter.
    /// </summary>
    public class BoundingBoxVisual3D : ModelVisual3D
    {
        public BoundingBoxVisual3D()
        {
            BoundingBox = Rect3D.Empty;
        }

        public Rect3D BoundingBox { get; set; }

        public double Diameter { get; set; }
    }

    /// <summary>
    /// An ambient light and a directional light.
    /// </summary>
    public class DefaultLights : ModelVisual3D
    {
        public DefaultLights()
        {
            Model3DGroup lights = new Model3DGroup();
            lights.Children.Add(new AmbientLight(Color.FromRgb(64, 64, 64)));
            lights.Children.Add(new DirectionalLight(Colors.White, new Vector3D(-1, -1, -1)));
            Content = lights;
        }
    }

    /// <summary>
    /// A text at a position in the scene.
    /// </summary>
    public class BillboardTextVisual3D : ModelVisual3D
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(BillboardTextVisual3D));

        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.Register("Position", typeof(Point3D), typeof(BillboardTextVisual3D));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public Point3D Position
        {
            get { return (Point3D)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }
    }

    /// <summary>
    /// A colour scale's axis from Minimum to Maximum, with a tick every Step.
    /// </summary>
    public class RangeColorAxis : FrameworkElement
    {
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(double), typeof(RangeColorAxis), new PropertyMetadata(0.0));

        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(double), typeof(RangeColorAxis), new PropertyMetadata(1.0));

        public static readonly DependencyProperty StepProperty =
            DependencyProperty.Register("Step", typeof(double), typeof(RangeColorAxis), new PropertyMetadata(0.1));

        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public double Step
        {
            get { return (double)GetValue(StepProperty); }
            set { SetValue(StepProperty, value); }
        }
    }
}
