/*
 * Builds sixteen shared palette brushes from four base gradients, each in plain, stepped (20
 * bands) and two isoline forms. It publishes them with display names both as an Xceed PropertyGrid
 * items source and through a static lookup by PalettBrush value. All brushes are static readonly
 * fields created at type initialization, so every consumer gets the same brush instances. The
 * lookup depends on the items being added in the order of the enum's numeric values.
 */
using System.Windows.Media;
using System.Collections.Generic;

using HelixToolkit.Wpf;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
using TALBERO.Base;

namespace WLDUI
{
    public class PalettBrushItemsSource : IItemsSource
    {
        /// <summary>
        /// The two isoline gap colors are the same gray, one opaque and one with zero alpha, so the
        /// transparent-isoline palettes leave the space between lines see-through.
        /// </summary>
        public static readonly Color IsolineInterColor = Color.FromArgb(255, 128, 128, 128);
        public static readonly Color IsolineTransparentColor = Color.FromArgb(0, 128, 128, 128);

        /// <summary>
        /// Each base gradient gets three variants built from it with 20 steps: flat bands from
        /// BrushHelper, and two isoline forms from CreateIsolineGradientBrush.
        /// </summary>
        public static readonly LinearGradientBrush BlueWhiteRed = BrushHelper.CreateGradientBrush(new List<Color> { Colors.Blue, Colors.White, Colors.Red }, false);
        public static readonly LinearGradientBrush BlueWhiteRedStripes = BrushHelper.CreateSteppedGradientBrush(BlueWhiteRed, 20);
        public static readonly LinearGradientBrush BlueWhiteRedIsolines = CreateIsolineGradientBrush(BlueWhiteRed, 20, IsolineInterColor);
        public static readonly LinearGradientBrush BlueWhiteRedTransparentIsolines = CreateIsolineGradientBrush(BlueWhiteRed, 20, IsolineTransparentColor);


        public static readonly LinearGradientBrush Light = BrushHelper.CreateGradientBrush(new List<Color> { Colors.Green, Colors.Yellow, Colors.Red }, false);
        public static readonly LinearGradientBrush LightStripes = BrushHelper.CreateSteppedGradientBrush(Light, 20);
        public static readonly LinearGradientBrush LightIsolines = CreateIsolineGradientBrush(Light, 20, IsolineInterColor);
        public static readonly LinearGradientBrush LightTransparentIsolines = CreateIsolineGradientBrush(Light, 20, IsolineTransparentColor);

        public static readonly LinearGradientBrush Hue = BrushHelper.CreateHsvBrush(1.0, false);
        public static readonly LinearGradientBrush HueStripes = BrushHelper.CreateSteppedGradientBrush(Hue, 20);
        public static readonly LinearGradientBrush HueIsolines = CreateIsolineGradientBrush(Hue, 20, IsolineInterColor);
        public static readonly LinearGradientBrush HueTransparentIsolines = CreateIsolineGradientBrush(Hue, 20, IsolineTransparentColor);


        public static readonly LinearGradientBrush Rainbow = BrushHelper.CreateRainbowBrush(false);
        public static readonly LinearGradientBrush RainbowStripes = BrushHelper.CreateSteppedGradientBrush(Rainbow, 20);
        public static readonly LinearGradientBrush RainbowIsolines = CreateIsolineGradientBrush(Rainbow, 20, IsolineInterColor);
        public static readonly LinearGradientBrush RainbowTransparentIsolines = CreateIsolineGradientBrush(Rainbow, 20, IsolineTransparentColor);

