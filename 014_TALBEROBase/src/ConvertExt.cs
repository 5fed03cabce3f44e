using TALBERO.Base.Properties;

namespace TALBERO.Base {
	/// <summary>
	/// Полезные расширения для класса <see cref="Convert"/>.
	/// </summary>
	public static class ConvertExt {
		#region Methods

        /// <summary>
        /// Конвертировать логическое значение в локализованную строку.
        /// </summary>
        /// <param name="value">Логическое значение.</param>
        /// <returns>Локализованная строка.</returns>
        /// <remarks>
        /// Если <paramref name="value"/> равно <c>true</c>, то возвращает локализованное слово "ДА", иначе "НЕТ".
        /// </remarks>
        /// <seealso cref="Convert.ToString(bool)"/>
        public static string ToString(bool value) {
            // The text comes from resources, so the words follow Resources.Culture or the current
            // UI culture.
            if (value) {
                return Resources.Yes;
            }

            // False gives the localized "No" text; there is no third state because the argument is
            // a plain bool.
            return Resources.No;
		}
		#endregion
	}
}
