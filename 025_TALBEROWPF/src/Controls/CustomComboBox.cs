using System.Windows.Controls;

namespace TALBERO.WPF.Controls
{
    /// <summary>
    /// The ComboBox of ColorPicker. It is a plain ComboBox; its look (a colour swatch per item)
    /// is set in ColorPicker.xaml.
    /// </summary>
    public class CustomComboBox : ComboBox
    {
    }
}
