/*
 * Declares an empty subclass of the WPF Image control that adds no members.
 */
using System.Windows.Controls;

namespace TALBERO.WPF.CommandPattern
{
    public class ButtonImage : Image
    {
    }
}
