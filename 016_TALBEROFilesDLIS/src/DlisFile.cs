using System;
using System.IO;
using System.Text;
using TALBERO.Files.DLIS.Core.Input;
using TALBERO.Reading;

namespace TALBERO.Files.DLIS
{
    public class DLISFile : DataFile
    {
        /// <summary>
        /// Чтеиель дл исфайла
        /// </summary>
        private DlisReader dlisReader;

        #region Events
        internal event EventHandler FileNotExist;
        internal event EventHandler FileCanNotOpenForRead;
        internal event EventHandler ReadLogicalRecords;
        internal event EventHandler ReadLogicalRecordsEnded;
        #endregion

        /// <summary>
        /// Инициализация даных <see cref="DataFile"/>
        /// </summary>
        /// <param name="fileName">Имя файла</param>
        public DLISFile(string fileName) : base(fileName)
        {
            // Text in the file is decoded with the system ANSI code page, so results depend on the
            // machine's locale.
            base.Encoding = Encoding.Default;
        }

        /// <summary>
        /// Читает файл
        /// </summary>
        public DlisReader DlisReader
        {
            get { return dlisReader; }
            set { dlisReader = value; }
        }

        /// <summary>
        /// Получает число шагов
        /// </summary>
        internal long MaxStepCount { get { return DlisReader.StepCount; } }

        /// <summary>
        /// Получает значение, указывающее что структура файла корректная (нет ошибок). 
        /// </summary>
        public bool IsCorrect { get { return DlisReader.ErrorCount == 0; } }

        /// <summary>
        /// Determines if a file is a readeable dlis file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>A value indicating whether the file is a readeable dlis file.</returns>
        internal static bool PossibleDlisFile(string filePath)
        {
            // Any failure while probing, including missing or locked files, is reported as "not a
            // DLIS file" instead of propagating.
            try { return DlisReader.IsReadeable(filePath); }
            catch (Exception) { return false; }
        }


        public override bool Init()
        {
            if (!File.Exists(Name))
            {
                if (FileNotExist != null)
                    FileNotExist(this, new EventArgs());
                return false;
            }

            // FileShare.Read lets the reader below open the same file again while this handle
            // stays open; a writer holding the file makes File.Open throw rather than return null.
            using (FileStream stream = File.Open(Name, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                if (stream == null)
                {
                    if (FileCanNotOpenForRead != null)
                        FileCanNotOpenForRead(this, new EventArgs());
                    return false;
                }

                if (ReadLogicalRecords != null)
                    ReadLogicalRecords(this, new EventArgs());

                // The reader is created inside the using block, so the probe handle is still held
                // during loading, and it replaces any earlier reader without disposing it.
                DlisReader = new DlisReader(Name);

                if (ReadLogicalRecordsEnded != null)
                    ReadLogicalRecordsEnded(this, new EventArgs());
            }

            return true;
        }

        protected override void Dispose(bool disposing)
        {
            // The reader is released only on explicit disposal; finalization leaves it to its own
            // cleanup.
            if (disposing && dlisReader != null)
            { dlisReader.Dispose(); }

            base.Dispose(disposing);
        }
    }
}
