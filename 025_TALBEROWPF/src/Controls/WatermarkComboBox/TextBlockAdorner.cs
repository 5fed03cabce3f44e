/*
 * Adorner that draws one TextBlock, with the given text and style, over the adorned element. It is
 * sized to the whole adorner area and clipped to its bounds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace TALBERO.WPF.Controls.WatermarkComboBox
{
    public class TextBlockAdorner : Adorner
    {
        #region Member Variables

        private readonly TextBlock m_TextBlock;

        #endregion

        #region Construction

        public TextBlockAdorner(UIElement adornedElement, string label, Style labelStyle)
            : base(adornedElement)
        {
            m_TextBlock = new TextBlock
            {
                Style = labelStyle,
                Text = label
            };

            // Keeps label text that is longer than the element from being drawn outside it.
            ClipToBounds = true;
        }

        #endregion

        #region Base Class Overrides

        protected override Size MeasureOverride(Size constraint)
        {
            m_TextBlock.Measure(constraint);
            return constraint;  // Return constraint so that we "fill" the adorner area
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Places the label over the full arranged area, starting at the top-left corner.
            m_TextBlock.Arrange(new Rect(finalSize));
            return finalSize;
        }

        /// <summary>
        /// Returns the single TextBlock for any index, matching a VisualChildrenCount of 1.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return m_TextBlock;
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        #endregion
    }
}
