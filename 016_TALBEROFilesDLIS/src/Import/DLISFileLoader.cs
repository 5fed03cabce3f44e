using TALBERO.Files.DLIS.Core.Input;
using TALBERO.Reading;
using TALBERO.Files.DLIS.Core;
using System.IO;
using System.Globalization;

namespace TALBERO.Files.DLIS.Import
{
    /// <summary>
    /// Загрузчик DLIS файлов.
    /// </summary>
    public class DLISFileLoader : FileLoader
    {
        /// <summary>
        /// Логгер.
        /// </summary>
        private DlisDataLoadLogger logger;

        /// <summary>
        /// Загрузчик dlis файлов.
        /// </summary>
        private DlisDataLoader loader = new DlisDataLoader();

        /// <summary>
        /// DLISs the file loader.
        /// </summary>
        public DLISFileLoader()
            : base()
        {
            // The logger watches the same DlisDataLoader instance that LoadData uses, so progress
            // and messages stay tied to that loader.
            logger = new DlisDataLoadLogger(loader, Logger);
        }

        /// <summary>
        /// Called when [add data file].
        /// </summary>
        /// <returns>The add data file.</returns>
        /// <param name="filePath">File path.</param>
        protected override DataFile OnAddDataFile(string filePath)
        {
            // The file is added to DataFileList and attached to the logger before it is loaded.
            DataFile file = DlisDataLoader.CreateDataFile(filePath);
            this.DataFileList.Add(file);
            logger.AttachDataFile(file);
            return file;
        }

        /// <summary>
        /// Loads the data.
        /// </summary>
        /// <returns><c>true</c>, if data was loaded, <c>false</c> otherwise.</returns>
        /// <param name="dataFile">Data file.</param>
        protected override bool LoadData(DataFile dataFile)
        {
            logger.LoadData();
            SetMaxProcessValue(100);

            try
            {
                // Cancellation is reset before each load because the flag stays set on the shared
                // loader after a cancelled run.
                loader.parent = this;
                loader.IsProcessCanceled = false;
                loader.LoadFile(Observations, dataFile);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            finally
            {
                logger.LoadDataEnded();
            }
        }

        /// <summary>
        /// Увеличивает статус процесса загрузки.
        /// </summary>
        public void IncrementStatus(int proc)
        {
            // The loader reports progress through this method and reads the cancel request through
            // it as well.
            if (IsProcessCanceled)
            {
                loader.IsProcessCanceled = true;
            }
            IncrementProcessStatus(proc);
        }

        /// <summary>
        /// Описание загрузчика.
        /// </summary>
        /// <value>The description.</value>
        public override string Description
        {
            get { return DLISResources.FormatDescription; }
        }

        /// <summary>
        /// Список расширений.
        /// </summary>
        /// <returns>The extensions.</returns>
        public override string[] Extensions()
        {
            return new string[] { IdentifierResource.Extensions };
        }

        /// <summary>
        /// Detects the format.
        /// </summary>
        /// <returns>The format.</returns>
        /// <param name="filePath">File path.</param>
        public override DataFormatDetection DetectFormat(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return DataFormatDetection.FalseFormat;
            }

            // The content check comes first. A readable DLIS file with the wrong or no extension
            // returns NoSuchFormat, not FalseFormat, so other detectors keep priority.
            if (DLISFile.PossibleDlisFile(filePath))
            {
                string ex = Path.GetExtension(filePath);

                if (ex.Length > 1)
                {
                    ex = ex.Substring(1);
                }
                else
                {
                    return DataFormatDetection.NoSuchFormat;
                }

                if (filePath.Length > 1)
                {
                    ex = Path.GetExtension(filePath).Substring(1);
                }
                else
                {
                    ex = Path.GetExtension(filePath);
                }

                string[] validExtensions = Extensions();

                if (validExtensions != null && validExtensions.Length > 0)
                {
                    for (int i = 0; i < validExtensions.Length; ++i)
                    {
                        if (string.Compare(validExtensions[i], ex, true, CultureInfo.CurrentCulture) == 0)
                        {
                            return DataFormatDetection.RecommendedFormat;
                        }
                    }
                }

                // если формат и последствия ответа не приемлем сразу же
                // ничего не делать, в связи с низким приоритетом при
                // определении формата.
                return DataFormatDetection.NoSuchFormat;
            }

            return DataFormatDetection.FalseFormat;
        }
    }
}
