using System.ComponentModel;

namespace TALBERO.WPF.Controls
{
    /// <summary>
    /// Font style descriptors
    /// </summary>
    [TypeConverter( typeof( FontStyleResourceEnumConverter ) )]
    public enum FontStyle : int
    {
        /// <summary>
        /// Normal font
        /// </summary>
        Normal = 0,

        /// <summary>
        /// Italic font
        /// </summary>
        Italic = 1,

        /// <summary>
        /// Bold font
        /// </summary>
        Bold = 2,

        /// <summary>
        /// Bold italic font
        /// </summary>
        BoldItalic = 3
    }
}
