namespace TALBERO.RW
{
    /// <summary>
    /// Варианты результатов корректировки.
    /// </summary>
    public enum CorrectionResult
    {
        /// <summary>
        /// SVN: Не требуется.
        /// </summary>
        NoNeed = 0,

        /// <summary>
        /// SVN: Скорректированно.
        /// </summary>
        Corrected = 1,

        /// <summary>
        /// SVN: Изменено на равномерные интервалы.
        /// </summary>
        Uniform = 2
    }
}
