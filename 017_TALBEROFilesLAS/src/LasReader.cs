using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TALBERO.Base.Units;
using TALBERO.Data;

namespace TALBERO.Files.LAS
{
    /// <summary>
    /// Выполняет загрузку <see cref="LasFile"/>.
    /// </summary>
    internal class LasReader : IDisposable
    {
        #region fields

        /// <summary>
        /// Маркер версии.
        /// </summary>
        private const string versionSection = "~V";

        /// <summary>
        /// Маркер секции скважины.
        /// </summary>
        private const string wellSection = "~W";

        /// <summary>
        /// Маркер секции кривых.
        /// </summary>
        private const string curveSection = "~C";

        /// <summary>
        /// Маркер секции данных.
        /// </summary>
        internal const string DataSection = "~A";

        /// <summary>
        /// Маркер секции определений.
        /// </summary>
        private const string otherSection = "~O";

        /// <summary>
        /// Маркер секции параметров.
        /// </summary>
        private const string parameterSection = "~P";

        /// <summary>
        /// Мнемоника 'wrap'.
        /// </summary>
        private const string wrap = "WRAP";

        /// <summary>
        /// 'yes' указывает на то что необходимы несколько строк данных.
        /// </summary>
        private const string wrapYes = "YES";

        /// <summary>
        /// Мнемоника 'версия'.
        /// </summary>
        private const string version = "VERS";

        /// <summary>
        /// Версия 1.2.
        /// </summary>
        private const string version1_2 = "1.2";

        /// <summary>
        /// Мнемоника 'Старт'.
        /// </summary>
        private const string startMnem = "STRT";

        /// <summary>
        /// Мнемоника 'Стоп'.
        /// </summary>
        private const string stopMnem = "STOP";

        /// <summary>
        /// Мнемоника 'Шаг'.
        /// </summary>
        private const string stepMnem = "STEP";

        /// <summary>
        /// Мнемоника 'Знач. пропуска'.
        /// </summary>
        private const string nullMnem = "NULL";

        /// <summary>
        /// Загружаемый файл.
        /// </summary>
        private LasFile lasFile;

        /// <summary>
        /// Истина, если ресурсы были освобождены.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Информация о версии файла (~VERSION).
        /// </summary>
        private readonly StringCollection versionBlock = new StringCollection();

        /// <summary>
        /// Информация о кривых каротажа (~CURVE INFORMATION).
        /// </summary>
        private readonly StringCollection curvesBlock = new StringCollection();

        /// <summary>
        /// Информация о значениях каротажа (~DATA).
        /// </summary>
        private readonly StringCollection dataBlock = new StringCollection();

        /// <summary>
        /// Информация о параметрах исследования (~PARAMETER INFORMATION).
        /// </summary>
        private readonly StringCollection parametersBlock = new StringCollection();

        /// <summary>
        /// Информация о скважине (~WELL INFORMATION).
        /// </summary>
        private readonly StringCollection wellBlock = new StringCollection();

        /// <summary>
        /// Иные параметры каротажа (~OTHER INFORMATION).
        /// </summary>
        private readonly StringCollection otherBlock = new StringCollection();

        #endregion

        #region constructor LasReader(LasFile file)

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="LasReader"/>.
        /// </summary>
        /// <param name="lasFile">
        /// Объект для загрузки.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// Параметр <paramref name="lasFile"/> равен <see langword="null"/>.
        /// </exception>
        internal LasReader(LasFile lasFile)
        {
            // All parsing writes into this instance and reports to its Logger, so it is required
            // from the start.
            if (lasFile == null)
                throw new ArgumentNullException("lasFile");

            this.lasFile = lasFile;
        }

        #endregion

        #region internal bool Run(filePath, encoding)

