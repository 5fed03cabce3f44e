/*
 * Reads LIS files for the base FileLoader. OnAddDataFile creates the DataFile through
 * LisDataLoader, lists it and attaches it to the logger. LoadData sets the progress maximum,
 * subscribes handlers to the loader's events, runs LoadFile and unsubscribes in finally. Each
 * handler copies the loader-level cancel flag into the loader, so a cancel takes effect at the
 * next event. DetectFormat first checks the file's content, then its extension.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using TALBERO.Reading;
using TALBERO.Reading.Templates;

namespace TALBERO.Files.LIS.Import
{
    /// <summary>
    /// Загрузчик сведений из файлов формата Lis
    /// </summary>
    public class LisFileLoader : FileLoader
    {
        #region [Fields]

        /// <summary>
        /// The logger wraps both the loader and the base Logger. A field initializer cannot read
        /// the instance member Logger, so it is built in the constructor.
        /// </summary>
        private LisDataLoadLogger logger;
        /// <summary>
        /// One loader is reused for every file this instance loads.
        /// </summary>
        private LisDataLoader loader = new LisDataLoader();

        #endregion [Fields]

        #region [Constructors]

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="TALBERO.Files.LIS.Import.LisFileLoader"/>.
        /// </summary>
        public LisFileLoader()
        {
            this.logger = new LisDataLoadLogger(loader, Logger);
        }

        #endregion [Constructors]

        #region [FileLoader]

        protected override DataFile OnAddDataFile(string filePath)
        {
            DataFile dataFile = LisDataLoader.CreateDataFile(filePath);
            DataFileList.Add(dataFile);

            logger.AttachDataFile(dataFile);

            return dataFile;
        }

        protected override bool LoadData(DataFile dataFile)
        {
            logger.LoadData();
            // Progress advances once per DataBlockLoaded, ReverseCanalValues, DepthsCorrection or
            // DepthSetForCanalsCreated event.
            SetMaxProcessValue(LisDataLoader.GetProcessStepCount(dataFile));

            // This handler only checks for cancellation and does not advance progress.
            loader.LoadSpecificationAndCreateObservation += OnLoadSpecificationAndCreateObservation;

            loader.DataBlockLoaded += OnProcessingStepDone;

            loader.ReverseCanalValues += OnProcessingStepDone;
            loader.DepthsCorrection += OnProcessingStepDone;
            loader.DepthSetForCanalsCreated += OnProcessingStepDone;

            try
            {
                // The flag is reset because the loader is shared, so a cancel left over from an
                // earlier file would otherwise stop this one.
                loader.IsProcessCanceled = false;
                loader.LoadFile(this.Observations, dataFile); 

                return true;
            }
            catch (IOException)
            {
                return false;
            }
            finally
            {
                // The handlers are removed on every exit path. Otherwise each further LoadData
                // call would add another copy, and progress would advance twice per event.
                loader.LoadSpecificationAndCreateObservation -= OnLoadSpecificationAndCreateObservation;

                loader.DataBlockLoaded -= OnProcessingStepDone;

                loader.ReverseCanalValues -= OnProcessingStepDone;
                loader.DepthsCorrection -= OnProcessingStepDone;
                loader.DepthSetForCanalsCreated -= OnProcessingStepDone;

                // Runs on success, on IOException and on any other exception alike.
                logger.LoadDataEnded();
            }
        }

        private void OnProcessingStepDone(object sender, EventArgs e)
        {
            if (IsProcessCanceled)
            {
                loader.IsProcessCanceled = true;
            }

            this.IncrementProcessStatus();
        }

        private void OnLoadSpecificationAndCreateObservation(object sender, EventArgs e)
        {
            if (IsProcessCanceled)
            {
                loader.IsProcessCanceled = true;
            }
        }

        #endregion [FileLoader]

        #region [IDataFileLoader]

        /// <summary>
        /// Возвращает описание файла формата Lis
        /// </summary>
        public override string Description
        {
            get { return LISResources.FormatDescription; }
        }

        /// <summary>
        /// Возвращает расширения файлов формата Lis
        /// </summary>
        public override string[] Extensions()
        {
            return new[] { LisIdentifierResource.Extensions };
        }

        /// <summary>
        /// Определение формата данных
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.IO.Path.GetExtension(System.String)")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override DataFormatDetection DetectFormat(string filePath)
        {
            // Returns Failed when the content check rejects the file. After that, only the
            // extension decides between Yes and No.
            if (LISFile.PossibleLisFile(filePath))
            {
                string ext = System.IO.Path.GetExtension(filePath);
                // An extension of at most one character, meaning none or the dot alone, gives No.
                if (ext.Length > 1)
                {
                    ext = ext.Substring(1);
                }
                else
                {
                    return DataFormatDetection.No;
                }

                string[] extensions = this.Extensions();
                if (extensions != null && extensions.Length > 0)
                {
                    for (int i = 0; i < extensions.Length; ++i)
                    {
                        // Compares ignoring case, so ".ABC" matches an extension registered as
                        // "abc".
                        if (string.Compare(extensions[i], ext, true, CultureInfo.CurrentCulture) == 0)
                        {
                            return DataFormatDetection.Yes;
                        }
                    }
                }

                return DataFormatDetection.No;
            }
            else
            {
                return DataFormatDetection.Failed;
            }
        }

        #endregion [IDataFileLoader]

    }
}
