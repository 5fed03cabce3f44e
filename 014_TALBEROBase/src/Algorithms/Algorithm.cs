namespace TALBERO.Base.Algorithms
{
    /// <summary>
    /// Показывает какой метод используется в фильтрации.
    /// </summary>
    public enum SmoothMethod
    {
        /// <summary>
        /// Members take implicit values 0 to 4, so inserting or reordering changes any stored
        /// integer value.
        /// </summary>
        Square,
        Triangle,
        Median,
        Gaussian,
        AverageArithmetic
    }

    /// <summary>
    /// Показывает какой метод используется в обработке горячих камер
    /// </summary>
    public enum DeleteRejectMethod
    {
        /// <summary>
        /// None is 0, the default value of this type.
        /// </summary>
        None,
        DispersionInWindow,
        GradientInWindow,
        Dispersion,
        Gradient
    }
}
