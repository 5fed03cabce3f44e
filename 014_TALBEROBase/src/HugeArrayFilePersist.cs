namespace TALBERO.Base
{
    /// <summary>
    /// Описывает способы использования жесткого диска.
    /// </summary>
    public enum HugeArrayFilePersist
    {
        /// <summary>
        /// Используется временный файл.
        /// </summary>
        Temporary,

        /// <summary>
        /// Используется файл на жесткм диске.
        /// </summary>
        Persistent
    }
}
