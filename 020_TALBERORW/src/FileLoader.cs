using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using TALBERO.Base;
using TALBERO.Data;

namespace TALBERO.RW
{
    /// <summary>
    /// Класс загрузки данных из файла
    /// </summary>
    public abstract class FileLoader : IDisposable
    {
        #region Fields

        private bool disposed;
        
        /// <summary>
        /// Статус 
        /// </summary>
        private ProcessStatus status;

        #endregion

        #region Methods

        /// <summary>
        /// Определение формата файла
        /// </summary>
        /// <param name="filePath">Файл</param>
        /// <returns>Формат</returns>
        public abstract FormatDetected DetectFormat(string filePath);

        /// <summary>
        /// Типизация файла определенным форматом
        /// </summary>
        protected abstract DataFile OnAddDataFile(string filePath);

        #endregion

        #region Properties

        /// <summary>
        /// Описание
        /// </summary>
        public abstract string Description { get; }

        /// <summary>
        /// Кодировка по умолчанию
        /// </summary>
        public Encoding DefaultEncoding { get; set; }

        /// <summary>
        /// Логгер
        /// </summary>
        public Logger Logger { get; set; }

        /// <summary>
        /// Загрузчику необходима кодировка или нет
        /// </summary>
        public bool NeedEncoding { get; set; }

        /// <summary>
        /// Список файлов данных
        /// </summary>
        public IList<DataFile> DataFileList
        {
           get
           {
               return dataFileList;
           }
        }

        /// <summary>
        /// Список файлов данных
        /// </summary>
        private ObjectCollection<DataFile> dataFileList = new ObjectCollection<DataFile>();

        /// <summary>
        /// Каналы ГИС
        /// </summary>
        public ObjectCollection<WellLog> Logs
        {
            get
            {
                return _logs;
            }
        }

        /// <summary>
        /// Каналы ГИС
        /// </summary>
        private readonly ObjectCollection<WellLog> _logs = new ObjectCollection<WellLog>(true);

        
        #endregion
        
        #region  Constructors

