/*
 * Colour picker control whose list, Picker, holds eight pure base colours plus eight blended
 * colours for each of the 28 pairs of base colours. SelectedColor and SelectedBrush are kept in
 * step with each other. Setting either one updates the other, and SelectedColor's callback then
 * raises the bubbling ColorChanged routed event with the old and new colours. A colour that is not
 * already in the list is added to it when it is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TALBERO.WPF.Controls
{
    public partial class ColorPicker : UserControl
    {
        /// <summary>
        /// Every change of this property goes through OnSelectedColorChanged, which updates
        /// SelectedBrush and raises ColorChanged.
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color), typeof(ColorPicker), new FrameworkPropertyMetadata(OnSelectedColorChanged));
        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }

            set { SetValue(SelectedColorProperty, value); }
        }

        public ColorPicker()
        {
            InitializeComponent();
            InitializeColors();
        }

        public void InitializeColors()
        {
            // Clearing first means calling this again rebuilds the list rather than appending a
            // second copy.
            Picker.Items.Clear();

            List<Color> baseColors = new List<Color>
            {
                Color.FromRgb(0, 0, 0),
                Color.FromRgb(0, 0, 255),
                Color.FromRgb(0, 255, 0),
                Color.FromRgb(0, 255, 255),
                Color.FromRgb(255, 0, 0),
                Color.FromRgb(255, 0, 255),
                Color.FromRgb(255, 255, 0),
                Color.FromRgb(255, 255, 255)
            };

            foreach (Color color in baseColors)
                AddColor(color);

            // Visits each unordered pair once, with i below j, giving 8 × 7 / 2 = 28 gradients.
            for (int i = 0; i < baseColors.Count - 1; i++)
            {
                for (int j = i + 1; j < baseColors.Count; j++)
                {
                    FromTo(baseColors[i], baseColors[j]);
                }
            }
        }

        /// <summary>
        /// Adds eight intermediate colours from color1 towards color2. Each channel's step is the
        /// difference divided by 9, truncated toward zero, and then moved 2 further up when it is
        /// non-zero. Example: from 0 to 255 the step is 28 + 2 = 30, giving 30, 60 … 240. From 255
        /// to 0 the step is −28 + 2 = −26, giving 229 down to 47.
        /// </summary>
        private void FromTo(Color color1, Color color2)
        {
            int stepR = (color2.R - color1.R) / 9;
            int stepG = (color2.G - color1.G) / 9;
            int stepB = (color2.B - color1.B) / 9;

            if (stepR != 0)
                stepR += 2;
            if (stepG != 0)
                stepG += 2;
            if (stepB != 0)
                stepB += 2;

            // Steps 1 to 8 only, so neither endpoint is repeated. With the base colours' 0/255
            // channels, results stay within 0–240 rising and 47–255 falling, so the byte casts
            // never wrap.
            for (int step = 1; step < 9; step++)
            {
                AddColor(Color.FromRgb((byte)(color1.R + stepR * step),
                                       (byte)(color1.G + stepG * step),
                                       (byte)(color1.B + stepB * step)));
            }
        }

        private void AddColor(Color color)
        {
            Picker.Items.Add(color);
        }

        private static void OnSelectedColorChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            ColorPicker colorPicker = obj as ColorPicker;
            Color color = (Color)args.NewValue;
            Color oldColor = (Color)args.OldValue;

            // The callback returns early when the colour is unchanged, so nothing is added to the
            // list and no event is raised.
            if (color == oldColor) return;

            // A colour set from code that is not currently selected is added to the list if it is
            // missing, so an arbitrary colour can still appear as an item.
            if (colorPicker.Picker.SelectedValue == null || (Color)colorPicker.Picker.SelectedValue != color)
            {
                if (!colorPicker.Picker.Items.Contains(color))
                {
                    colorPicker.Picker.Items.Add(color);
                }
            }

            // Setting the brush re-enters OnSelectedBrushChanged. That callback finds
            // SelectedColor already equal to the brush colour and stops there.
            colorPicker.SelectedBrush = new SolidColorBrush(color);

            colorPicker.OnColorChanged(oldColor, color);
        }

        public Brush SelectedBrush
        {
            get { return (Brush)GetValue(SelectedBrushProperty); }
            set { SetValue(SelectedBrushProperty, value); }
        }
        public static readonly DependencyProperty SelectedBrushProperty =
                DependencyProperty.Register("SelectedBrush", typeof(Brush), typeof(ColorPicker),
                    new FrameworkPropertyMetadata(OnSelectedBrushChanged));

        private static void OnSelectedBrushChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            ColorPicker control = (ColorPicker)obj;
            // Only a SolidColorBrush carries a single colour; any other Brush type is ignored.
            SolidColorBrush newColor = args.NewValue as SolidColorBrush;

            if (control == null || newColor == null)
                return;

            // The equality guard stops the two callbacks from setting each other endlessly. It
            // also means a brush assigned from outside updates SelectedColor only when the colour
            // actually differs.
            if (control.SelectedColor != newColor.Color)
                control.SelectedColor = newColor.Color;
        }

        /// <summary>
        /// Bubbles up the element tree, carrying the old and new colour in
        /// RoutedPropertyChangedEventArgs.
        /// </summary>
        public static readonly RoutedEvent ColorChangedEvent = EventManager.RegisterRoutedEvent("ColorChanged",RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Color>), typeof(ColorPicker));

        // Provide CLR accessors for the event 
        public event RoutedPropertyChangedEventHandler<Color> ColorChanged
        {
            add { AddHandler(ColorChangedEvent, value); }
            remove { RemoveHandler(ColorChangedEvent, value); }
        }

        // This method raises the ColorChanged event 
        protected virtual void OnColorChanged(Color oldValue, Color newValue)
        {
            RoutedPropertyChangedEventArgs<Color> args = new RoutedPropertyChangedEventArgs<Color>(oldValue, newValue);
            args.RoutedEvent = ColorPicker.ColorChangedEvent;
            RaiseEvent(args);
        }
    }
}
