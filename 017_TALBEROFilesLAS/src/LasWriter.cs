/*
 * Serializes a LasFile into LAS text, opening one StreamWriter in Save and passing it through the
 * section writers in a fixed order: version, well, parameters, curves, then data. WriteParameter
 * formats every header line of the first four sections as mnemonic, dot, units, right-aligned
 * data, then " : " and the description, and the column headers are written through it too. The
 * data section uses the first curve as the depth column and writes one row per element of that
 * curve's Data array, on one line or across several lines depending on Wrap. The stream is shared
 * state: it is non-null only while Save runs, or after Save was interrupted, in which case Dispose
 * closes it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace TALBERO.Files.LAS
{
    /// <summary>
    /// Выполняет запись файла <see cref="LasFile"/>.
    /// </summary>
    internal class LasWriter : IDisposable
    {
        #region fields

        /// <summary>
        /// Длина параметра.
        /// </summary>
        private const int parameterLength = 50;

        /// <summary>
        /// Длина данных кривой каротажа.
        /// </summary>
        private const int curveDataLength = 10;

        /// <summary>
        /// Файл, который сохраняется.
        /// </summary>
        private readonly LasFile lasFile;

        /// <summary>
        /// Поток записи.
        /// </summary>
        private StreamWriter stream;

        /// <summary>
        /// Истина, если ресурсы были освобождены.
        /// </summary>
        private bool disposed;

        #endregion

        #region constructor LasWriter(LasFile file)

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="LasWriter"/>.
        /// </summary>
        /// <param name="lasFile">
        /// Объект, который необходимо сохранить.
        /// </param>
        internal LasWriter(LasFile lasFile)
        {
            // The file is only stored here; nothing is read from it until Save.
            this.lasFile = lasFile;
        }

        #endregion

        #region internal void Save(filePath, encoding)

        /// <summary>
        /// Сохраняет.
        /// </summary>
        /// <param name="fileName">
        /// Путь к файлу.
        /// </param>
        /// <param name="encoding">
        /// Кодировка текста в файле.
        /// </param>
        internal void Save(string fileName, Encoding encoding)
        {
            // Passing false for append means an existing file is overwritten, not extended.
            stream = new StreamWriter(fileName, false, encoding);

            // Each section writer assumes the stream is already open, and section order matters:
            // the data rows must come last because everything after the ~A line is read back as
            // numbers.
            this.WriteVersion();
            this.WriteWell();
            this.WriteParameters();
            this.WriteCurves();
            this.WriteData();

            //сохранение файла
            stream.Flush();
            // Clearing the field marks the writer as finished so Dispose does not close it again;
            // if a section writer throws before this point, the open stream is left for Dispose.
            stream.Close();
            stream = null;
        }

        #endregion

        #region private void WriteData()

        /// <summary>
        /// Записывает фактические значения кривых каротажа.
        /// </summary>
        private void WriteData()
        {
            //заголовок данных каротажа
            string sHeader = "~A ";
            // Column titles follow "~A " only on non-wrapped output, each mnemonic cut to 8
            // characters and padded to 10, for example "DEPT" becomes "DEPT      ".
            if (!lasFile.Wrap)
            {
                foreach (LasCurve curve in lasFile.Curves)
                {
                    string sName = curve.Description.Mnemonics.Substring(
                        0, Math.Min(8, curve.Description.Mnemonics.Length));
                    sName = sName.PadRight(curveDataLength);
                    sHeader += sName;
                }
            }
            stream.WriteLine(sHeader);

            //сохранение данных каротажа
            if (lasFile.Curves.Count == 0)
                return;

            //индекс глубины определяется по первой кривой
            int depthIndex;
            // The row count comes from the first curve alone, and WriteDataBlock reads every other
            // curve at the same index.
            for (depthIndex = 0; depthIndex < lasFile.Curves.First().Data.Length; depthIndex++)
            {
                this.WriteDataBlock(depthIndex);
            }
        }

        #endregion

        #region private void WriteDataBlock()

        /// <summary>
        /// Записывает строку фактических значений кривых каротажа, расположенных по глубине в каждом столбце.
        /// </summary>
        /// <param name="i">
        /// Индекс глубины блока данных.
        /// </param>
        private void WriteDataBlock(int i)
        {
            string dataLine;

            // глубина может быть не определена, в этом случае она заменяется значением Null
            double d = lasFile.Curves.First().Data[i];
            // A missing depth is written as the file's Null value, for example -999.25, so the row
            // still has a leading depth field.
            if (!double.IsNaN(d))
            {
                // F4 always gives four decimals, for example 1500.25 becomes "1500.2500".
                dataLine = d.ToString("F4", CultureInfo.InvariantCulture);
            }
            else
            {
                dataLine = lasFile.Null.ToString(CultureInfo.InvariantCulture);
            }

            //индекс числа данных в одной строке
            int pointsCount = 1;
            // In wrapped mode the depth stands alone on its own line and the value counter
            // restarts at zero, so the curve values that follow are grouped up to 8 per line.
            if (lasFile.Wrap)
            {
                stream.WriteLine(dataLine);
                dataLine = "";
                pointsCount = 0;
            }


            int networkIndex;
            for (networkIndex = 1; networkIndex < lasFile.Curves.Count; networkIndex++)
            {
                dataLine += " ";
                // Padding to 10 times the count of values already on the line keeps short fields
                // aligned to 10-character columns: "1500.2500" plus a space is 10 characters, so
                // the next value starts at column 10. A longer field is not cut, and only the
                // single space separates it from the next value.
                dataLine = dataLine.PadRight(curveDataLength * pointsCount);
                // NaN, which the reader produces for Null and unparsable values, is written back
                // as the Null value.
                if (double.IsNaN(lasFile.Curves[networkIndex].Data[i]))
                {
                    double dNullValue = lasFile.Null;
                    dataLine += dNullValue.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    double dValue = lasFile.Curves[networkIndex].Data[i];
                    dataLine += dValue.ToString("F4", CultureInfo.InvariantCulture);
                }

                //при перескоке по строкам добавляем число данных
                pointsCount++;

                //если включена возможность перескока
                if (lasFile.Wrap && pointsCount == 8)
                {
                    // With 20 curves and wrap on, a depth produces a depth line and then 19 values
                    // split into lines of 8, 8 and 3.
                    stream.WriteLine(dataLine);
                    dataLine = "";
                    pointsCount = 0;
                }
            }

            // Without wrap the count is at least 1, so the row is always written. With wrap, a
            // zero count means the last line was already flushed, for example when there is
            // exactly one curve.
            if (pointsCount > 0)
                stream.WriteLine(dataLine);
        }

        #endregion

        #region private void WriteCurves()

        /// <summary>
        /// Записывает раздел кривых каротажа.
        /// </summary>
        private void WriteCurves()
        {
            stream.WriteLine("~CURVES INFORMATION");            
            // The leading # makes the reader's IsComment skip this column-title line, even though
            // it is laid out like a parameter.
            LasParameter header = new LasParameter("#MNEM");
            header.Data = "API CODE";
            header.Units = "UNIT";
            header.Description = "CURVES DESCRIPTION";
            this.WriteParameter(header);
            stream.WriteLine("#---------                 ------------                 -------------------------");

            foreach (LasCurve curve in lasFile.Curves)
            {
                this.WriteParameter(curve.Description);
            }
        }

        #endregion

        #region private void WriteParameters()

        /// <summary>
        /// Записывает параметры исследования.
        /// </summary>
        private void WriteParameters()
        {
            stream.WriteLine("~PARAMETER INFORMATION");
            this.WriteSectionComment();
            // Parameters are taken from the Parameter section of the file in the order
            // GetParameters returns them.
            foreach (LasParameter p in lasFile.GetParameters(LasSection.Parameter))
            {
                this.WriteParameter(p);
            }
        }

        #endregion

        #region private void WriteSectionComment()

        /// <summary>
        /// Записывает заголовок параметров.
        /// </summary>
        private void WriteSectionComment()
        {
            // Like the curve header, this title row starts with # so it is ignored on reading.
            LasParameter global = new LasParameter("#MNEM");
            global.Data = "DATA";
            global.Units = "UNIT";
            global.Description = "DESCRIPTION";
            this.WriteParameter(global);
            stream.WriteLine("#---------                 ------------                 -------------------------");
        }

        #endregion

        #region private void WriteWell()

        /// <summary>
        /// Записывает параметры скважины.
        /// </summary>
        private void WriteWell()
        {
            stream.WriteLine("~WELL INFORMATION");
            this.WriteSectionComment();

            // The reader keeps only the first STRT, STOP, STEP and NULL it meets, so these lines,
            // built from the file's properties and written first, win over any same-named entries
            // in the stored well list written after them.
            this.WriteStart();
            this.WriteStop();
            this.WriteStep();
            this.WriteNull();

            foreach (LasParameter p in lasFile.GetParameters(LasSection.Well))
            {
                this.WriteParameter(p);
            }
        }

        #endregion

        #region private void WriteNull()

        /// <summary>
        /// Записывает параметр Null исследования.
        /// </summary>
        private void WriteNull()
        {
            LasParameter global = new LasParameter("NULL");
            // The default invariant format is used here, the same format used for Null
            // placeholders in the data rows, so the value the reader compares against matches the
            // written data exactly.
            global.Data = lasFile.Null.ToString(CultureInfo.InvariantCulture);
            global.Description = "NULL VALUE";
            this.WriteParameter(global);
        }

        #endregion

        #region private void WriteStep()

        /// <summary>
        /// Записывает параметр шага исследования.
        /// </summary>
        private void WriteStep()
        {
            // STEP is written only when set, and its unit column is always "M" whatever unit the
            // Depth was read with.
            if (lasFile.Step != null)
            {
                LasParameter global = new LasParameter("STEP");
                global.Data = lasFile.Step.Value.ToString("F4", CultureInfo.InvariantCulture);
                global.Units = "M";
                global.Description = "STEP";
                this.WriteParameter(global);
            }
        }

        #endregion

        #region private void WriteStop()

        /// <summary>
        /// Записывает параметр окончания исследования.
        /// </summary>
        private void WriteStop()
        {
            // Same pattern as STEP: skipped when Stop is null, formatted with F4, unit always "M".
            if (lasFile.Stop != null)
            {
                LasParameter global = new LasParameter("STOP");
                global.Data = lasFile.Stop.Value.ToString("F4", CultureInfo.InvariantCulture);
                global.Units = "M";
                global.Description = "STOP DEPTH";
                this.WriteParameter(global);
            }
        }

        #endregion

        #region private void WriteStart()

        /// <summary>
        /// Записывает параметр старта исследования.
        /// </summary>
        private void WriteStart()
        {
            // Same pattern for the start depth under the mnemonic STRT.
            if (lasFile.Start != null)
            {
                LasParameter global = new LasParameter("STRT");
                global.Data = lasFile.Start.Value.ToString("F4", CultureInfo.InvariantCulture);
                global.Units = "M";
                global.Description = "START DEPTH";
                this.WriteParameter(global);
            }
        }

        #endregion

        #region private void WriteVersion()

        /// <summary>
        /// Записывает параметры версии исследования.
        /// </summary>
        private void WriteVersion()
        {
            stream.WriteLine("~VERSION INFORMATION");

            // создание параметра версии
            LasParameter version = new LasParameter("VERS");
            if (lasFile.Version == LasVersion.Version1_2)
            {
                // The reader marks a file as version 1.2 when the VERS data contains "1.2", and
                // "1.20" matches that check; any other version is written as "2.0".
                version.Data = "1.20";
            }
            else
            {
                version.Data = "2.0";
            }
            version.Description = "CWLS LOG ASCII STANDARD - VERSION " + version.Data;
            this.WriteParameter(version);

            // создание параметра wrap 
            LasParameter wrap = new LasParameter("WRAP");
            // The reader compares the WRAP data to "YES" exactly, so these two literals decide how
            // Wrap is read back.
            if (lasFile.Wrap)
            {
                wrap.Data = "YES";
                wrap.Description = "MULTIPLE LINES PER DEPTH STEP";
            }
            else
            {
                wrap.Data = "NO";
                wrap.Description = "ONE LINE PER DEPTH STEP";
            }
            this.WriteParameter(wrap);
        }

        #endregion

        #region private void WriteParameter(LasParameter parameter)

        /// <summary>
        /// Форматирует и записывает параметр.
        /// </summary>
        /// <param name="parameter">
        /// Параметр.
        /// </param>
        private void WriteParameter(LasParameter parameter)
        {
            // Spaces, dots and colons are replaced because the reader ends the mnemonic at the
            // first dot, or at a space when there is no dot, and starts the description at the
            // first colon.
            string sTemp = parameter.Mnemonics.Replace(' ', '_');
            sTemp = sTemp.Replace('.', '_');
            sTemp = sTemp.Replace(':', '_');
            var line = new StringBuilder(sTemp);
            line.Append(".");
            // Dots stay in the units, but spaces become underscores, because the reader ends the
            // units at the first space after the mnemonic's dot.
            sTemp = parameter.Units.Replace(' ', '_');
            sTemp = sTemp.Replace(':', '_');
            line.Append(sTemp);
            line.Append("  ");

            // The padding right-aligns the data so it ends at column 50. For example, "NULL.  " is
            // 7 characters and "-999.25" is 7, so 36 spaces are added. When the fields are already
            // longer, no padding is added.
            int pointsCount = parameterLength - line.Length;
            if (!String.IsNullOrEmpty(parameter.Data))
                pointsCount -= parameter.Data.Length;

            if (pointsCount > 0)
                line.Append(' ', pointsCount);

            // Colons in the data and description become underscores so that the " : " written
            // between them is the first colon after the dot, which is where the reader starts the
            // description.
            line.Append(parameter.Data.Replace(':', '_'));
            line.Append("  : ");
            line.Append(parameter.Description.Replace(':', '_'));

            stream.WriteLine(line.ToString());
        }

        #endregion

        #region destructors & IDispose

        /// <summary>
        /// Освобождает ресурсы.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Освобождает неуправляемые ресурсы.
        /// </summary>
        /// <param name="disposing">
        /// Параметр указывает на то осуществляется ли освобождение только
        /// неуправляемых ресурсов.
        /// </param>
        private void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls harmless. Closing here only happens when Save
            // did not reach its own Close.
            if (!this.disposed)
            {
                //освобождение неуправляемых ресурсов
                if (stream != null)
                {
                    stream.Close();
                    stream = null;
                }
            }

            disposed = true;
        }

        /// <summary>
        /// Deconstructs this instance.
        /// </summary>
        ~LasWriter()
        {
            this.Dispose(false);
        }

        #endregion
    }   
}
