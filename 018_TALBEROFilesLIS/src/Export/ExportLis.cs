/*
 * Writes the chosen depth channels to a binary LIS file. Each time the Canals property changes, a
 * handler rebuilds two lists: every channel with a name and units cut to four characters and with
 * duplicate names renumbered, and every wave-signal 2D channel with its own delay and sample
 * mnemonic pair. DoExport then writes, in this order, the file header, an information record with
 * the non-CONS parameter tables, an information record with the CONS table, the data
 * specification, and finally one frame per depth from the bottom up. The specification is built
 * from the per-channel list and the frames are built from Canals, so both must follow the same
 * channel order.
 */
namespace TALBERO.Files.LIS.Export {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using TALBERO.Base;
    using TALBERO.Base.Units;
    using TALBERO.Data;
    using TALBERO.Writing;

    /// <summary>
    /// Экспортер в формат LIS (LogInfo).
    /// </summary>
    public class ExportLis : ExportProcess {
        #region Constants
        const string delay = "delay";
        const string sample = "sample";
        /// <summary>
        /// Мнемоника для задержки по умолчанию.
        /// </summary>
        const string DefaultDelayMnemonics = "WD";
        /// <summary>
        /// Мнемоника для отсчетов по умолчанию.
        /// </summary>
        const string DefaultSampleMnemonics = "WS";
        /// <summary>
        /// Максимальная длина мнемоники.
        /// </summary>
        public const int MnemonicsMaxLength = 4;
        #region Таблица "CONS": тэги столбцов.
        /// <summary>
        /// Parameters whose Table equals this header go to the CONS record written by
        /// WriteInformationBlock, and every other table goes to the record written by
        /// WriteParametersInformationBlock.
        /// </summary>
        const string cons = "CONS";
        const string mnem = "MNEM";
        const string tuni = "TUNI";
        const string valu = "VALU";
        const string desc = "DESC";
        #endregion Таблица "CONS": тэги столбцов.
        #endregion Constants

        #region Fields
        /// <summary>
        /// Holds one entry per channel of Canals in the same order, and is rebuilt whenever Canals
        /// changes; WriteSpecification reads its mnemonics and units.
        /// </summary>
        readonly Collection<ExportLisCanal> exportLisCanals = new Collection<ExportLisCanal>();
        /// <summary>
        /// Holds one entry per Channel2D in Canals whose Kind is a WaveSignal, numbered from 1 in
        /// the order of Canals.
        /// </summary>
        readonly Collection<LisWaveSignalMnemonics> waveSignalMnemonics = new Collection<LisWaveSignalMnemonics>();
        #endregion Fields

        #region .ctor
        /// <summary>
        /// Создает новый экземпляр <see cref="ExportLis"/>.
        /// </summary>
        public ExportLis() : base(LISResources.ExportLis) {
            // Keeps both mnemonic lists in step with Canals, so they are ready before DoExport
            // reads them.
            base.PropertyChanged += OnPropertyChanged;
        }
        #endregion .ctor

        #region ExportProcess
        /// <summary>
        /// Фильтр файлов, поддерживаемых текущим экспортером.
        /// </summary>
        public override string Filter {
            get { return LISResources.FormatDescription + LisIdentifierResource.Filter; }
        }
        /// <summary>
        /// Предикат рабочих каналов.
        /// </summary>
        protected override Func<Channel, bool> Predicate {
            get {
                // Only Curve and Channel2D channels produce frame values.
                return (mlm) => {return mlm is Curve || mlm is Channel2D;};
            }
        }
        /// <summary>
        /// Выполняет экспорт.
        /// </summary>
        protected override void DoExport() {
            // FileMode.Create replaces any existing file, and disposing the writer closes the
            // stream even when cancellation throws.
            using (BinaryWriter writer = new BinaryWriter(File.Open(FileName, FileMode.Create))) {
                CurrentOperation = LISResources.DataWriting;
                // The step increments here match the fixed "+ 3" in EstimateMaxStepsCount: one
                // after the header, one after both information blocks and one after the
                // specification, then one per frame.
                WriteHeader(writer);
                IncrementStep();
                WriteParametersInformationBlock(writer);
                WriteInformationBlock(writer);
                IncrementStep();
                using (LRSpecification specification = new LRSpecification()) {
                    WriteSpecification(writer, specification);
                    IncrementStep();

                    // When StepByData is true, frames follow the depth samples of the first
                    // channel; otherwise frames are resampled on a fixed Step grid.
                    if (StepByData) {
                        WriteData(writer, specification);
                    } else {
                        WriteDataByStep(writer, specification);
                    }
                }
            }
        }
        /// <summary>
        /// Возвращает оценочное количество шагов.
        /// </summary>
        /// <returns>Приблизительное количество шагов.</returns>
        protected override int EstimateMaxStepsCount() {
            // One step per depth point of the interval, plus the three fixed steps taken before
            // the frames. For example, a length of 10 with a Step of 0.5 gives 20 + 1 = 21 frames,
            // so the method returns 24.
            int roundSteps = Convert.ToInt32(DepthInterval.Length / Step) + 1;
            return roundSteps + 3;
        }
        #endregion

