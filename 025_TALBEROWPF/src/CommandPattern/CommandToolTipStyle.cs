namespace TALBERO.WPF.CommandPattern
{
    /// <summary>
    /// Provides an enumeration of command tool tip styles.
    /// </summary>
    public enum CommandToolTipStyle : int
    {
        /// <summary>
        /// Item tooltip is not displayed.
        /// </summary>
        None = 0,

        /// <summary>
        /// Item tooltip will be displayed the description text only when the item is enabled.
        /// </summary>
        Enabled = 1,

        /// <summary>
        /// Item tooltip will be displayed the description text and the key gesture info in the header when the item is enabled.
        /// </summary>
        EnabledWithKeyGesture = 2,

        /// <summary>
        /// Item tooltip will be always displayed the description text.
        /// </summary>
        Always = 3,

        /// <summary>
        /// Item tooltip will be always displayed the description text and the key gesture info in the header.
        /// </summary>
        AlwaysWithKeyGesture = 4,
    }
}
