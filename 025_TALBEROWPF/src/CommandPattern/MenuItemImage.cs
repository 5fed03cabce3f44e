/*
 * Declares an Image subclass that adds no members or behaviour of its own.
 */
using System.Windows.Controls;

namespace TALBERO.WPF.CommandPattern
{
    public class MenuItemImage : Image
    {
        public MenuItemImage()
        { }
    }
}