        /// <summary>
        /// Предоставляет выполнение операции загрузки данных из файла.
        /// </summary>
        /// <param name="filePath">
        /// Путь к файлу.
        /// </param>
        /// <param name="encoding">
        /// Системная кодировка текста.
        /// </param>
        /// <returns>
        /// <see langword="true"/> если операция выполнена успешно; иначе <see langword="false"/>.
        /// </returns>
        internal bool Run(string filePath, Encoding encoding)
        {
            //считываем текст файла
            string[] reading = File.ReadAllLines(filePath, encoding);
            // An empty file fails before any section is parsed. Exceptions from reading the file
            // itself reach the caller.
            if (reading == null || reading.Length == 0)
                return false;

            //разбираем файл на блоки строк для последующей обработки
            this.CreateSectionsBlocks(reading);

            // ParseVersion must run first because it sets lasFile.Version and Wrap. ParseParameter
            // relaxes its checks once Version is known, ParseWellInformation swaps fields for
            // version 1.2, and ParseData uses Wrap. The well section sets Null, which ParseData
            // uses to turn missing values into NaN. The results of these four calls are ignored;
            // only curve and data failures make Run return false.
            this.ParseVersion();
            this.ParseWellInformation();
            this.ParseParametersBlock();
            this.ParseOtherBlock();

            if (!this.ParseCurveDescription())
                return false;

            return this.ParseData();
        }

        #endregion

        #region private bool ParseData()

        /// <summary>
        /// Разбирает блок данных исследования.
        /// </summary>
        /// <returns>
        /// True, если данные получены.
        /// </returns>
        private bool ParseData()
        {
            //если описания кривых не были разобраны, то всё
            if (lasFile.Curves.Count == 0)
                return false;

            //если блока данных нет
            if (dataBlock.Count == 0)
            {
                this.AddLoggerError(LasResource.DataSectionNotFound);
                return false;
            }

            //получение хранилища для всех измерений
            var dataSet = new System.Collections.Generic.List<double>[lasFile.Curves.Count];
            // List j collects the values for Curves[j], in the order the curve lines appeared in
            // the file.
            for (int i = 0; i < lasFile.Curves.Count; i++)
            {
                dataSet[i] = new System.Collections.Generic.List<double>();
            }

            //загрузка данных каротажа
            if (lasFile.Wrap)
            {
                this.ParseWrapData(dataSet);
            }
            else
            {
                this.ParseNoWrapData(dataSet);
            }

            // Checking only the first list is enough: both data parsers add exactly one value to
            // every list per depth record, padding with NaN where needed, so all lists have the
            // same length.
            if (dataSet[0].Count == 0)
            {
                this.AddLoggerError(LasResource.DataNotFound);
                return false;
            }

            //сохраняем данные в файле
            for (int i = 0; i < lasFile.Curves.Count; i++)
            {
                lasFile.Curves[i].Data = dataSet[i].ToArray();
            }
            
            //успешно
            return true;
        }

        #endregion

        #region private void ParseNoWrapData(dataSet)

        /// <summary>
        /// Разбирает данные в формате NOWRAP.
        /// </summary>
        /// <param name="dataSet">
        /// Набор данных.
        /// </param>
        private void ParseNoWrapData(System.Collections.Generic.List<double>[] dataSet)
        {
            // Only the space character separates values, with runs of spaces collapsed. A
            // tab-separated line is read as a single token.
            char[] split = {' '};
            foreach (string str in dataBlock)
            {
                string[] strData = str.Split(split, StringSplitOptions.RemoveEmptyEntries);
                // A line with the wrong number of values is logged but still used. Extra values
                // are dropped and missing curves get NaN. Example: with 4 curves, a 3-value line
                // fills curves 0–2 and puts NaN in curve 3, while a 5-value line ignores its fifth
                // value.
                if (strData.Length != dataSet.Length)
                {
                    this.AddLoggerError(LasResource.DataCountNotEqualCurveCount + ":");
                    this.AddLoggerContent("'" + str + "'");
                }
                int iTemp = Math.Min(strData.Length, dataSet.Length);
                for (int j = 0; j < iTemp; j++)
                {
                    double d;
                    if (Double.TryParse(strData[j],
                                        NumberStyles.Float,
                                        CultureInfo.InvariantCulture,
                                        out d))
                    {
                        // The comparison is exact after parsing. With Null = -999.25, "-999.250"
                        // becomes NaN but "-999.2" is kept as a value.
                        if (d != lasFile.Null)
                            dataSet[j].Add(d);
                        else
                            dataSet[j].Add(Double.NaN);
                    }
                    else
                    {
                        this.AddLoggerError(String.Format(CultureInfo.CurrentCulture,
                                                               LasResource.IncorrectValue,
                                                               strData[j],
                                                               str));
                        // An unparseable token still takes its slot as NaN, so later columns stay
                        // aligned with their curves.
                        dataSet[j].Add(Double.NaN);
                    }
                }
                for (int j = iTemp; j < dataSet.Length; j++)
                {
                    dataSet[j].Add(Double.NaN);
                }
            }
        }

