namespace Mathematics
{
    /// <summary>
    /// Перечислитель с вариантами диапазонов допустимых значений индексов элементов в последовательности.
    /// </summary>
    public enum Indexing
    {
        /// <summary>
        /// Допустимы значения индексов, начиная с нуля.
        /// </summary>
        Positive,
        /// <summary>
        /// Допустимы значения индексов, начиная с -maxindex.
        /// </summary>
        Negative,
        /// <summary>
        /// Допустимы значения индексов из диапазона [-max, min].
        /// </summary>
        Mixed
    }
}
