using System;
using TALBERO.Base;

namespace TALBERO.WPF.Controls
{
    /// <summary>
    /// Shows FontStyle values by UIResource keys such as FontStyle_Bold, or by their names where
    /// UIResource has no such key.
    /// </summary>
    public class FontStyleResourceEnumConverter : ResourceEnumConverter
    {
        public FontStyleResourceEnumConverter(Type type)
            : base(type, UIResource.ResourceManager)
        {
        }
    }
}
