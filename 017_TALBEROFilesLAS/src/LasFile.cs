/*
 * Holds a LAS well log file in memory and moves it to and from disk. Init clears earlier contents,
 * lets LasReader fill the section parameters, curves and other information, and then picks the
 * depth curve. Write checks the interval and the curve lengths before LasWriter saves the file.
 * DetectFormat is a static probe of a path, and GetPreviewFileContent copies the header text for
 * display. Encoding defaults to code page 866, Null to -9999 and Version to 2.0.
 */
using TALBERO.Reading;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;

namespace TALBERO.Files.LAS
{
    /// <summary>
    /// Notation on parameters that consist of several words
    /// http://www.cwls.org/E-forum/2003-1/methodology_number_as_first_character.html
    /// </summary>
    public class LasFile : DataFile
    {
        /// <summary>
        /// Exposed through ParametersSection; InitializeData and Dispose do not clear it.
        /// </summary>
        readonly TALBERO.Reading.Templates.DataFileParameters parametersSection = new TALBERO.Reading.Templates.DataFileParameters();
        /// <summary>
        /// Not readonly because Dispose sets it to null, after which Curves returns null.
        /// </summary>
        Collection<LasCurve> curves = new Collection<LasCurve>();
        readonly StringCollection otherInformation = new StringCollection();
        /// <summary>
        /// Has one list per LasSection value, created in the constructor, so GetParameters finds
        /// every defined section. AddParameter's cast relies on each value being a
        /// List&lt;LasParameter&gt;.
        /// </summary>
        readonly Dictionary<LasSection, IList<LasParameter>> parametersDictionary = 
            new Dictionary<LasSection, IList<LasParameter>>();

        /// <summary>
        /// Code page 866, a LasFile's default encoding, is not built into .NET without this provider.
        /// </summary>
        static LasFile()
        {
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        }

        public LasFile(string name)
            : base(name)
        {
            Version = LasVersion.Version2_0;
            Null = -9999;
            // A section left out here would make GetParameters throw KeyNotFoundException.
            foreach (LasSection val in Enum.GetValues(typeof(LasSection)))
                parametersDictionary.Add(val, new List<LasParameter>());

            Encoding = System.Text.Encoding.GetEncoding(866);
        }
        
        protected override void GetPreviewFileContent(MemoryStream stream)
        {
            try
            {
                // The writer is flushed but not disposed, because disposing a StreamWriter also
                // closes the MemoryStream the caller still has to read.
                StreamWriter writer = new StreamWriter(stream, Encoding);
                using (StreamReader st = new StreamReader(Name, Encoding))
                {
                    while (!st.EndOfStream)
                    {
                        string line = st.ReadLine();
                        // Stops at the first line containing ~A, the ASCII data section, so only
                        // the header is copied; a file with 40 header lines and 10000 data rows
                        // yields the 40 lines.
                        if (line == null || line.Contains("~A"))
                            break;
                        writer.WriteLine(line);
                    }
                    writer.Flush();
                }
                // Rewinds the stream for the caller. If an exception occurs, the stream keeps
                // whatever was written so far and no error is reported.
                stream.Seek(0, SeekOrigin.Begin);
            }
            catch (Exception)
            { }
        }

        public override bool Init()
        {
            // Clears results from an earlier Init so that reading again does not duplicate curves
            // or parameters.
            InitializeData();
            using (LasReader reader = new LasReader(this))
            {
                if (!reader.Run(Name, Encoding))
                    return false;
                // Runs only after a successful read and throws InvalidOperationException when no
                // curves were read, which Init passes on to its caller.
                SetDepthCurve();
            }

            return true;
        }
        
        public TALBERO.Reading.Templates.DataFileParameters ParametersSection
        {
            get { return parametersSection; }
        }
        
        public LasVersion Version { get; set; }

        /// <summary>
        /// Значение отсутствующих данных
        /// </summary>
        public double Null { get; set; }

        public TALBERO.Data.Depth? Step { get; set; }
        public TALBERO.Data.Depth? Stop { get; set; }
        public TALBERO.Data.Depth? Start { get; set; }
        
        public StringCollection OtherInformation
        {
            get { return otherInformation; }
        }


        /// <summary>
        /// Признак переноса на следующую строку длинных строк
        /// </summary>
        public bool Wrap { get; set; }
        /// <summary>
        /// Списки кривых
        /// </summary>
        public IList<LasCurve> Curves
        {
            get { return curves; }
        }

        public IList<LasParameter> GetParameters(LasSection section)
        {
            return parametersDictionary[section];
        }

        public LasCurve DepthCurve { get; set; }
        