        #region Properties.Internal
        internal IList<ExportLisCanal> ExportLisCanals {
            get { return exportLisCanals; }
        }
        internal ICollection<LisWaveSignalMnemonics> WaveSignalMnemonics {
            get { return waveSignalMnemonics; }
        }
        #endregion Properties.Internal

        #region Functions.Private
        /// <summary>
        /// Вызывается при изменении свойств.
        /// </summary>
        /// <param name="sender">Источник.</param>
        /// <param name="e">Параметры.</param>
        void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Only a change to Canals rebuilds the lists; other property changes are ignored.
            if (e.PropertyName == PropertyExpression.GetName(()=>Canals)) {
                // FillExportLisCanals must run first, because WriteInformationBlock later finds
                // each wave channel's export mnemonic in ExportLisCanals.
                FillExportLisCanals();
                FillWaveSignalMnemonics();
            }
        }
        /// <summary>
        /// Заполняет <see cref="WaveSignalMnemonics"/>.
        /// </summary>
        void FillWaveSignalMnemonics() {
            waveSignalMnemonics.Clear();

            IEnumerable<Channel2D> kind2Ds = Canals.OfType<Channel2D>();
            // The counter goes up only for wave-signal channels, so 2D channels of other kinds
            // leave no gaps in the numbering.
            int number = 1;
            foreach (Channel2D kind2D in kind2Ds) {
                WaveSignal kind = kind2D.Kind as WaveSignal;
                if (kind != null) {
                    // The number is written in hexadecimal: the 1st channel gets "WD1", the 10th
                    // gets "WDA" and the 16th gets "WD10"; up to 255 ("FF") the mnemonic stays
                    // within four characters.
                    string delay = DefaultDelayMnemonics + number.ToString("X", CultureInfo.InvariantCulture);
                    string sample = DefaultSampleMnemonics + number.ToString("X", CultureInfo.InvariantCulture);

                    waveSignalMnemonics.Add(new LisWaveSignalMnemonics(kind2D, delay, sample));
                    number++;
                }
            }
        }
        /// <summary>
        /// Заполняет коллекцию экспортируемых каналов.
        /// </summary>
        void FillExportLisCanals() {
            exportLisCanals.Clear();
            foreach (Channel canal in Canals) {
                // A channel name longer than four characters is cut, so "GR_CAL" becomes "GR_C";
                // cutting can make distinct names equal, and CorrectDuplicateMnemonics resolves
                // that afterwards.
                string mnemonics = canal.Name;
                if (mnemonics.Length > MnemonicsMaxLength) {
                    mnemonics = mnemonics.Substring(0, MnemonicsMaxLength);
                }
                // Units are cut to the same four-character limit.
                string units = canal.Units;
                if (units.Length > MnemonicsMaxLength) {
                    units = units.Substring(0, MnemonicsMaxLength);
                }

                exportLisCanals.Add(new ExportLisCanal(canal, mnemonics, units));
            }

            // Runs only after every channel has been added, so duplicates are checked against the
            // full list.
            CorrectDuplicateMnemonics();
        }
        /// <summary>
        ///  Корректирует задвоенные мнемоники, если существуют.
        /// </summary>
        void CorrectDuplicateMnemonics() {
            // Once one channel's mnemonic is found duplicated, every channel sharing it is renamed
            // at once, so later channels with the same old mnemonic no longer count as duplicates.
            foreach (ExportLisCanal exportLisCanal in ExportLisCanals) {
                if (IsDuplicateMnemonics(exportLisCanal.Mnemonics)) {
                    CorrectMnemonics(exportLisCanal.Mnemonics);
                }
            }
        }
        /// <summary>
        /// Корректирует дубликаты мнемоники.
        /// </summary>
        /// <param name="duplicateMnemonics">Мнемоника, которая дублируется.</param>
        void CorrectMnemonics(string duplicateMnemonics) {
            // Where is lazy, so the filter is applied as the loop runs; renaming the current
            // channel does not affect channels still to be visited, which keep the old mnemonic.
            // The first holder is renamed too, not only the later ones.
            IEnumerable<ExportLisCanal> duplicates = ExportLisCanals.Where(lisCanal => lisCanal.Mnemonics == duplicateMnemonics);

            // Example: two channels both named "GR" become "GR1" and "GR2". If "GR1" already
            // belonged to a third channel, the first "GR" would get "GR2" and the second would get
            // "GR3".
            int number = 1;
            foreach (ExportLisCanal exportLisCanal in duplicates) {
                string newMnemonics = CreateNewMnemonics(duplicateMnemonics, number);
                // An empty result means no prefix fits next to the number, and the remaining
                // duplicates keep their old mnemonic. This also covers an empty original mnemonic,
                // which gets no prefix at all.
                if (string.IsNullOrEmpty(newMnemonics)) { return; }
                // Skips numbers whose candidate mnemonic is already used by any channel, so a
                // rename never creates a new clash.
                while (ExportLisCanals.Any(exportLisCanal1 => exportLisCanal1.Mnemonics == newMnemonics)) {
                    number++;
                    newMnemonics = CreateNewMnemonics(duplicateMnemonics, number);
                    if (string.IsNullOrEmpty(newMnemonics)) { return; }
                }
                // Полученную мнемонику присваиваем каналу.
                exportLisCanal.Mnemonics = newMnemonics;
                // Moves past the number just used, so the next duplicate starts its search from a
                // fresh candidate.
                number++;
            }
        }
        /// <summary>
        /// Формирует новую мнемонику.
        /// </summary>
        /// <param name="duplicateMnemonics">Мнемоника для корректировки.</param>
        /// <param name="number">Номер.</param>
        /// <returns>Новая мнемоника.</returns>
        static string CreateNewMnemonics(string duplicateMnemonics, int number) {
            // Keeps as many leading characters as fit in four after the hexadecimal number. For
            // example, "GR" with number 1 keeps min(3, 2) = 2 characters and gives "GR1", while
            // "DEPT" with number 26 ("1A") keeps 2 characters and gives "DE1A".
            string numberString = number.ToString("X", CultureInfo.InvariantCulture);
            int countChars = MnemonicsMaxLength - numberString.Length;
            countChars = countChars < duplicateMnemonics.Length ? countChars : duplicateMnemonics.Length;
            // Once the number alone needs four hex digits (4096 and up) no prefix fits, and the
            // empty string tells CorrectMnemonics to stop.
            if (countChars <= 0) { return string.Empty; }
            return duplicateMnemonics.Substring(0, countChars) + numberString;
        }
        /// <summary>
        /// Вычисляет, является ли данная мнемоника дубликатом.
        /// </summary>
        /// <param name="mnemonics">Вычисляемая мнемоника.</param>
        /// <returns>true если мнемоника есть дубликат.</returns>
        bool IsDuplicateMnemonics(string mnemonics) {
            // A mnemonic counts as a duplicate only if more than one channel holds it.
            return ExportLisCanals.Count(lisCanal => lisCanal.Mnemonics == mnemonics) > 1;
        }

