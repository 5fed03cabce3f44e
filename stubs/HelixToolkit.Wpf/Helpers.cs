// Stand-in for the HelixToolkit.Wpf 3-D library, which no package registry here serves: the
// helpers this program calls, computing the materials, brushes, colours, bounds and hits it uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    public static class MaterialHelper
    {
        /// <summary>
        /// A diffuse material of the colour at the given opacity, with a specular highlight.
        /// </summary>
        public static Material CreateMaterial(Color color, double opacity)
        {
            return CreateMaterial(new SolidColorBrush(Color.FromArgb((byte)(color.A * opacity), color.R, color.G, color.B)), 100, 255, true);
        }

        /// <summary>
        /// A diffuse material of the brush lit by an ambient grey of the given level, plus a
        /// specular highlight of the given power when it is positive.
        /// </summary>
        public static Material CreateMaterial(Brush brush, double specularPower, byte ambient, bool freeze)
        {
            MaterialGroup material = new MaterialGroup();
            material.Children.Add(new DiffuseMaterial(brush) { AmbientColor = Color.FromRgb(ambient, ambient, ambient) });
            if (specularPower > 0)
            {
                material.Children.Add(new SpecularMaterial(new SolidColorBrush(Color.FromRgb(100, 100, 100)), specularPower));
            }
            if (freeze && material.CanFreeze)
            {
                material.Freeze();
            }
            return material;
        }
    }

    public static class BrushHelper
    {
        /// <summary>
        /// A copy of the brush with the given opacity.
        /// </summary>
        public static Brush ChangeOpacity(Brush brush, double newOpacity)
        {
            Brush copy = brush.Clone();
            copy.Opacity = newOpacity;
            return copy;
        }

        /// <summary>
        /// The colours evenly spaced from offset 0 to 1, left to right or top to bottom.
        /// </summary>
        public static LinearGradientBrush CreateGradientBrush(IList<Color> colors, bool horizontal)
        {
            LinearGradientBrush brush = new LinearGradientBrush { StartPoint = new Point(0, 0), EndPoint = horizontal ? new Point(1, 0) : new Point(0, 1) };
            for (int i = 0; i < colors.Count; i++)
            {
                brush.GradientStops.Add(new GradientStop(colors[i], colors.Count == 1 ? 0 : (double)i / (colors.Count - 1)));
            }
            return brush;
        }

        /// <summary>
        /// The gradient cut into the given number of equal bands of one colour each; the first and
        /// last bands take the gradient's end colours.
        /// </summary>
        public static LinearGradientBrush CreateSteppedGradientBrush(LinearGradientBrush gradient, int steps)
        {
            LinearGradientBrush brush = new LinearGradientBrush { StartPoint = gradient.StartPoint, EndPoint = gradient.EndPoint };
            List<GradientStop> stops = gradient.GradientStops.OrderBy(s => s.Offset).ToList();
            for (int i = 0; i < steps; i++)
            {
                Color color = ColorAt(stops, steps == 1 ? 0 : (double)i / (steps - 1));
                brush.GradientStops.Add(new GradientStop(color, (double)i / steps));
                brush.GradientStops.Add(new GradientStop(color, (double)(i + 1) / steps));
            }
            return brush;
        }

        /// <summary>
        /// The hue circle at full saturation and the given brightness (0 to 1), red to red.
        /// </summary>
        public static LinearGradientBrush CreateHsvBrush(double brightness, bool horizontal)
        {
            byte v = (byte)(255 * brightness);
            return CreateGradientBrush(new[] { Color.FromRgb(v, 0, 0), Color.FromRgb(v, v, 0), Color.FromRgb(0, v, 0), Color.FromRgb(0, v, v), Color.FromRgb(0, 0, v), Color.FromRgb(v, 0, v), Color.FromRgb(v, 0, 0) }, horizontal);
        }

        /// <summary>
        /// Red, orange, yellow, green, blue, indigo and violet.
        /// </summary>
        public static LinearGradientBrush CreateRainbowBrush(bool horizontal)
        {
            return CreateGradientBrush(new[] { Colors.Red, Colors.Orange, Colors.Yellow, Colors.Green, Colors.Blue, Colors.Indigo, Colors.Violet }, horizontal);
        }

        private static Color ColorAt(List<GradientStop> stops, double offset)
        {
            int i = 1;
            while (i < stops.Count - 1 && stops[i].Offset < offset)
            {
                i++;
            }
            if (stops.Count == 1 || offset <= stops[0].Offset)
            {
                return stops[0].Color;
            }
            GradientStop from = stops[i - 1], to = stops[i];
            return to.Offset <= from.Offset ? to.Color : ColorHelper.Interpolate(from.Color, to.Color, Math.Min(1, (offset - from.Offset) / (to.Offset - from.Offset)));
        }
    }

    public static class ColorHelper
    {
        /// <summary>
        /// The colour a fraction x of the way from c0 to c1, channel by channel, alpha included.
        /// </summary>
        public static Color Interpolate(Color c0, Color c1, double x)
        {
            return Color.FromArgb(Mix(c0.A, c1.A, x), Mix(c0.R, c1.R, x), Mix(c0.G, c1.G, x), Mix(c0.B, c1.B, x));
        }

        private static byte Mix(byte a, byte b, double x)
        {
            return (byte)Math.Round(Math.Max(0, Math.Min(255, a + (b - a) * x)));
        }
    }

    public static class Visual3DHelper
    {
        /// <summary>
        /// Bounds of the visual's content and its descendants, through the visual's own transform
        /// and then the given one.
        /// </summary>
        public static Rect3D FindBounds(Visual3D visual, Transform3D transform)
        {
            Rect3D bounds = VisualTreeHelper.GetDescendantBounds(visual);
            if (bounds.IsEmpty)
            {
                return bounds;
            }
            Transform3DGroup total = new Transform3DGroup();
            if (visual.Transform != null)
            {
                total.Children.Add(visual.Transform);
            }
            total.Children.Add(transform ?? Transform3D.Identity);
            return total.TransformBounds(bounds);
        }
    }

    public static class Viewport3DHelper
    {
        /// <summary>
        /// One mesh hit under a point of the viewport.
        /// </summary>
        public class HitResult
        {
            public Model3D Model { get; set; }

            public double Distance { get; set; }
        }

        /// <summary>
        /// The meshes under the point, nearest first.
        /// </summary>
        public static IList<HitResult> FindHits(Viewport3D viewport, Point position)
        {
            List<HitResult> hits = new List<HitResult>();
            VisualTreeHelper.HitTest(viewport, null, result =>
            {
                RayMeshGeometry3DHitTestResult hit = result as RayMeshGeometry3DHitTestResult;
                if (hit != null)
                {
                    hits.Add(new HitResult { Model = hit.ModelHit, Distance = hit.DistanceToRayOrigin });
                }
                return HitTestResultBehavior.Continue;
            }, new PointHitTestParameters(position));
            return hits.OrderBy(h => h.Distance).ToList();
        }
    }
}