        /// <summary>
        /// Определяет формат файла
        /// </summary>
        /// <param name="filePath">полное имя файла</param>
        /// <returns></returns>
        public static TALBERO.Reading.DataFormatDetection DetectFormat(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                return TALBERO.Reading.DataFormatDetection.Unknown;
            //выделим расширение
            string ext = Path.GetExtension(filePath);
            // Path.GetExtension includes the dot, so ".LAS" becomes "LAS"; the compare below
            // ignores case.
            if (ext.Length > 1)
                ext = ext.Substring(1);
            //если пользователь подсказывает расширение которое вызывает подозрение давайте решим этот вопрос
            //проверка по формату не работает(нету любимых секций)у некоторых файлов с расширением LAS рассметренных на сайте
            bool hasLasExtension = 0 == string.Compare(ext, "las", true);
            StreamReader reader = null;
            try
            {
                reader = new StreamReader(filePath, System.Text.Encoding.ASCII);
                //проверяем каждую строку и определяем формат
                string line;
                // Only the first line not starting with # decides. A section marker (~V, ~W, ~C,
                // ~P, ~O or ~A) gives SecondTargetProvider with a las extension and TargetProvider
                // otherwise, so data.las starting with ~Version gives SecondTargetProvider. Any
                // other first line gives Unknown.
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.StartsWith("#"))// Игнорируем комментарии
                        continue;

                    //Определим является ли строка строкой с именем секции, только что данные любимые секции
                    bool isSectionLine = line.StartsWith("~V") || line.StartsWith("~W") || line.StartsWith("~C") ||
                        line.StartsWith("~P") || line.StartsWith("~O") || line.StartsWith("~A");

                    if (hasLasExtension && isSectionLine) //Если имя файла в нашем формате отсотрите стоп файл
                        return TALBERO.Reading.DataFormatDetection.SecondTargetProvider;

                    if (isSectionLine)
                        return TALBERO.Reading.DataFormatDetection.TargetProvider;

                    //Определить формат мы так и не смогли это говорит о том что файл нету секций он точно новый формат
                    return TALBERO.Reading.DataFormatDetection.Unknown;
                }
            }
            catch (Exception)
            {
                // A file that cannot be opened or read counts as Unknown instead of raising.
                return TALBERO.Reading.DataFormatDetection.Unknown; //проблемы с файлом не нашей системы
            }
            finally
            {
                if (reader != null)
                    ((IDisposable)reader).Dispose();
            }
            //непонятно что это мы тоже понять не можем файл то вроде обычный а данных не нашли
            return TALBERO.Reading.DataFormatDetection.Unknown;
        }

        public void Write(string fileName)
        {
            // Validation runs first, so LasWriter is never reached when the interval is missing,
            // there are no curves, or the curves differ in length.
            CheckData();
            using (LasWriter writer = new LasWriter(this))
                writer.Save(fileName, Encoding);
        }

        internal void AddParameter(LasSection lasSection, LasParameter parameter)
        {
            var parameters = parametersDictionary[lasSection] as List<LasParameter>;
            parameters.Add(parameter);
        }

        private void CheckData()
        {
            if (Start == null) 
                throw new InvalidOperationException(LasResource.StartNotSet);

            if (Stop == null)
                throw new InvalidOperationException(LasResource.StopNotSet);

            if (Step == null)
                throw new InvalidOperationException(LasResource.StepNotSet);

            if (Curves.Count == 0)
                throw new InvalidOperationException(LasResource.NotDataForWrite);

            int count;
            // Each curve from the second onward is compared with the first; DEPT with 500 samples
            // and GR with 498 raises InvalidCurveSize naming GR, 498 and 500.
            for (count = 1; count < Curves.Count; count++)
            {
                if (Curves[count].Data.Length != Curves.First().Data.Length)
                {
                    string message = string.Format(System.Globalization.CultureInfo.CurrentCulture, LasResource.InvalidCurveSize, 
                        Curves[count].Description.Mnemonics, Curves[count].Data.Length, Curves.First().Data.Length);

                    throw new InvalidOperationException(message);
                }
            }
        }

        private void SetDepthCurve()
        {
            if (Curves.Count == 0)
                throw new InvalidOperationException("Curves.Count == 0");
           
            foreach (var c in Curves)
            {
                // The first curve whose mnemonic starts with DEPT in any case wins, so DEPT, DEPTH
                // and dept all qualify.
                if (c.Description.Mnemonics.StartsWith("DEPT", StringComparison.OrdinalIgnoreCase))
                {
                    DepthCurve = c;
                    return;
                }
            }

            // Without a DEPT curve the warning is always added. A usable interval (Start and Step
            // set, Step nonzero) leaves DepthCurve null so depths come from the interval;
            // otherwise the first curve is taken as depth.
            AddWarning(LasResource.DepthCurveNotFound);
            if (Step != null && Start != null && Step != TALBERO.Data.Depth.Zero)
                DepthCurve = null;
            else
                DepthCurve = Curves.First();
        }

        private void InitializeData()
        {
            // Lists are cleared, not replaced, so every section key stays present.
            foreach (var kvp in parametersDictionary)
                kvp.Value.Clear();

            otherInformation.Clear();
            curves.Clear();            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                parametersDictionary.Clear();
                otherInformation.Clear();
                if (curves != null)
                {
                    // Each curve's sample array is dropped so it can be released even while the
                    // LasCurve itself is still referenced.
                    foreach (var c in curves)
                        c.Data = null;
                    curves.Clear();
                    curves = null;
                }
            }
            
            base.Dispose(disposing);
        }
                

    }
}
