/*
 * Wraps a file loader for display in a list, so the loader's own description is the text shown for
 * each item.
 */
namespace TALBERO.Reading
{
    /// <summary>
    /// Модель описания загрузчика
    /// </summary>
    public class FormatLoaderViewModel
    {
        internal FormatLoaderViewModel(FileLoader loader)
        {
            Loader = loader;
        }

        /// <summary>
        /// Загрузчик
        /// </summary>
        internal FileLoader Loader { get; private set; }

        public override string ToString()
        {
            return Loader.Description;
        }
    }
}
