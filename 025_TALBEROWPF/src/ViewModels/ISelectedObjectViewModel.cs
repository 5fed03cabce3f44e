namespace TALBERO.WPF.ViewModels
{
    /// <summary>
    /// Selected object
    /// </summary>
    public interface ISelectedObjectViewModel
    {
        /// <summary>
        /// Nullable, so null can stand for a third state beside true and false.
        /// </summary>
        bool? IsSelected { get; set; }
    }
}
