/*
 * Builds a ResourceDictionary that overrides four system brush keys, so controls that use it get a
 * top-to-bottom light-blue gradient for the highlight brush, a grey gradient for the control
 * brush, and black for both text brushes.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace TALBERO.WPF.Controls.FoldersView
{
    public static class FoldersViewStyles
    {
        public static ResourceDictionary ControlResources
        {
            get
            {
                // Every read of the property builds a new dictionary with new brushes, so callers
                // never share instances.
                ResourceDictionary Theme = new ResourceDictionary();

                GradientStopCollection GS = new GradientStopCollection();
                GS.Add(new GradientStop((Color)ColorConverter.ConvertFromString("#FFD9F4FF"), 0.0));
                GS.Add(new GradientStop((Color)ColorConverter.ConvertFromString("#FF9BDDFB"), 1.0));
                // StartPoint (0,0) and EndPoint (0,1) make the gradient run vertically from the
                // first stop at the top to the second at the bottom.
                LinearGradientBrush selectedBrush = new LinearGradientBrush()
                {
                    EndPoint = new Point(0, 1),
                    StartPoint = new Point(0, 0),
                    GradientStops = GS
                };
                Theme.Add(SystemColors.HighlightBrushKey, selectedBrush);

                GradientStopCollection otherGS = new GradientStopCollection();
                otherGS.Add(new GradientStop((Color)ColorConverter.ConvertFromString("#FFEEEDED"), 0.0));
                otherGS.Add(new GradientStop((Color)ColorConverter.ConvertFromString("#FFDDDDDD"), 1.0));
                LinearGradientBrush notFocusedBrush = new LinearGradientBrush()
                {
                    EndPoint = new Point(0, 1),
                    StartPoint = new Point(0, 0),
                    GradientStops = otherGS
                };
                Theme.Add(SystemColors.ControlBrushKey, notFocusedBrush);

                // Black is set for both the highlight and the control text keys, so text stays
                // readable on the light gradients.
                Theme.Add(SystemColors.HighlightTextBrushKey, new SolidColorBrush(Colors.Black));
                Theme.Add(SystemColors.ControlTextBrushKey, new SolidColorBrush(Colors.Black));

                return Theme;
            }
        }
    }
}
