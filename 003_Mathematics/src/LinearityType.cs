namespace Mathematics
{
    /// <summary>
    /// Перечислитель с типами линейности функций.
    /// </summary>
    public enum LinearityType
    {
        /// <summary>
        /// Линейная функция или оператор.
        /// </summary>
        Linear,
        /// <summary>
        /// Нелинейная функция или оператор.
        /// </summary>
        Nonlinear
    }
}