        #endregion

        #region private void ParseWrapData(dataSet)

        /// <summary>
        /// Разбирает данные в формате WRAP.
        /// </summary>
        /// <param name="dataSet">
        /// Набор данных.
        /// </param>
        private void ParseWrapData(System.Collections.Generic.List<double>[] dataSet)
        {
            // In WRAP mode one depth record spans several lines. iIndex is the curve index where
            // the next line's values start, and 0 means a new record begins.
            char[] split = {' '};
            int iIndex = 0;
            foreach (string str in dataBlock)
            {
                string[] strData = str.Split(split, StringSplitOptions.RemoveEmptyEntries);
                // Values beyond the last curve are dropped, and the record is closed. Example:
                // with 5 curves, iIndex 3 and a 4-value line, curves 3 and 4 are filled, two
                // values are discarded, and the next line starts a new record.
                if (strData.Length + iIndex > dataSet.Length)
                {
                    this.AddLoggerError(LasResource.DataCountMoreThanCurveCount + ":");
                    this.AddLoggerContent("'" + str + "'");
                }
                int iTemp = Math.Min(strData.Length + iIndex, dataSet.Length);
                for (int j = iIndex; j < iTemp; j++)
                {
                    double d;
                    if (Double.TryParse(strData[j - iIndex],
                                        NumberStyles.Float,
                                        CultureInfo.InvariantCulture,
                                        out d))
                    {
                        if (d != lasFile.Null)
                            dataSet[j].Add(d);
                        else
                            dataSet[j].Add(Double.NaN);
                    }
                    else
                    {
                        this.AddLoggerError(String.Format(CultureInfo.CurrentCulture,
                                                               LasResource.IncorrectValue,
                                                               strData[j - iIndex],
                                                               str));
                        dataSet[j].Add(Double.NaN);
                    }
                }
                // Exactly filling the last curve also closes the record. Otherwise the next line
                // continues at iTemp.
                if (strData.Length + iIndex >= dataSet.Length)
                {
                    iIndex = 0;
                }
                else
                {
                    iIndex = iTemp;
                }
            }
            // A record still open at the end of the block is padded with NaN, so every curve ends
            // with the same count.
            if (iIndex != 0)
            {
                this.AddLoggerError(LasResource.AbortDataBlock);

                for (int j = iIndex; j < dataSet.Length; j++)
                {
                    dataSet[j].Add(Double.NaN);
                }
            }
        }

        #endregion

        #region private void ParseCurveDescription()

        /// <summary>
        /// Разбирает блок описаний кривых.
        /// </summary>
        /// <returns>
        /// True, если описания определены.
        /// </returns>
        private bool ParseCurveDescription()
        {
            if (curvesBlock.Count == 0)
            {
                this.AddLoggerError(LasResource.CurvesSectionNotFound);
                return false;
            }

            //определение описаний параметров в кривых каротажа
            foreach (string s in curvesBlock)
            {
                LasParameter parameter = this.ParseParameter(s);
                if (parameter != null)
                {
                    // Curves are added in file order, and that order defines which data column
                    // belongs to which curve.
                    lasFile.Curves.Add(new LasCurve(parameter));
                }
                else
                {
                    //строка неверного формата пропускается,
                    //сообщение выводится для справки
                    string sParseWarning = LasResource.IncorrectStringFormat + " "
                                           + LasResource.InSection
                                           + "~Curve Information : '" + s + "'";
                    this.AddLoggerWarning(sParseWarning);
                }
            }

            //если нет описаний параметров, ошибка
            if (lasFile.Curves.Count == 0)
            {
                this.AddLoggerError(LasResource.CurvesAbsent);
                return false;
            }
            return lasFile.Curves.Count > 0;
        }

