using System;
using System.Collections.Generic;

namespace TALBERO.RW
{
    /// <summary>
    /// Предоставляет данные для события <see cref="LoadProcessor.FilesFormatsDetectedEvent"/>.
    /// </summary>
    public class FormatDetectionEventArgs : EventArgs
    {
        /// <summary>
        /// Keyed by the file path as it was given in FilePathSet.
        /// </summary>
        private IDictionary<string, FormatDetectionLoaders> filesFormatDetectionDictionary;

        /// <summary>
        /// Создает экземпляр класса FormatDetectionEventArgs.
        /// </summary>
        internal FormatDetectionEventArgs(IDictionary<string, FormatDetectionLoaders> filesFormatDetectionDictionary)
        {
            // The dictionary is stored, not copied, so a handler's changes to SelectedLoader are
            // seen later when the loaders list is built.
            this.filesFormatDetectionDictionary = filesFormatDetectionDictionary;
        }

        /// <summary>
        /// Коллекция сгруппированных загрузчиков.
        /// </summary>
        public IDictionary<string, FormatDetectionLoaders> FilesFormatDetectionDictionary
        {
            get { return filesFormatDetectionDictionary; }
        }
    }
}
