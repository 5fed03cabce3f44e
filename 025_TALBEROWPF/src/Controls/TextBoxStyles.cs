/*
 * Supplies ComponentResourceKey values for an error-prompt text-box style and a watermark image
 * template and style, each pairing the TextBoxStyles type with a fixed id; a new key is built per
 * call but compares equal by type and id.
 */
using System.Windows;

namespace TALBERO.WPF.Controls
{
    public static class TextBoxStyles
    {
        public static ComponentResourceKey PromptOnErrorStyle
        {
            get
            {
                return new ComponentResourceKey(typeof(TextBoxStyles), "PromptOnErrorStyle");
            }
        }

        public static ComponentResourceKey WatermarkImageTemplate
        {
            get
            {
                return new ComponentResourceKey(typeof(TextBoxStyles), "WatermarkImageTemplate");
            }
        }
        public static ComponentResourceKey WatermarkImageStyle
        {
            get
            {
                return new ComponentResourceKey(typeof(TextBoxStyles), "WatermarkImageStyle");
            }
        }

    }
}