        #endregion

        #region private void ParseOtherBlock()

        /// <summary>
        /// Разбирает блок параметров других исследований.
        /// </summary>
        /// <returns>
        /// True, если данные получены.
        /// </returns>
        private bool ParseOtherBlock()
        {
            // Other-section lines are copied as raw text without any parsing.
            if (otherBlock.Count == 0) // На тот случай, если блоков параметров нет.
                return false;

            var copy = new string[otherBlock.Count];
            otherBlock.CopyTo(copy, 0);
            lasFile.OtherInformation.AddRange(copy);
            return true;
        }

        #endregion

        #region private void ParseParametersBlock()

        /// <summary>
        /// Разбирает блок параметров.
        /// </summary>
        /// <returns>
        /// True, если данные получены.
        /// </returns>
        private bool ParseParametersBlock()
        {
            //разбираем информацию о разных параметрах исследования
            foreach (string s in parametersBlock)
            {
                LasParameter parameter = this.ParseParameter(s);
                if (parameter != null)
                {
                    lasFile.AddParameter(LasSection.Parameter, parameter);
                }
                else
                {
                    string sWarnText = LasResource.IncorrectStringFormat + " "
                                       + LasResource.InSection
                                       + "~Parameters: '" + s + "'";
                    this.AddLoggerWarning(sWarnText);
                }
            }

            // The result is true whenever the block has lines, even if every line was rejected.
            return parametersBlock.Count > 0;
        }

        #endregion

        #region private void ParseWellInformation()

