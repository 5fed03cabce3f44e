// Stand-in for the WPF.Themes library: ThemeManager.GetThemes and ApplyTheme, with four plain themes.
using System;
using System.Windows;
using System.Windows.Media;

namespace WPF.Themes
{
    /// <summary>
    /// Each theme is a ResourceDictionary that sets the system colour brushes the default control
    /// styles read; applying a theme replaces the one the application merged before.
    /// </summary>
    public static class ThemeManager
    {
        private static readonly string[] themes = { "Light", "Dark", "Blue", "Sand" };

        // Window, window text, control, control text, highlight, highlight text; one row a theme.
        private static readonly string[][] colors =
        {
            new[] { "#FFFFFF", "#000000", "#F0F0F0", "#000000", "#3399FF", "#FFFFFF" },
            new[] { "#2D2D30", "#F1F1F1", "#3F3F46", "#F1F1F1", "#007ACC", "#FFFFFF" },
            new[] { "#EAF2FB", "#10243E", "#C9DDF2", "#10243E", "#1E5AA8", "#FFFFFF" },
            new[] { "#FBF6EA", "#3B2F1E", "#EADFC6", "#3B2F1E", "#A0743C", "#FFFFFF" },
        };

        private static ResourceDictionary applied;

        public static string[] GetThemes()
        {
            return (string[])themes.Clone();
        }

        public static void ApplyTheme(Application app, string theme)
        {
            int index = Array.IndexOf(themes, theme);
            if (index < 0)
                throw new ArgumentException("Unknown theme '" + theme + "'.", "theme");

            string[] c = colors[index];
            ResourceDictionary dictionary = new ResourceDictionary();
            dictionary[SystemColors.WindowBrushKey] = Brush(c[0]);
            dictionary[SystemColors.WindowTextBrushKey] = Brush(c[1]);
            dictionary[SystemColors.ControlBrushKey] = Brush(c[2]);
            dictionary[SystemColors.MenuBrushKey] = Brush(c[2]);
            dictionary[SystemColors.MenuBarBrushKey] = Brush(c[2]);
            dictionary[SystemColors.ControlTextBrushKey] = Brush(c[3]);
            dictionary[SystemColors.MenuTextBrushKey] = Brush(c[3]);
            dictionary[SystemColors.HighlightBrushKey] = Brush(c[4]);
            dictionary[SystemColors.HighlightTextBrushKey] = Brush(c[5]);

            if (applied != null)
                app.Resources.MergedDictionaries.Remove(applied);
            app.Resources.MergedDictionaries.Add(dictionary);
            applied = dictionary;
        }

        private static SolidColorBrush Brush(string color)
        {
            SolidColorBrush brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
            brush.Freeze();
            return brush;
        }
    }
}
