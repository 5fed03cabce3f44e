namespace TALBERO.Base
{
    /// <summary>
    /// Представляет способ на получение Имени доставонго объекта
    /// </summary>
    public interface IName
    {
        /// <summary>
        /// Возвращает имя объекта.
        /// </summary>
        string Name { get; }
    }
}
