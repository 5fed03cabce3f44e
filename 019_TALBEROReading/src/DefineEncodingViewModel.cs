/*
 * A wizard step for choosing a data file's text encoding, with a preview of the file decoded using
 * the current choice. The constructor reads up to the first 1024 bytes through
 * GetPreviewFileContent, splits them into lines and keeps each line as bytes. Every encoding
 * change decodes those bytes again into FileContent. The chosen encoding is stored on the DataFile
 * itself, and while IsDefaultEncoding is on, the FileLoader's DefaultEncoding follows it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace TALBERO.Reading
{
	/// <summary>
	/// Модель представления для визуализации шага
	/// определения кодировки файла данных
	/// </summary>
	public class DefineEncodingViewModel : DataLoadStepViewModel
    {
        /// <summary>
        /// Кодовые страницы, которые по умолчанию 
        /// должны находиться в начале списка
        /// </summary>
        readonly int[] DefaultEncodingPages = new int[] { 866, 1251, 20866, 1200, 12000 };

        FileLoader fileLoader;

        DataFile dataFile;

        /// <summary>
        /// The five default code pages come first in array order, followed by every other encoding
        /// that Encoding.GetEncodings reports.
        /// </summary>
        readonly List<Encoding> encodings = new List<Encoding>();

        /// <summary>
        /// One entry per preview line, with line breaks dropped. Each line is decoded with the
        /// file's encoding at construction and encoded back with it.
        /// </summary>
        readonly List<byte[]> sourceFileContent = new List<byte[]>();

        #region --==# constructors #==--

        public DefineEncodingViewModel(FileLoader fileLoader, DataFile dataFile)
        {
            this.fileLoader = fileLoader;
            this.dataFile = dataFile;
            // InitFileContent relies on dataFile already being assigned, because it reads and
            // decodes with dataFile.Encoding.
            InitFileContent();
            InitializeEncodings();
        }

        #endregion

        #region --==# properties #==--

        public override string Title
        {
            get
            {
                return DataLoadResources.SelectEncoding;
            }
        }

        public IList<Encoding> Encodings
        {
            get
            {
                return this.encodings;
            }
        }

        public Encoding SelectedEncoding
        {
            get
            {
                return this.dataFile.Encoding;
            }
            set
            {
                if (this.dataFile.Encoding != value)
                {
                    this.dataFile.Encoding = value;
                    // Keeps the loader default in step with the selection once the user has made
                    // it the default.
                    if (IsDefaultEncoding)
                    {
                        this.fileLoader.DefaultEncoding = this.dataFile.Encoding;
                    }
                    UpdateFileContent();
                    RaisePropertyChanged(() => SelectedEncoding);
                }
            }
        }

        public bool IsDefaultEncoding
        {
            get
            {
                // True whenever the loader has any default encoding, even one set while another
                // file was loaded.
                return this.fileLoader.DefaultEncoding != null;
            }
            set
            {
                if (value)
                {
                    this.fileLoader.DefaultEncoding = this.dataFile.Encoding;
                }
                else
                {
                    this.fileLoader.DefaultEncoding = null;
                }
                RaisePropertyChanged(() => IsDefaultEncoding);
            }
        }

        public IEnumerable<string> FileContent { get; private set; }
        #endregion

        private void InitFileContent()
        {
            MemoryStream stream = new MemoryStream();
            this.dataFile.GetPreviewFileContent(stream);
            // The stream is empty when the file is empty or could not be read. In that case
            // FileContent stays null until an encoding is selected.
            if (stream.Length > 0)
            {
                stream.Seek(0, SeekOrigin.Begin);
                using (StreamReader reader = new StreamReader(stream, this.dataFile.Encoding))
                {
                    string line = reader.ReadLine();
                    while (line != null)
                    {
                        this.sourceFileContent.Add(this.dataFile.Encoding.GetBytes(line));
                        line = reader.ReadLine();
                    }
                }
                UpdateFileContent();
            }
        }

        private void InitializeEncodings()
        {
            foreach (int cp in DefaultEncodingPages)
            {
                this.encodings.Add(Encoding.GetEncoding(cp));
            }
            EncodingInfo[] availableEncodings = Encoding.GetEncodings();
            foreach (EncodingInfo encInfo in availableEncodings)
            {
                // Skips code pages already added from the default list, so none of them appears
                // twice.
                if (!DefaultEncodingPages.Contains(encInfo.CodePage))
                {
                    this.encodings.Add(encInfo.GetEncoding());
                }
            }
        }

        private void UpdateFileContent()
        {
            List<string> strings = new List<string>();
            // A null selection produces an empty preview rather than throwing.
            if (this.SelectedEncoding != null)
            {
                foreach (byte[] bytes in this.sourceFileContent)
			    {
                    strings.Add(this.SelectedEncoding.GetString(bytes));
                }
            }
            this.FileContent = strings;
            RaisePropertyChanged(() => FileContent);
        }
	}
}
