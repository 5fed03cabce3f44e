/*
 * A delegate type for parameterless methods that return nothing.
 */
namespace TALBERO.WPF.Utils
{
public delegate void WorkAction();
}
