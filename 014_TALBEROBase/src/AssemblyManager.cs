namespace TALBERO.Base
{
    /// <summary>
    /// Управляет загрузкой сборок в приложение.
    /// </summary>
    public abstract class AssemblyManager
    {
        /// <summary>
        /// Вызывается перед загрузкой новой сборки.
        /// </summary>
        public abstract void BeforeAssemblyLoaded();

        /// <summary>
        /// Вызывается после загрузки новой сборки.
        /// </summary>
        public abstract void AfterAssemblyLoaded();
    }
}