        /// <summary>
        /// Записывает данные по шагу.
        /// </summary>
        /// <param name="writer">Бинарный райтер.</param>
        /// <param name="specification">Геофизическая спецификация.</param>
        void WriteDataByStep(BinaryWriter writer, LRSpecification specification) {
            // Frames run from Bottom up to Top, Step apart, and the top is included when it falls
            // on the grid. For example, Bottom 100, Top 99 and Step 0.5 give frames at 100, 99.5
            // and 99.
            Depth depth = DepthInterval.Bottom;
            IList<Double[]> array = new List<double[]>();
            while (depth >= DepthInterval.Top) {
                // Each frame holds one array per channel in Canals order, matching the order of
                // the DataSpecs: a 2D channel gives its nearest sample row, and a curve gives one
                // interpolated value.
                foreach (Channel canal in Canals) {
                    if (canal is Channel2D) {
                        array.Add(((Channel2D) canal).GetNearestValuesAtDepth(depth));
                    } else if (canal is Curve) {
                        array.Add(new []{((Curve) canal).GetInterpolateValueAtDepth(depth)});
                    }
                }
                specification.WriteData(writer, depth, array);
                // The list is reused, so it is cleared after each frame is written.
                array.Clear();
                depth = depth - Step;
                // Cancellation is checked after each complete frame, so the file ends on a frame
                // boundary before the exception leaves DoExport.
                if (IsCanceled) { NotificationProcess.RaiseCancelException(); }
                IncrementStep();
            }
        }
        /// <summary>
        /// Записывает данные.
        /// </summary>
        /// <param name="writer">Бинарный райтер.</param>
        /// <param name="specification">Геофизическая спецификация.</param>
        void WriteData(BinaryWriter writer, LRSpecification specification) {
            // Every channel is read at the index of the first channel's depth set, so all channels
            // must share that indexing. First throws InvalidOperationException when Canals is
            // empty.
            DepthCollection depthSet = Canals.First().DepthSet;
            int topIndex = depthSet.FindNearestDepthIndex(DepthInterval.Top);
            int bottomIndex = depthSet.FindNearestDepthIndex(DepthInterval.Bottom);
			IList<Double[]> array = new List<double[]>();
            // Walks the indices from bottomIndex down to topIndex, and writes no frame when
            // bottomIndex is below topIndex. Each frame takes the depth of its index from
            // depthSet.
            for (int i = bottomIndex; i >= topIndex; i--) {
                foreach (Channel canal in Canals) {
                    if (canal is Channel2D) {
                        array.Add(((Channel2D) canal).GetSamples(i));
                    } else if (canal is Curve) {
                        array.Add(new []{((Curve) canal).GetValue(i)});
                    }
                }
                specification.WriteData(writer, depthSet[i], array);
                array.Clear();
                if (IsCanceled) { NotificationProcess.RaiseCancelException(); }
                IncrementStep();
            }
        }