        /// <summary>
        /// Разбирает секцию скважины.
        /// </summary>
        /// <returns>
        /// True, если данные получены.
        /// </returns>
        private bool ParseWellInformation()
        {
            // A missing well section is only a warning. Start, Stop, Step and Null then keep
            // whatever values lasFile already holds.
            if (wellBlock.Count == 0)
            {
                this.AddLoggerWarning(LasResource.WellSectionNotFound);
                return false;
            }

            //указывает на то, что мнемоники не используются несколько раз
            bool isStartDefined = false;
            bool isStopDefined = false;
            bool isStepDefined = false;
            bool isNullDefined = false;
            // Only the first STRT/STOP/STEP/NULL that parses is used. A value that fails to parse
            // leaves its flag false, so a later line can still supply it. A repeat after a valid
            // value falls through to the branches below. Every line that parses, the four special
            // mnemonics included, is stored as a well parameter.
            foreach (string wellParameterString in wellBlock)
            {
                LasParameter wellParameter = this.ParseParameter(wellParameterString);
                if (wellParameter == null)
                {
                    string sException = LasResource.IncorrectStringFormat + " "
                                        + LasResource.InSection
                                        + "~Well Information: '" + wellParameterString + "'";
                    this.AddLoggerWarning(sException);
                    continue;
                }

                //анализируем начало первого сканирования
                if (!isStartDefined && wellParameter.Mnemonics.Equals(startMnem, StringComparison.OrdinalIgnoreCase))
                {
                    Depth depth = new Depth();

                    //определение начала сканирования
                    if (this.TryParseDepth(wellParameter, ref depth))
                    {
                        lasFile.Start = depth;
                        isStartDefined = true;
                    }
                    else
                    {
                        this.AddLoggerError(LasResource.StartValueIncorrect + ": '" + wellParameter.Data + "'");
                    }
                }
                    //анализируем конец сканирования
                else if (!isStopDefined && wellParameter.Mnemonics.Equals(stopMnem, StringComparison.OrdinalIgnoreCase))
                {
                    Depth depth = new Depth();

                    //определение конца сканирования
                    if (this.TryParseDepth(wellParameter, ref depth))
                    {
                        lasFile.Stop = depth;
                        isStopDefined = true;
                    }
                    else
                    {
                        this.AddLoggerError(LasResource.StopValueIncorrect + ": '" + wellParameter.Data + "'");
                    }
                }
                    //анализируем шаг сканирования
                else if (!isStepDefined && wellParameter.Mnemonics.Equals(stepMnem, StringComparison.OrdinalIgnoreCase))
                {
                    Depth depth = new Depth();

                    //определение шага сканирования
                    if (this.TryParseDepth(wellParameter, ref depth))
                    {
                        lasFile.Step = depth;
                        isStepDefined = true;
                    }
                    else
                    {
                        this.AddLoggerError(LasResource.StepValueIncorrect + ": '" + wellParameter.Data + "'");
                    }
                }
                    //анализируем мнемонику Null значения
                else if (!isNullDefined && wellParameter.Mnemonics.Equals(nullMnem, StringComparison.OrdinalIgnoreCase))
                {
                    //значение Null
                    double dNull;
                    // Invariant culture is used, so a comma decimal separator such as "-999,25"
                    // fails and is logged.
                    if (Double.TryParse(wellParameter.Data,
                                        NumberStyles.Float,
                                        CultureInfo.InvariantCulture,
                                        out dNull))
                    {
                        lasFile.Null = dNull;
                        isNullDefined = true;
                    }
                    else
                    {
                        this.AddLoggerError(LasResource.NullValueIncorrect + ": '" + wellParameter.Data + "'");
                    }
                }
                else if (lasFile.Version == LasVersion.Version1_2)
                {
                    // Для version 1.2 в wellParameter.Data лежит название площади, a wellParameter.Description номер скважины.
                    // Нужно их поменять местами.
                    string tmp = wellParameter.Data;
                    // This applies only to lines not taken by the four branches above, and only
                    // when ParseVersion has already set Version to 1.2.
                    wellParameter.Data = wellParameter.Description;
                    wellParameter.Description = tmp;
                }

                //сохраняем в файле
                lasFile.AddParameter(LasSection.Well, wellParameter);
            }

            //указывает на то, что мнемоника не найдена

            if (!isStartDefined)
            {
                this.AddLoggerWarning(LasResource.StartNotFound);
            }

            if (!isStopDefined)
            {
                this.AddLoggerWarning(LasResource.StopNotFound);
            }

            if (!isStepDefined)
            {
                this.AddLoggerWarning(LasResource.StepNotFound);
            }
            if (!isNullDefined)
            {
                this.AddLoggerWarning(LasResource.NullNotFound);
            }
            // Missing values here produce only warnings, and Run ignores this result.
            if (isStartDefined && isStopDefined && isStepDefined && isNullDefined)
                return true; //успешно
            return false;
        }

        #endregion

        #region private void TryParseDepth(LasParameter parameter, ref Depth depth)

        /// <summary>
        /// Выполняет определение значения параметра, относящегося к глубине.
        /// </summary>
        /// <param name="parameter">
        /// Параметр/мнемоника для анализа.
        /// </param>
        /// <param name="depth">
        /// Объект глубины.
        /// </param>
        /// <returns>
        /// Истина, если параметр корректный и глубина может быть определена.
        /// </returns>
        private bool TryParseDepth(LasParameter parameter, ref Depth depth)
        {
            // Depths use invariant-culture parsing. An unknown unit symbol falls back to meters
            // with a warning, so the depth is still accepted.
            double dStart;
            if (!Double.TryParse(parameter.Data,
                                 NumberStyles.Float,
                                 CultureInfo.InvariantCulture,
                                 out dStart))
                return false;

            //получение информации о единице измерения
            LengthUnit oLengthUnit = LengthUnits.GetUnitBySymbol(parameter.Units);
            if (oLengthUnit == null)
            {
                this.AddLoggerWarning(
                    String.Format(CultureInfo.CurrentCulture,
                                  LasResource.DepthUnitsNotFound,
                                  parameter.Units,
                                  parameter.Mnemonics));

                oLengthUnit = LengthUnits.Meter;
            }
            
            //создание объекта глубины
            depth.SetValue(dStart, oLengthUnit);

            //успешно
            return true;
        }

