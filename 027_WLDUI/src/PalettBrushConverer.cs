/*
 * Declares the palette choices offered in the property grid, with names localized through
 * LocalizedEnumConverter; the class below it has no members.
 */
using System.ComponentModel;
using System.Windows;
using HelixToolkit.Wpf;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;


namespace WLDUI
{
    /// <summary>
    /// The numeric values serve as indices into the PalettBrushItemsSource collection, so
    /// reordering or renumbering them changes what SelectPalettBrush returns.
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum PalettBrush
    {
        Hue = 0,
        Rainbow = 1,
        BlueWhiteRed = 2,
        Light = 3,

        HueStripes = 4,
        RainbowStripes = 5,
        BlueWhiteRedStripes = 6,
        LightStripes = 7,

        HueIsolines = 8,
        RainbowIsolines = 9,
        BlueWhiteRedIsolines = 10,
        LightIsolines = 11,

        HueTransparentIsolines = 12,
        RainbowTransparentIsolines = 13,
        BlueWhiteRedTransparentIsolines = 14,
        LightTransparentIsolines = 15,
    }

    class PalettBrushConverer
    {
    }
}
