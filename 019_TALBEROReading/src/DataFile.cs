using System;
using System.IO;
using System.Text;

namespace TALBERO.Reading
{
	/// <summary>
	/// Класс, который агрегирует данные из определенного
	/// файла с данными. Загрузчик данных создает этот объект
	/// для загрузки данных из файла
	/// </summary>
    public abstract class DataFile : IDisposable
    {
        /// <summary>
        /// Set after the first SelfDispose, so Dispose(bool) in derived classes runs at most once.
        /// </summary>
        bool disposed = false;

        public abstract bool Init();

        protected DataFile(string name)
        {
            this.Name = name;
            this.Logger = new DataLoadLog();
            // Encoding.Default is the system ANSI code page; the encoding page can change it
            // before loading.
            this.Encoding = Encoding.Default;
        }

		/// <summary>
		/// Путь к файлу данных
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Журнал загрузки файла данных
		/// </summary>
		public DataLoadLog Logger { get; internal set; }

		public Encoding Encoding { get; set; }

        #region --==# IDisposable #==--

        public void Dispose()
        {
            SelfDispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Override to release file resources; disposing is false when called from the finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {

        }

        private void SelfDispose(bool disposing)
        {
            if (!this.disposed)
            {
                Dispose(disposing);
            }
            this.disposed = true;
        }

        ~DataFile()
        {
            SelfDispose(false);
        }

        #endregion

        /// <summary>
        ///  Чтение первых 1024 байтов 
        ///  из файла данных
        /// </summary>
        /// <remarks>
        /// Если возникла ошибка любого рода, то
        /// поток <param name="stream"/> будет
        /// пустым
        /// </remarks>
        protected internal virtual void GetPreviewFileContent(MemoryStream stream)
		{
			try
			{
				using (FileStream fileStream = new FileStream(this.Name, FileMode.Open, FileAccess.Read))
				{
                    // At most 1024 bytes are read, so the preview may end in the middle of a line
                    // or a multibyte character.
                    int count = (int)Math.Min(1024, fileStream.Length);
					byte[] buffer = new byte[count];
                    // A single Read may return fewer bytes than asked; the full count is still
                    // written to the stream.
                    fileStream.Read(buffer, 0, count);
                    stream.Write(buffer, 0, count);
                    // The stream is left at position 0; on any error it stays as the caller passed
                    // it.
                    stream.Seek(0, SeekOrigin.Begin);
				}
			}
			catch (Exception)
			{
				// Логгировать отдельно поступающие ошибки не нужно
				// Что надо всунуть в поток - на усмотрение наследника
			}
		}

		#region --==# Logging #==--

		private string CreateLoggerMessage(string message)
		{
			// Prefixes each log message with the bare file name, for example "a.dat: message".
			return Path.GetFileName(this.Name) + ": " + message;
		}

		protected void AddError(string message)
		{
			if (Logger != null)
			{
				Logger.AddError(CreateLoggerMessage(message));
			}
		}

		protected void AddWarning(string message)
		{
			if (Logger != null)
			{
				Logger.AddWarning(CreateLoggerMessage(message));
			}
		}

		protected void AddContent(string message)
		{
			if (Logger != null)
			{
				Logger.AddContent(CreateLoggerMessage(message));
			}
		}

		#endregion
    }
}