        #endregion

        #region private void CreateSectionsBlocks()

        /// <summary>
        /// Распределяет обменку.
        /// </summary>
        /// <param name="readingStrings">
        /// Строки обменки.
        /// </param>
        private void CreateSectionsBlocks(string[] readingStrings)
        {
            // ссылка на секцию для загрузки обменки
            StringCollection section = null;

            // Lines are trimmed first. Blank lines, lines starting with '#', and lines before the
            // first recognised section header are dropped.
            foreach (string s in readingStrings)
            {
                //удаление пустоты
                string sTemp = s.Trim();

                //пустая строка или комментарий
                if (string.IsNullOrEmpty(sTemp) || IsComment(sTemp))
                    continue;

                //если строка начинается с тильды - определение раздела
                if (IsSection(sTemp))
                {
                    section = this.GetSection(sTemp);
                    // If a section header appears again after its block already has lines, the
                    // lines under the repeated header are discarded and the first occurrence is
                    // kept. A repeat of a section that was empty is accepted. An unknown header
                    // also discards the lines that follow it.
                    if (section != null && section.Count != 0)
                    {
                        string sWarnText = LasResource.SectionExist + ":'" + sTemp + "'";
                        this.AddLoggerWarning(sWarnText);
                        section = null;
                    }
                }
                else if (section != null)
                {
                    //сохранение строки
                    section.Add(sTemp);
                }
            }
        }

        #endregion

        #region private StringCollection GetSection(string parseString)

        /// <summary>
        /// Определяет секцию к которой относится обменка.
        /// </summary>
        /// <param name="parseString">
        /// Мнемоника раздела.
        /// </param>
        /// <returns>
        /// Раздел обменки, если таковой существует, null в противном случае.
        /// </returns>
        private StringCollection GetSection(string parseString)
        {
            // The match is ordinal and case-sensitive on the prefix. "~VERSION INFORMATION" and
            // "~V" both match, while "~version" returns null.
            if (parseString.StartsWith(versionSection, StringComparison.Ordinal))
            {
                return this.versionBlock;
            }

            if (parseString.StartsWith(wellSection, StringComparison.Ordinal))
            {
                return this.wellBlock;
            }

            if (parseString.StartsWith(curveSection, StringComparison.Ordinal))
            {
                return this.curvesBlock;
            }

            if (parseString.StartsWith(parameterSection, StringComparison.Ordinal))
            {
                return this.parametersBlock;
            }

            if (parseString.StartsWith(otherSection, StringComparison.Ordinal))
            {
                return this.otherBlock;
            }

            // Data lines are stored unchanged, except that trimming, '#' skipping and '~' header
            // detection still apply.
            if (parseString.StartsWith(DataSection, StringComparison.Ordinal))
            {
                return this.dataBlock;
            }

            return null;
        }

        #endregion

        #region private static bool IsSection(string parseString)

        /// <summary>
        /// Указывает на то, что секция обменки определена.
        /// </summary>
        /// <param name="parseString">
        /// Строка обменки.
        /// </param>
        /// <returns>
        /// True, если начинается с тильды.
        /// </returns>
        private static bool IsSection(string parseString)
        {
            // Called on trimmed text, so indentation before '~' does not matter.
            return parseString.StartsWith("~", StringComparison.Ordinal);
        }

        #endregion

        #region private static bool IsComment(string parseString)

        /// <summary>
        /// Определяет комментарий.
        /// </summary>
        /// <param name="parseString">
        /// Строка.
        /// </param>
        /// <returns>
        /// True, если начинается с #.
        /// </returns>
        private static bool IsComment(string parseString)
        {
            // Called on trimmed text, so an indented '#' line is still a comment.
            return parseString.StartsWith("#", StringComparison.Ordinal);
        }

        #endregion

        #region private bool ParseVersion()

