using System.Collections.Generic;
using System.Linq;

namespace TALBERO.RW
{
    /// <summary>
    /// Содержит информацию об открываемом файле: загрузчики, отсортированые по критериям проверки на поддержку
    /// данного фаормата, а также загрузчик в котором определен этот открываемый фаайл.
    /// </summary>
    public class FormatDetectionLoaders
    {
        /// <summary>
        /// Loaders that answered Maybe for this file, in Loaders order.
        /// </summary>
        private readonly IList<FileLoader> possibleLoaders;
        /// <summary>
        /// Loaders that answered Yes for this file, in Loaders order.
        /// </summary>
        private readonly IList<FileLoader> sureLoaders;

        internal FormatDetectionLoaders(IList<FileLoader> sureLoaders, IList<FileLoader> possibleLoaders)
        {
            this.sureLoaders = sureLoaders;
            this.possibleLoaders = possibleLoaders;
            // The default is picked once, at construction; later changes to these lists do not
            // update SelectedLoader.
            ApplyDefaultLoader();
        }

        public FileLoader SelectedLoader { get; set; }

        public IList<FileLoader> PossibleLoaders
        {
            get { return possibleLoaders; }
        }

        public IList<FileLoader> SureLoaders
        {
            get { return sureLoaders; }
        }

        /// <summary>
        /// Выбрает загрузчик по-умолчанию.
        /// </summary>
        private void ApplyDefaultLoader()
        {
            // A sure match wins over a possible one, and the first one in list order wins. If both
            // lists are empty, SelectedLoader stays null and the file is later reported as having
            // no format.
            if (SureLoaders.Count > 0)
                SelectedLoader = SureLoaders.First();
            else if (PossibleLoaders.Count > 0)
                SelectedLoader = PossibleLoaders.First();
        }
    }
}
