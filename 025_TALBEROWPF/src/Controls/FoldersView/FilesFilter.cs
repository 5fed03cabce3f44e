namespace TALBERO.WPF.Controls.FoldersView
{
    /// <summary>
    /// применимые для вывода файлы соответствующие шаблонам:
    /// </summary>
    public enum FilesFilter
    {
        /// <summary>
        /// Документ Metadata
        /// </summary>
        pwfx = 0,
        /// <summary>
        /// Любой документ
        /// </summary>
        AllFiles = 1
    }
}
