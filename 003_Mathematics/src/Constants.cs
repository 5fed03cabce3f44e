namespace Mathematics
{
    /// <summary>
    /// Класс, содержащий математические константы.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Константа, равная Pi/4.
        /// </summary>
        public const double Pi025 = 0.7853981633974483;
        /// <summary>
        /// Константа, равная Pi/2.
        /// </summary>
        public const double Pi05 = 1.5707963267948966;
        /// <summary>
        /// Константа, равная 2Pi/3.
        /// </summary>
        public const double Pi066 = 2.0943951023931953;
        /// <summary>
        /// Константа, равная 3Pi/2.
        /// </summary>
        public const double Pi15 = 4.71238898038469;
        /// <summary>
        /// Константа, равная 2Pi.
        /// </summary>
        public const double Pi20 = 6.283185307179586;

        /// <summary>
        /// Константа, равная -Pi/4.
        /// </summary>
        public const double _Pi025 = -0.7853981633974483;
        /// <summary>
        /// Константа, равная -Pi/2.
        /// </summary>
        public const double _Pi05 = -1.5707963267948966;
        /// <summary>
        /// Константа, равная -2Pi/3.
        /// </summary>
        public const double _Pi066 = -2.0943951023931953;
        /// <summary>
        /// Константа, равная -Pi.
        /// </summary>
        public const double _Pi = -3.141592653589793;
        /// <summary>
        /// Константа, равная -3Pi/2.
        /// </summary>
        public const double _Pi15 = -4.71238898038469;
        /// <summary>
        /// Константа, равная -2Pi.
        /// </summary>
        public const double _Pi20 = -6.283185307179586;

        /// <summary>
        /// Константа, равная размеру 3D-вектора.
        /// </summary>
        public const int V3DDIM = 3;
        /// <summary>
        /// Константа, равная размеру 3D-матрицы напряжений.
        /// </summary>
        public const int T3DDIM = V3DDIM * V3DDIM;
    }
}
