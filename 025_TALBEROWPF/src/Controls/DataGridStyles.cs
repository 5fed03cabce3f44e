using System.Windows;

namespace TALBERO.WPF.Controls
{
/// <summary>
/// Resources keys for predefined styles.
/// </summary>
public static class DataGridStyles
{
    /// <summary>
    /// Resource key for a error prompt styles.
    /// </summary>
    public static ComponentResourceKey PromptOnError
    {
        // The id string must match the resource key of the style definition exactly. Equal type
        // and id give equal keys.
        get { return new ComponentResourceKey( typeof( DataGridStyles ), "PromptOnError" ); }
    }

    /// <summary>
    /// Resource key for a edit icon.
    /// </summary>
    public static ComponentResourceKey DataGridEditIcon
    {
        get { return new ComponentResourceKey( typeof( DataGridStyles ), "DataGridEditIcon" ); }
    }
}
}
