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
            Content = viewport;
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
    /// A visual whose content is one geometry model.
    /// </summary>
    public abstract class MeshElement3D : ModelVisual3D
    {
        private readonly GeometryModel3D model = new GeometryModel3D();

        protected MeshElement3D()
        {
            Content = model;
        }

        public GeometryModel3D Model
        {
            get { return model; }
        }
    }

    public class PipeVisual3D : MeshElement3D
    {
    }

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

    public class BillboardTextVisual3D : ModelVisual3D
    {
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
