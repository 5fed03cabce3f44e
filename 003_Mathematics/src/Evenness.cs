namespace Mathematics
{
    /// <summary>
    /// Перечислитель с вариантами характеристиками "чётности" последовательности.
    /// </summary>
    public enum Evenness
    {
        /// <summary>
        /// Произвольная последовательность.
        /// </summary>
        General,
        /// <summary>
        /// Чётная последовательность, f[i] = f[-i].
        /// </summary>
        Even,
        /// <summary>
        /// Нечётная последовательность, f[i] = -f[-i].
        /// </summary>
        Odd
    }
}