        /// <summary>
        /// Записывает геофизическую спецификацию.
        /// </summary>
        /// <param name="writer">Бинарный райтер.</param>
        /// <param name="specification">Геофизическая спецификация.</param>
        void WriteSpecification(BinaryWriter writer, LRSpecification specification) {
            specification.DepthOneOnRecord = true;
            specification.StepBetweenFrame = Step;
            foreach (ExportLisCanal exportLisCanal in exportLisCanals) {
                DataSpec dataSpec = new DataSpec();
                dataSpec.Mnemonics = exportLisCanal.Mnemonics;
                dataSpec.Units = exportLisCanal.Units;
                // Every channel is written in the same presentation code, so the frame size
                // depends only on the value count.
                dataSpec.PresentationCode = (byte) PresentationCode.Float32HighResolution;
                // Size is the number of bytes one channel adds to a frame: dataSize for a curve,
                // or dataSize times SampleCount for a 2D channel. For example, with a dataSize of
                // 4, a 2D channel of 1000 samples takes 4000 bytes.
                int dataSize = DataConverter.DataSize((PresentationCode) dataSpec.PresentationCode);
                int count = dataSize;
                if (exportLisCanal.Canal is Channel2D) {
                    count = count*(exportLisCanal.Canal as Channel2D).SampleCount;
                }
                // A count of 32767 or more is capped at the largest multiple of dataSize that fits
                // in a short. For example, with a dataSize of 4 the cap is 32767 / 4 * 4 = 32764.
                if (count < short.MaxValue) {
                    dataSpec.Size = (short) count;
                } else {
                    dataSpec.Size = Convert.ToInt16(short.MaxValue/dataSize*dataSize);
                }

                // DataSpecs are added in exportLisCanals order, which is the order of Canals used
                // for the frame arrays.
                specification.DataSpecSet.Add(dataSpec);
            }
            specification.Write(writer);
        }
        /// <summary>
        /// Добавляет параметр в таблицу.
        /// </summary>
        /// <param name="table">Таблица с информацией.</param>
        /// <param name="exportedParameter">Экспортируемый параметр.</param>
        static void TableAddParameter(InformationTable table, LisExportParameter exportedParameter) {
            // Each call adds one row holding a cell only for each column tag the parameter names.
            // Names and units are padded to four characters, and null units or descriptions are
            // written as empty strings.
            table.CreateRow();
            if (!string.IsNullOrEmpty(exportedParameter.MnemColumn)) {
                table.AddParameter(exportedParameter.MnemColumn, exportedParameter.Name.PadRight(MnemonicsMaxLength));
            }
            if (!string.IsNullOrEmpty(exportedParameter.UnitsColumn)) {
                if (exportedParameter.Units == null) {
                    table.AddParameter(exportedParameter.UnitsColumn, "");
                } else {
                    table.AddParameter(exportedParameter.UnitsColumn, exportedParameter.Units.PadRight(MnemonicsMaxLength));
                }
            }
            if (!string.IsNullOrEmpty(exportedParameter.ValueColumn)) {
                table.AddParameter(exportedParameter.ValueColumn, exportedParameter.Value.ToString());
            }
            if (!string.IsNullOrEmpty(exportedParameter.DescriptionColumn)) {
                if (exportedParameter.Description == null) {
                    table.AddParameter(exportedParameter.DescriptionColumn, "");
                } else {
                    table.AddParameter(exportedParameter.DescriptionColumn, exportedParameter.Description);
                }
            }
        }
        /// <summary>
        /// Записывает информационный блок с параметрами.
        /// </summary>
        /// <param name="writer">Бинарный райтер.</param>
        void WriteParametersInformationBlock(BinaryWriter writer) {
            // Groups the non-CONS parameters into one table per distinct Table header, with tables
            // and rows kept in the order their headers first appear.
            IList<InformationTable> tables = new List<InformationTable>();
            foreach (LisExportParameter exportedParameter in ExportedParameters) {
                if (exportedParameter.Table != cons) {
                    InformationTable infoTable = null;
                    foreach (InformationTable table in tables) {
                        if (exportedParameter.Table == table.Header) {
                            infoTable = table;
                            break;
                        }
                    }
                    if (infoTable == null) {
                        infoTable = new InformationTable { Header = exportedParameter.Table };
                        tables.Add(infoTable);
                    }
                    TableAddParameter(infoTable, exportedParameter);
                }
            }

            // The record is written even when no table was created.
            using (LRInformation logicalRecord = new LRInformation(LogicalRecord.LRHeaderType.InformationWell)) {
                foreach (InformationTable table in tables) {
                    logicalRecord.TableSet.Add(table);
                }
                logicalRecord.Write(writer);
            }
        }
        /// <summary>
        /// Записывает информационные блоки.
        /// </summary>
        /// <param name="writer">Бинарный райтер.</param>
        void WriteInformationBlock(BinaryWriter writer) {
            using (LRInformation logicalRecord = new LRInformation(LogicalRecord.LRHeaderType.InformationWell)) {
                // For each wave-signal channel the CONS table gets two rows, sample first and then
                // delay, both in microseconds, with values formatted in the invariant culture.
                InformationTable consTable = new InformationTable() { Header = cons };
                foreach (LisWaveSignalMnemonics wsParam in waveSignalMnemonics) {
                    WaveSignal ws = wsParam.Canal.Kind as WaveSignal;
                    consTable.CreateRow();
                    consTable.AddParameter(mnem, wsParam.SampleMnemonics.PadRight(MnemonicsMaxLength));
                    consTable.AddParameter(tuni, LisUnits.ToString(TimeUnits.Microsecond).PadRight(MnemonicsMaxLength));
                    consTable.AddParameter(valu, ws.Sample.ToString(CultureInfo.InvariantCulture));
                    // The description uses the channel's final export mnemonic, after any
                    // renaming, so it matches the name in the data specification.
                    string description = ExportLisCanals.First(canal => canal.Canal == wsParam.Canal).Mnemonics;
                    consTable.AddParameter(desc, description + " sample");

                    consTable.CreateRow();
                    consTable.AddParameter(mnem, wsParam.DelayMnemonics.PadRight(MnemonicsMaxLength));
                    consTable.AddParameter(tuni, LisUnits.ToString(TimeUnits.Microsecond).PadRight(MnemonicsMaxLength));
                    consTable.AddParameter(valu, ws.Delay.ToString(CultureInfo.InvariantCulture));
                    consTable.AddParameter(desc, description + " delay");
                }

                // CONS parameters from ExportedParameters are appended after the wave-signal rows,
                // in the same table.
                foreach (LisExportParameter exportedParameter in ExportedParameters) {
                    if (exportedParameter.Table == consTable.Header) {
                        TableAddParameter(consTable, exportedParameter);
                    }
                }

                // The CONS record is written even when the table has no rows.
                logicalRecord.TableSet.Add(consTable);
                logicalRecord.Write(writer);
            }
        }
        /// <summary>
        /// Записывает стандартный фаловый заголовок.
        /// </summary>
        /// <param name="writer">Бинарный райтер.</param>
        static void WriteHeader(BinaryWriter writer) {
            using (LRFileHeader header = new LRFileHeader()) {
                header.Write(writer);
            }
        }
        #endregion Functions.Private
    }

    /// <summary>
    /// Экспортируемый канал в лис-формате.
    /// </summary>
    class ExportLisCanal {
        /// <summary>
        /// Mnemonics can be set after construction because CorrectMnemonics renames channels once
        /// the whole list exists.
        /// </summary>
        string mnemonics;
        string units;
        /// <summary>
        /// Создает новый <see cref="ExportLisCanal"/>.
        /// </summary>
        /// <param name="canal">Канал.</param>
        /// <param name="mnemonics">Мнемоника.</param>
        /// <param name="units">Размерность.</param>
        internal ExportLisCanal(Channel canal, string mnemonics, string units) {
            Canal = canal;
            Mnemonics = mnemonics;
            Units = units;
        }
        /// <summary>
        /// Экспортируемый канал.
        /// </summary>
        internal Channel Canal { get; private set; }
        /// <summary>
        /// Мнемоника.
        /// </summary>
        internal string Mnemonics {
            get {
                return mnemonics;
            }
            set {
                if (value != mnemonics) {
                    mnemonics = value;
                }
            }
        }
        /// <summary>
        /// Размерность.
        /// </summary>
        internal string Units {
            get {
                return units;
            }
            set {
                if (value != units) {
                    units = value;
                }
            }
        }
    }
    /// <summary>
    /// Мнемоники волновых сигналов для записи в формат LIS.
    /// </summary>
    class LisWaveSignalMnemonics {
        /// <summary>
        /// Pairs a wave-signal channel with the delay and sample mnemonics that
        /// FillWaveSignalMnemonics built for it, and WriteInformationBlock reads them for the CONS
        /// rows.
        /// </summary>
        string delayMnemonics;
        string sampleMnemonics;
        /// <summary>
        /// Создает новый <see cref="LisWaveSignalMnemonics"/>.
        /// </summary>
        /// <param name="canal">Канал.</param>
        /// <param name="delayMnemonics">Мнемоника задержки.</param>
        /// <param name="sampleMnemonics">Мнемоника отсчета.</param>
        internal LisWaveSignalMnemonics(Channel2D canal, string delayMnemonics, string sampleMnemonics) {
            Canal = canal;
            DelayMnemonics = delayMnemonics;
            SampleMnemonics = sampleMnemonics;
        }
        /// <summary>
        /// Канал.
        /// </summary>
        internal Channel2D Canal { get; private set; }
        /// <summary>
        /// Мнемоника задержки.
        /// </summary>
        internal string DelayMnemonics {
            get {
                return delayMnemonics;
            }
            set {
                if (value != delayMnemonics) {
                    delayMnemonics = value;
                }
            }
        }
        /// <summary>
        /// Мнемоника отсчета.
        /// </summary>
        internal string SampleMnemonics {
            get {
                return sampleMnemonics;
            }
            set {
                if (value != sampleMnemonics) {
                    sampleMnemonics = value;
                }
            }
        }
    }
}
