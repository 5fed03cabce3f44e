namespace TALBERO.WPF.Controls.FoldersView
{
    /// <summary>
    /// Директории верхнего уровня, применимые для ресурса
    /// </summary>
    public enum DirectoryType : byte
    {
        /// <summary>
        /// Рабочий стол (C:/Users/Current/Desktop)
        /// </summary>
        Desktop = 0,
        /// <summary>
        /// Сетевое окружение (C:/Users/Current/AppData/Roaming/Microsoft/Windows/Network Shortcuts)
        /// </summary>
        Net,
        /// <summary>
        /// Диск (C:/)
        /// </summary>
        Drive,
        /// <summary>
        /// Одиночная папка (C:/Folder)
        /// </summary>
        Folder,
        /// <summary>
        /// Мой компьютер (Нетлогическая папка, все доступные диски внутри и только они)
        /// </summary>
        Computer,
        /// <summary>
        /// Сетевой компьютер (C:/Users/Current/AppData/Roaming/Microsoft/Windows/Network Shortcuts/Comp)
        /// </summary>
        NetComputer,
        /// <summary>
        /// Мои документы (C:/Users/Current/Documents)
        /// </summary>
        MyDocuments
    }
}