        /// <summary>
        /// Разбирает секцию версии.
        /// </summary>
        /// <returns>
        /// True, если данные получены.
        /// </returns>
        private bool ParseVersion()
        {
            if (versionBlock.Count == 0)
            {
                this.AddLoggerWarning(LasResource.VersionSectionNotFound);
                return false;
            }

            //указывает на то, что переменные не встречались несколько раз в обменке
            bool isWrapDefined = false;
            bool isVersionDefined = false;
            foreach (string sVersionParameter in versionBlock)
            {
                LasParameter parameter = this.ParseParameter(sVersionParameter);
                if (parameter == null)
                {
                    string sWarnText = LasResource.IncorrectStringFormat + " "
                                       + LasResource.InSection
                                       + "~Version Information: '" + sVersionParameter + "'";
                    this.AddLoggerWarning(sWarnText);
                }
                else
                {
                    lasFile.AddParameter(LasSection.Version, parameter);

                    //анализ мнемоники WRAP
                    if (!isWrapDefined && parameter.Mnemonics.Equals(wrap, StringComparison.OrdinalIgnoreCase))
                    {
                        // The static Equals compares the strings exactly, so only "YES" enables
                        // wrap. "yes" or "Yes" leaves Wrap false.
                        lasFile.Wrap = Equals(parameter.Data, wrapYes);
                        isWrapDefined = true;
                    }
                        //анализ мнемоники версии
                    else if (!isVersionDefined && parameter.Mnemonics.Equals(version, StringComparison.OrdinalIgnoreCase))
                    {
                        // This is a substring test: "1.2" and "1.20" both select version 1.2. Any
                        // other value leaves Version unchanged but still counts as found.
                        if (parameter.Data.IndexOf(version1_2, StringComparison.Ordinal) >= 0)
                        {
                            lasFile.Version = LasVersion.Version1_2;
                        }
                        isVersionDefined = true;
                    }
                }
            }

            //мнемоника Wrap не найдена
            if (!isWrapDefined)
            {
                this.AddLoggerWarning(LasResource.WrapNotFound);
            }
            // Информация о версии не найдена
            if (!isVersionDefined)
            {
                this.AddLoggerWarning(LasResource.VersionNotFound);
            }

            // The result is true only when both WRAP and VERS were found.
            if (isWrapDefined)
                return isVersionDefined;
            else
                return false;
        }

        #endregion

        #region private LasParameter ParseParameter(string str)