        /// <summary>
        /// Produces thin lines of palette color centred on offsets s/steps for s = 0..steps, with
        /// the gap color filling the space between them, and keeps the source gradient's direction.
        /// </summary>
        public static LinearGradientBrush CreateIsolineGradientBrush(LinearGradientBrush gradient, int steps, Color inter)
        {
            var brush = new LinearGradientBrush() { StartPoint = gradient.StartPoint, EndPoint = gradient.EndPoint };
            int gradLen = gradient.GradientStops.Count;
            // This is the half width of each line as an offset: with 20 steps it is 1/20/20 =
            // 0.0025, so each line spans 0.005 of the brush.
            double heightStep = 1.0 / steps / 20;

            for (int s = 0; s <= steps; s++)
            {
                // Interpolate color
                double f = (1.0 * s) / (steps - 1) * (gradLen - 1);
                // f maps the step onto the source stop indices: with 3 stops and 20 steps, s = 5
                // gives f = 5/19·2 ≈ 0.526, so the line color blends stop 0 toward stop 1 by about
                // 0.526.
                int i = (int)f;
                double t = f - i;

                int nexti = i + 1;
                // Clamping keeps the neighbour index on the last stop at the far end, where both
                // colors then come from the same stop.
                if (nexti >= gradLen) nexti = gradLen - 1;

                var clr1 = gradient.GradientStops[i].Color;
                var clr2 = gradient.GradientStops[nexti].Color;

                var stop1 = new GradientStop();
                var stop2 = new GradientStop();
                var stop3 = new GradientStop();
                stop1.Color = ColorHelper.Interpolate(clr1, clr2, t);
                double zval = (1.0 * s) / steps;

                // Two stops with one color make a solid line from zval − 0.0025 to zval + 0.0025
                // when steps is 20; at s = 0 the first offset is negative.
                stop1.Offset = zval - heightStep;
                brush.GradientStops.Add(stop1);

                stop3.Offset = zval + heightStep;
                stop3.Color = stop1.Color;
                brush.GradientStops.Add(stop3);

                // A clone is needed because the stop3 object already added is still in the
                // collection; the copy at the same offset with the gap color makes a hard edge
                // from line to gap.
                stop3 = stop3.Clone();
                stop3.Color = inter;
                brush.GradientStops.Add(stop3);

                // The gap color runs until just before the next line; for s = 1 with 20 steps the
                // gap spans 0.0525 to 0.0975, and on the last step this offset lies beyond 1.
                stop2.Offset = (1.0 * s + 1) / steps - heightStep;
                stop2.Color = inter;
                brush.GradientStops.Add(stop2);
            }
            return brush;
        }

        
        static readonly private ItemCollection brushes;

        /// <summary>
        /// Insertion order sets each brush's index and must match the PalettBrush numbering: plain,
        /// stripes, isolines and transparent isolines, each as Hue, Rainbow, Blue-White-Red, Light.
        /// </summary>
        static PalettBrushItemsSource()
        {
            brushes = new ItemCollection();
            brushes.Add(Hue, "HUE");
            brushes.Add(Rainbow, "Rainbow");
            brushes.Add(BlueWhiteRed, "Blue-White-Red");
            brushes.Add(Light, "Light");

            brushes.Add(HueStripes, "HUE (stripes)");
            brushes.Add(RainbowStripes, "Rainbow (stripes)");
            brushes.Add(BlueWhiteRedStripes, "Blue-White-Red (stripes)");
            brushes.Add(LightStripes, "Light (stripes)");

            brushes.Add(HueIsolines, "HUE (isolines)");
            brushes.Add(RainbowIsolines, "Rainbow (isolines)");
            brushes.Add(BlueWhiteRedIsolines, "Blue-White-Red (isolines)");
            brushes.Add(LightIsolines, "Light (isolines)");

            brushes.Add(HueTransparentIsolines, "HUE (transparent isolines)");
            brushes.Add(RainbowTransparentIsolines, "Rainbow (transparent isolines)");
            brushes.Add(BlueWhiteRedTransparentIsolines, "Blue-White-Red (transparent isolines)");
            brushes.Add(LightTransparentIsolines, "Light (transparent isolines)");
        }

        /// <summary>
        /// Returns the one shared collection, not a copy.
        /// </summary>
        public ItemCollection GetValues() { return brushes; }
    }

    public static class PalettBrushes
    {
        static private PalettBrushItemsSource source;
        static PalettBrushes()
        {
            source = new PalettBrushItemsSource();
        }
        public static ItemCollection Brushes { get { return source.GetValues(); } }
        /// <summary>
        /// Indexes the shared collection by the enum's numeric value; RainbowStripes (5) selects
        /// the sixth item added, the stepped Rainbow brush.
        /// </summary>
        public static Brush SelectPalettBrush(PalettBrush index)
        {
            var brushes = source.GetValues();
            Brush brush = (Brush)brushes[(int)index].Value;
            return brush;
        }
    }
}
