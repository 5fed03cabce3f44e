/*
 * Supplies ComponentResourceKey values for eight button styles, each pairing the ButtonsStyles
 * type with a fixed resource id. Every getter builds a new key on each call, but
 * ComponentResourceKey compares by type and id, so fresh instances still resolve to the same
 * resource-dictionary entry. A style is found only if a dictionary entry is keyed with that same
 * type and id.
 */
using System.Windows;
using System.Windows.Controls;

namespace TALBERO.WPF.Controls
{
    public static class ButtonsStyles
    {
        /// <summary>
        /// The id string must match the key used where the style is declared; renaming either side
        /// makes the lookup find nothing.
        /// </summary>
        public static ComponentResourceKey CancelButtonStyle
        {
            get
            {
                return new ComponentResourceKey(typeof(ButtonsStyles), "CancelButtonStyle");
            }
        }

        public static ComponentResourceKey CloseButtonStyle
        {
            get
            {
                return new ComponentResourceKey(typeof(ButtonsStyles), "CloseButtonStyle");
            }
        }

        public static ComponentResourceKey OKButtonStyle
        {
            get
            {
                return new ComponentResourceKey(typeof(ButtonsStyles), "OKButtonStyle");
            }
        }

        public static ComponentResourceKey AddButtonStyle
        {
            get
            {
                return new ComponentResourceKey(typeof(ButtonsStyles), "AddButtonStyle");
            }
        }

        public static ComponentResourceKey InsertButtonStyle
        {
            get
            {
                return new ComponentResourceKey(typeof(ButtonsStyles), "InsertButtonStyle");
            }
        }

        public static ComponentResourceKey RemoveButtonStyle
        {
            get
            {
                return new ComponentResourceKey(typeof(ButtonsStyles), "RemoveButtonStyle");
            }
        }

        public static ComponentResourceKey EditButtonStyle
        {
            get
            {
                return new ComponentResourceKey(typeof(ButtonsStyles), "EditButtonStyle");
            }
        }

        public static ComponentResourceKey ApplyButtonStyle
        {
            get
            {
                return new ComponentResourceKey(typeof(ButtonsStyles), "ApplyButtonStyle");
            }
        }
    }
}
