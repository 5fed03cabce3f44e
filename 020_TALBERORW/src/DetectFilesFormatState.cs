/*
 * Detects the format of every requested file and builds the list of loaders that will read them.
 * DoAction runs each candidate loader's DetectFormat over every path in Processor.FilePathSet,
 * stores the sure and possible matches per path, and raises FilesFormatsDetected; if that event
 * has no handler, Next is called at once. Handlers can change SelectedLoader before Next is
 * called. NextState then rebuilds Processor.Loaders from the selected loaders and moves to loading
 * the first one, or to closing if none remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using TALBERO.Data.DataContext;

namespace TALBERO.RW
{
    /// <summary>
    /// Обнаружение формата открываемого файла.
    /// </summary>
    public class DetectFilesFormatState : DataLoadManagerState
    {
        #region Constructors

        /// <summary>
        /// Создает экземпляр класса <see cref="DetectFilesFormatState"/>.
        /// </summary>
        /// <param name="processor">Управляющий процессом загрузки.</param>
        public DetectFilesFormatState(LoadProcessor processor)
            : base(processor)
        {
        }
        #endregion

        #region Fields

        /// <summary>
        /// Все файлы и их загрузчики.
        /// </summary>
        internal IDictionary<string, FormatDetectionLoaders> formatDetectionLoaders = new Dictionary<string, FormatDetectionLoaders>();

        #endregion

        #region Methods

        /// <summary>
        /// Переход к другому состоянию.
        /// </summary>
        protected override DataLoadManagerState NextState()
        {
            // Must run before the Count check: it clears Loaders and refills it with only the
            // selected loaders; without it Loaders would still hold every registered loader.
            CreateLoadersList();
            Processor.RaiseDataFileListCreated();

            // An empty list means no file got a usable loader, so the process goes straight to
            // closing.
            if (Processor.Loaders.Count > 0)
                return new FormatLoadingState(Processor, Processor.Loaders.First());
            else
                return new ProcessCloseState(Processor);
        }

        /// <summary>
        /// Действия в обнаружении формата.
        /// </summary>
        internal override void DoAction()
        {
            // Оповещаем всех слушателей о том, что мы нашли распознаватели загружаемых файлов.
            Processor.RaiseFilesFormatsDetecting();
         
            List<FileLoader> sureLoaders, possibleLoaders;
            FormatDetected detectResult;

            // Начинаем процесс обнаружения формата файла для каждого файла.
            foreach (string fileName in Processor.FilePathSet)
            {
                // Each file gets fresh lists; a path repeated in FilePathSet would make the
                // dictionary Add below throw ArgumentException.
                sureLoaders = new List<FileLoader>();
                possibleLoaders = new List<FileLoader>();

                // With a current loader set, only that loader is tried; otherwise every loader in
                // Loaders is asked.
                if (Processor.CurrentLoader != null)
                {   
                    // A missing file counts as No, so both lists stay empty and SelectedLoader
                    // stays null, which later raises FormatNotDefinedError.
                    if (File.Exists(fileName))
                        detectResult = Processor.CurrentLoader.DetectFormat(fileName);
                    else
                        detectResult = FormatDetected.No;

                    if (detectResult == FormatDetected.Yes)
                        sureLoaders.Add(Processor.CurrentLoader);
                    else if (detectResult == FormatDetected.Maybe)
                        possibleLoaders.Add(Processor.CurrentLoader);
                }
                else
                {
                    foreach (FileLoader loader in Processor.Loaders)
                    {
                        if (File.Exists(fileName))
                            detectResult = loader.DetectFormat(fileName);
                        else
                            detectResult = FormatDetected.No;

                        if (detectResult == FormatDetected.Yes)
                            sureLoaders.Add(loader);
                        else if (detectResult == FormatDetected.Maybe)
                            possibleLoaders.Add(loader);
                    }
                }

                // Выбираем загрузчики вычисленного файла.
                formatDetectionLoaders.Add(fileName, new FormatDetectionLoaders(sureLoaders, possibleLoaders));
            }

            // Сообщаем слушателям о том, что процесс обнаружения формата файла закончен.
            Processor.RaiseFilesFormatsDetected(formatDetectionLoaders);
        }

        /// <summary>
        /// Создает список обнаруженных загрузчиков.
        /// </summary>
        private void CreateLoadersList()
        {
            // Loaders end up in the order their first file appears in the dictionary.
            Processor.Loaders.Clear();

            FileLoader loader;
            foreach (string filePath in formatDetectionLoaders.Keys)
            {
                loader = formatDetectionLoaders[filePath].SelectedLoader;

                // If a current loader is set, a file whose selected loader differs from it is
                // reported as having no format.
                if (loader != null &&
                    (Processor.CurrentLoader == null || Processor.CurrentLoader == loader))
                {
                    // A null result means the data file could not be created; the loader is then
                    // added only if another file succeeds with it.
                    if (loader.AddDataFile(filePath) != null)
                    {
                        // Keeps each loader once: files a and b both selecting loader X give
                        // Loaders = [X].
                        if (!Processor.Loaders.Contains(loader))
                            Processor.Loaders.Add(loader);
                    }
                    else
                    {
                        Processor.RaiseCreateDataFileError(filePath);
                    }
                }
                else
                {
                    Processor.RaiseFormatNotDefinedError(filePath);
                }
            }
        }
        #endregion
    }
}
