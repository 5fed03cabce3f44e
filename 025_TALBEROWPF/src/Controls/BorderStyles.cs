using System.Windows;

namespace TALBERO.WPF.Controls
{
    /// <summary>
    /// Predefined Border styles
    /// </summary>
    public static class BorderStyles
    {
        /// <summary>
        /// Creates a new instance of the <see cref="ComponentResourceKey"/> class.
        /// </summary>
        /// <remarks>
        /// Used in XAML to get a reference to the predefined border style.
        /// </remarks>
        public static ComponentResourceKey FrameBorderStyle
        {
            // A new key is built on every read. Keys with the same owner type and id compare
            // equal, so resource lookups still match.
            get { return new ComponentResourceKey( typeof( BorderStyles ), "FrameBorderStyle" ); }
        }
    }
}
