using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;

namespace TALBERO.RW
{
    /// <summary>
    /// Класс для ведения протокола.
    /// </summary>
    public class Logger : IDisposable
    {
        /// <summary>
        /// Флаг высвобождения ресурсов.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Содержание лога.
        /// </summary>
        private StringCollection contents = new StringCollection();

        /// <summary>
        /// Кол-во ошибок.
        /// </summary>
        private int errorCount;

        /// <summary>
        /// Кол-во предупреждений.
        /// </summary>
        private int warningCount;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="Logger" />.
        /// </summary>
        public Logger()
        {
        }

        /// <summary>
        /// Gets or sets признак загрузки данных.
        /// </summary>
        public bool IsDataLoaded { get; set; }

        /// <summary>
        /// Gets кол-во ошибок.
        /// </summary>
        public int ErrorCount
        {
            get
            {
                return this.errorCount;
            }
        }

        /// <summary>
        /// Gets кол-во предупреждений.
        /// </summary>
        public int WarningCount
        {
            get
            {
                return this.warningCount;
            }
        }

        /// <summary>
        /// Gets коллекция строк.
        /// </summary>
        public StringCollection Contents
        {
            get
            {
                return this.contents;
            }
        }

        /// <summary>
        /// Добавляет строку лога.
        /// </summary>
        /// <param name="content">Новая запись.</param>
        public void AddContent(string content)
        {
            // Lock on contents so AddContent can be called from several threads; AddSeparator and
            // WriteProtocol do not take this lock.
            lock (contents)
            {
                this.contents.Add(content);
            }
        }

        /// <summary>
        /// Добавляет разделитель.
        /// </summary>
        public void AddSeparator()
        {
            string separator = new string('-', 40);
            this.contents.Add(separator);
        }

        /// <summary>
        /// Добавляет предупреждение.
        /// </summary>
        /// <param name="warning">Сообщение предупреждения.</param>
        public void AddWarning(string warning)
        {
            this.warningCount++;
            // Each warning is numbered, e.g. the third becomes "(3)??? text"; errors use "!!!" and
            // a separate counter.
            string content = "(" + warningCount.ToString(CultureInfo.CurrentCulture) + ")";
            content += "??? ";
            content += warning;
            this.AddContent(content);
        }

        /// <summary>
        /// Добавляет ошибку.
        /// </summary>
        /// <param name="error">Сообщение ошибки.</param>
        public void AddError(string error)
        {
            this.errorCount++;
            string content = "(" + errorCount.ToString(CultureInfo.CurrentCulture) + ")";
            content += "!!! ";
            content += error;
            this.AddContent(content);
        }

        /// <summary>
        /// Выводит контент.
        /// </summary>
        /// <param name="streamWriter">StreamWriter.</param>
        public void WriteProtocol(StreamWriter streamWriter)
        {
            foreach (string row in contents)
            {
                streamWriter.WriteLine(row);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clears the content and the counters only; there is no unmanaged resource. The disposed
        /// flag makes repeated calls do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    contents.Clear();
                    this.errorCount = 0;
                    this.warningCount = 0;
                }
            }

            this.disposed = true;
        }

        ~Logger()
        {
            Dispose(false);
        }
    }
}
