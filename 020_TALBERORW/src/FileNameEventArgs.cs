using System;

namespace TALBERO.RW
{
    /// <summary>
    /// Предоставляет данные для события <see cref="LoadProcessor.CreateDataErrorEvent"/>.
    /// </summary>
    public class FileNameEventArgs : EventArgs
    {
        /// <summary>
        /// Создает экземпляр класса <see cref="FileNameEventArgs"/>.
        /// </summary>
        /// <param name="fileName">Полный путь к файлу.</param>
        internal FileNameEventArgs(string fileName)
        {
            // The value is stored as given; it holds whatever path the caller passed.
            this.FileName = fileName;
        }

        /// <summary>
        /// Полный путь к файлу, для которого порождено событие.
        /// </summary>
        public string FileName
        {
            get;
            private set;
        }
    }
}
