namespace TALBERO.RW
{
    /// <summary>
    /// Варианты найденного формата.
    /// </summary>
    public enum FormatDetected
    {
        /// <summary>
        /// Формат файла не определен.
        /// </summary>
        No,

        /// <summary>
        /// Формат файла опеределен.
        /// </summary>
        Yes,

        /// <summary>
        /// Возможно имеется определенный формат файла.
        /// </summary>
        Maybe
    }
}
