namespace Mathematics
{
    /// <summary>
    /// Перечислитель с типами значений, возвращаемых функциями.
    /// </summary>
    public enum ValueType
    {
        /// <summary>
        /// Число.
        /// </summary>
        Scalar,
        /// <summary>
        /// Трёхмерный вектор.
        /// </summary>
        Vector,
        /// <summary>
        /// Тензор локальных напряжений.
        /// </summary>
        Matrix
    }
}
