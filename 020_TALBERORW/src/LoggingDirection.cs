namespace TALBERO.RW
{
    /// <summary>
    /// Вариант направления
    /// </summary>
    public enum LoggingDirection
    {
        /// <summary>
        /// Up means depths decrease along the series; Down means they increase.
        /// </summary>
        Undefined = 0,
        Up,
        Down
    }
}