        protected FileLoader()
        {
            Logger = new Logger();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Типизация файла данного загрузчика
        /// </summary>
        public DataFile AddDataFile(string filePath)
        {
            // The derived loader decides the file type and may return null when it cannot take the
            // file.
            var dataFile = OnAddDataFile(filePath);
            if (dataFile != null)
            {
                // The data file shares the loader's logger, so its messages land in the same log.
                dataFile.Logger = Logger;
            }
            return dataFile;
        }

        /// <summary>
        /// Расширения обрабатываемых файлов
        /// </summary>
        public virtual string[] Extensions()
        {
            // Null here means the loader declares no extensions.
            return null;
        }

        /// <summary>
        /// Загрузка файла
        /// </summary>
        public bool LoadData(DataFile dataFile, ProcessStatus processStatus)
        {
            // The status is kept only for the duration of this call, so progress and cancellation
            // helpers act on it only while loading.
            status = processStatus;

            // Any exception from the derived loader is logged as an error and reported as a failed
            // load instead of propagating.
            try
            {
                return LoadData(dataFile);
            }
            catch (Exception ex)
            {
                AddError(ex.Message);
                return false;
            }
            finally
            {
                // Cleared even on failure, so later calls to the progress helpers do nothing until
                // the next load.
                status = null;
            }
        }

        /// <summary>
        /// Загрузка данных из файла
        /// </summary>
        protected abstract bool LoadData(DataFile dataFile);

        public override string ToString()
        {
            return Description;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        public void Dispose()
        {
            SelfDispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Private methods

        private void SelfDispose(bool disposing)
        {
            // Collections are cleared only on an explicit Dispose, not from the finalizer, since
            // other managed objects must not be touched during finalization.
            if (!disposed)
            {
                Dispose(disposing);
            
                if (disposing)
                {
                    dataFileList.Clear();
                    Logs.Clear();
                }
            }
            
            disposed = true;
        }

        #endregion

        #region Protected methods 

        /// <summary>
        /// Вызывается, когда необходимо освободить все управляемые и неуправляемые ресурсы,
        /// используемые данным объектом
        /// </summary>
        /// <param name="disposing">
        /// Если <c>true</c>, значит освобождаются как управляемые, так и неуправляемые ресурсы.
        /// В противном случае, если <c>false</c>, освобождаются только неуправляемые ресурсы данного
        /// объекта (для этого создается деструктор)
        /// </param>
        protected virtual void Dispose(bool disposing)
        {

        }

        /// <summary>
        /// Деструктор
        /// </summary>
        ~FileLoader()
        {
            // Runs only when Dispose was never called, passing false so managed collections are
            // left alone.
            SelfDispose(false);
        }
        
        /// <summary>
        /// Выставляет максимальное значение прогресса процесса
        /// </summary>
        /// <param name="value">Максимум</param>
        protected void SetMaxProcessValue(int value)
        {
            // Every progress helper does nothing outside LoadData, when no status is set.
            if (status != null)
            {
                status.MaxValue = value;
            }
        }

        /// <summary>
        /// Устанавливает строку текущей операции
        /// </summary>
        protected void SetCurrentOperation(string operationName)
        {
            if (status != null)
            {
                status.CurrentOperation = operationName;
            }
        }

        protected ProcessStatus Status 
        {
            get { return status; }
        }

        /// <summary>
        /// Поднимает состояние операции на 1
        /// </summary>
        protected void IncrementProcessStatus()
        {
            if (status != null)
            {
                // The counter is read and written back without a lock, so concurrent callers could
                // lose increments.
                status.Current = status.Current + 1;
            }
        }

        /// <summary>
        /// Поднимает состояние операции
        /// </summary>
        /// <param name="count">Величина, на которую увеличивается состояние процесса</param>
        protected void IncrementProcessStatus(int count)
        {
            if (status != null)
            {
                status.Current = status.Current + count;
            }
        }

        /// <summary>
        /// Возвращает признак отмены операции
        /// </summary>
        protected bool IsProcessCanceled
        {
            get
            {
                // Without an active status the operation is never treated as cancelled.
                return status != null && status.IsCanceled;
            }
        }

        /// <summary>
        /// Добавление ошибки в лог файл
        /// </summary>
        protected void AddError(string message)
        {
            // Messages are dropped silently when Logger has been set to null.
            if (Logger != null)
            {
                Logger.AddError(message);
            }
        }

        /// <summary>
        /// Добавление предупреждения в лог файл
        /// </summary>
        protected void AddWarning(string message)
        {
            if (Logger != null)
            {
                Logger.AddWarning(message);
            }
        }

        /// <summary>
        /// Добавление сообщения в лог файл
        /// </summary>
        protected void AddContent(string message)
        {
            if (Logger != null)
            {
                Logger.AddContent(message);
            }
        }

        /// <summary>
        /// Добавление ошибки в лог файл
        /// </summary>
        protected void AddError(DataFile dataFile, string message)
        {
            if (Logger != null)
            {
                // The file name alone is used as the log prefix; a null dataFile throws here only
                // when a logger is present.
                string fileName = System.IO.Path.GetFileName(dataFile.Name);                
                Logger.AddError(fileName + ": " + message);
            }
        }

        /// <summary>
        /// Добавление предупреждения в лог файл
        /// </summary>
        protected void AddWarning(DataFile dataFile, string message)
        {
            if (Logger != null)
            {
                string fileName = System.IO.Path.GetFileName(dataFile.Name);
                Logger.AddWarning(fileName + ": " + message);
            }
        }

        /// <summary>
        /// Добавление сообщения в лог файл
        /// </summary>
        protected void AddContent(DataFile dataFile, string message)
        {
            if (Logger != null)
            {
                string fileName = System.IO.Path.GetFileName(dataFile.Name);
                Logger.AddContent(fileName + ": " + message);
            }
        }

        #endregion
    }
}