        /// <summary>
        /// Выполняет синтаксический разбор строки обменки, полученной из секции LAS файла.
        /// </summary>
        /// <param name="str">
        /// Строка обменки.
        /// </param>
        /// <returns>
        /// Созданный объект параметра, если значение корректно; иначе null.
        /// </returns>
        private LasParameter ParseParameter(string str)
        {
            // Указывает на то, что формат строки неверный
            bool isIncorrectFormat = false;

            //данные имени
            int indexOfDot = str.IndexOf('.');
            // Without a dot, the first space ends the mnemonic. This is flagged only while Version
            // is Unknown, which is the case for version-block lines parsed before VERS sets it.
            if (indexOfDot < 0)
            {
                if (lasFile.Version == LasVersion.Unknown)
                {
                    isIncorrectFormat = true;
                }
                indexOfDot = str.IndexOf(' ');
            }
            if (indexOfDot < 0)
            {
                isIncorrectFormat = true;
                // With neither a dot nor a space, the whole line is the mnemonic and nothing
                // follows it.
                indexOfDot = str.Length;
            }

            string mnemonic = str.Substring(0, indexOfDot).Trim();
            // An empty mnemonic, such as in a line starting with '.', is the only case that
            // returns null. Every other malformed line is returned with a warning.
            if (String.IsNullOrEmpty(mnemonic))
                return null;

            // Если версия файла не определена
            // Проверка по мнемонике: нет ли ':' или пробела
            if (lasFile.Version == LasVersion.Unknown)
            {
                if (mnemonic.Contains(':') || mnemonic.Contains(' '))
                {
                    isIncorrectFormat = true;
                }
            }

            var lasParameter = new LasParameter(mnemonic);
            // Expected layout is MNEM.UNITS DATA : DESCRIPTION. Example: "DEPT.M  1500.0 : DEPTH"
            // gives mnemonic "DEPT", units "M", data "1500.0", description "DEPTH".
            string sTemp = indexOfDot < str.Length ? str.Substring(indexOfDot + 1) : string.Empty;

            // Отделение описания
            int indexOfSplitter = sTemp.IndexOf(':');
            // The first ':' after the dot ends the data, so a colon can appear in the description
            // but never in the data.
            if (indexOfSplitter >= 0)
            {
                lasParameter.Description = sTemp.Substring(indexOfSplitter + 1).Trim();
                sTemp = sTemp.Substring(0, indexOfSplitter);
            }
            else if (lasFile.Version == LasVersion.Unknown) // Если описания нет и версия файла не определена
            {
                isIncorrectFormat = true;
            }

            // A space directly after the dot means there are no units, and all the remaining text
            // is data, as in "NULL. -999.25 : NULL".
            if (sTemp.IndexOf(' ') == 0)
            {
                lasParameter.Data = sTemp.Trim();
            }
            else
            {
                indexOfSplitter = sTemp.IndexOf(' ');
                if (indexOfSplitter >= 0)
                {
                    lasParameter.Units = sTemp.Substring(0, indexOfSplitter);
                    lasParameter.Data = sTemp.Substring(indexOfSplitter + 1).Trim();
                }
                else
                {
                    // Units with no following space have no data, so Data is left as the
                    // constructor set it.
                    lasParameter.Units = sTemp;
                }
            }

            // Если версия файла не определена
            // Проверка единиц измерения и данных на разделители
            if (lasFile.Version == LasVersion.Unknown)
            {
                if (lasParameter.Units.Contains('.') || lasParameter.Units.Contains(':'))
                {
                    isIncorrectFormat = true;
                }
                if (lasParameter.Data.Contains(':'))
                {
                    isIncorrectFormat = true;
                }
            }

            // An incorrect format only adds a warning. The parameter is still returned and used.
            if (isIncorrectFormat)
            {
                string sParseWarning = LasResource.IncorrectStringFormat + ": '" + str + "'";
                this.AddLoggerWarning(sParseWarning);
            }

            return lasParameter;
        }

        #endregion

        #region обработка логгера

        /// <summary>
        /// Передаёт сообщение предупреждения объекту регистрации.
        /// </summary>
        /// <param name="message">
        /// Текст сообщения предупреждения, которое записывается в объект регистрации.
        /// </param>
        private void AddLoggerWarning(string message)
        {
            // Without a Logger, messages are dropped and parsing continues unchanged.
            if (lasFile.Logger != null)
            {
                lasFile.Logger.AddWarning(message);
            }
        }

        /// <summary>
        /// Передаёт сообщение об ошибке объекту регистрации.
        /// </summary>
        /// <param name="message">
        /// Текст сообщения об ошибке, которое записывается в объект регистрации.
        /// </param>
        private void AddLoggerError(string message)
        {
            if (lasFile.Logger != null)
            {
                lasFile.Logger.AddError(message);
            }
        }

        /// <summary>
        /// Передаёт сообщение о содержании объекту регистрации.
        /// </summary>
        /// <param name="message">
        /// Текст сообщения о содержании, которое записывается в объект регистрации.
        /// </param>
        private void AddLoggerContent(string message)
        {
            if (lasFile.Logger != null)
            {
                lasFile.Logger.AddContent(message);
            }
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
            if (!this.disposed)
            {
                // Only the collected blocks are released. The finalizer path touches nothing else.
                if (disposing)
                {
                    //освобождение управляемых ресурсов
                    versionBlock.Clear();
                    curvesBlock.Clear();
                    dataBlock.Clear();
                    parametersBlock.Clear();
                    wellBlock.Clear();
                    otherBlock.Clear();
                }
            }

            disposed = true;
        }

        /// <summary>
        /// Deconstructs this instance.
        /// </summary>
        ~LasReader()
        {
            this.Dispose(false);
        }

        #endregion
    }
}
