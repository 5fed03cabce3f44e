using System;

namespace TALBERO.Base
{
    /// <summary>
    /// Набор констант, используемый по всей программе.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Разрешение дисплея, точек на дюйм
        /// </summary>
        public const double Diu = 96.0; // разрешение дисплея, точек на дюйм

        /// <summary>
        /// Разрешение дисплея, точек на сантиметр.
        /// </summary>
        public const double Dcu = Diu / 2.54;

        /// <summary>
        /// Стандартная величина глубины шкалы в метрах.
        /// </summary>
        public const Int32 DefaultDepthScale = 500;

        /// <summary>
        /// Размер мегабайта в байтах.
        /// </summary>
        public const Int32 MB = 1024 * 1024;

        /// <summary>
        /// Размер килобайта в байтах.
        /// </summary>
        public const Int32 KB = 1024;
    }
}
