/*
 * Reads and writes the data format specification record of an LIS file: a run of parameter blocks
 * ended by a terminator, followed by fixed-length DataSpec entries, one per channel. Parse fills
 * the settings and channel list from the record buffer, reporting problems through events and
 * substituting defaults where it can. Write splits the specification across physical records.
 * WriteData writes one frame of channel values, likewise split to stay below PHRHeader.MaxSize.
 * When DepthOneOnRecord is false the depth comes from a channel, by default the first DataSpec,
 * and CheckDepthCanal validates it before use.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TALBERO.Base.Units;
using TALBERO.Data;

namespace TALBERO.Files.LIS
{
    /// <summary>
    /// Carries the unit string of a depth channel whose units LengthUnits does not recognise, for
    /// the UndefineDepthCanalUnits event.
    /// </summary>
    internal class UnitsEventArgs : EventArgs
    {
        private string units;

        internal UnitsEventArgs(string units)
        {
            this.units = units;
        }

        internal string Units
        {
            get
            {
                return units;
            }
        }
    }

    internal class LRSpecification : LogicalRecord
    {
        internal const Single DefaultUndefineValue = -999.25F;
        private const int ParametersBlockCount = 16;
        private const int UnitStringLength = 4;

        private enum ParameterBlockType : byte
        {
            Terminator = 0, //Конец блока
            DataBlockType = 1, //Тип записи данных
            Direction = 4, //Направление записи
            StepBetweenFrame = 8, //Интервал дискретизации файла данных
            StepBetweenFrameUnit = 9, //Единицы измерения интервала дискретизации
            UndefineValue = 12, //Неопределенное значение
            DepthRecordModeFlag = 13, //Flag to indicate depths recorded at each sample
            DepthUnit = 14, // Data depth unit
            DepthPresentationCode = 15 // Presentation Code for Data depth
        }

        /// <summary>
        /// The constructor replaces the field's NaN with -999.25. Setting StepBetweenFrameUnit last
        /// converts the still-zero step from .1IN to centimetres, so the step stays 0.
        /// </summary>
        public LRSpecification()
        {
            UndefineValue = DefaultUndefineValue;
            Direction = RecordDirection.Up;
            depthUnit = LIS.LisUnits.ToString(LengthUnits.Centimeter);
            StepBetweenFrameUnit = LengthUnits.Centimeter;
            depthPresentationCode = (byte)PresentationCode.Float32HighResolution;
            DataBlockType = 0;
        }

        internal RecordDirection Direction
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as a bare Single in the current StepBetweenFrameUnit. The getter pairs the number
        /// with that unit, and the setter stores the value the Depth reports in that unit.
        /// </summary>
        internal Depth StepBetweenFrame
        {
            get
            {
                return new Depth(stepBetweenFrame, StepBetweenFrameUnit);
            }
            set
            {
                stepBetweenFrame = (Single)value.GetValue(StepBetweenFrameUnit);
            }
        }

        internal LengthUnit StepBetweenFrameUnit
        {
            get
            {
                return LengthUnits.GetUnitBySymbol(stepBetweenFrameUnit);
            }
            private set
            {
                // Reading the step before changing the symbol, then writing it back, keeps the
                // interval and rescales only the stored number. Swapping the order would
                // reinterpret the old number in the new unit.
                Depth depth = StepBetweenFrame;
                stepBetweenFrameUnit = LIS.LisUnits.ToString(value);
                StepBetweenFrame = depth;
            }
        }

        internal Single UndefineValue
        {
            get
            {
                return undefined;
            }
            set
            {
                undefined = value;
            }
        }

        internal bool DepthOneOnRecord
        {
            get;
            set;
        }

        internal string DepthUnitString
        {
            get
            {
                return depthUnit;
            }
        }

        internal LengthUnit DepthUnit
        {
            get
            {
                return LengthUnits.GetUnitBySymbol(DepthUnitString);
            }
        }

        internal byte DepthPresentationCode
        {
            get
            {
                return depthPresentationCode;
            }
        }

        internal List<DataSpec> DataSpecSet
        {
            get
            {
                return theDataSpecSet;
            }
        }

        /// <summary>
        /// True once any LRData record has been added to LRDataSet.
        /// </summary>
        internal bool DataBlockExist
        {
            get
            {
                return theLRDataSet.Count > 0;
            }
        }

        internal DataSpec DepthCanal
        {
            get
            {
                return theDepthCanal;
            }
            set
            {
                theDepthCanal = value;
            }
        }

        /// <summary>
        /// Bytes per frame over all channels, summed from the absolute DataSpec sizes. Channels of
        /// 4 and 8 bytes give 12.
        /// </summary>
        internal uint ZoneLength
        {
            get
            {
                UInt32 lengthZone = 0;
                foreach (DataSpec spec in theDataSpecSet)
                {
                    lengthZone += Convert.ToUInt32(Math.Abs(spec.Size));
                }
                return lengthZone;
            }
        }

        internal List<LRData> LRDataSet
        {
            get
            {
                return theLRDataSet;
            }
        }

        internal byte DataBlockType
        {
            get;
            private set;
        }

        //общие поля header блока 
        private Single undefined = float.NaN;//Неопределенное значение
        private String stepBetweenFrameUnit = ".1IN";//Единица измерения интервала дискретизации

        private String depthUnit = ".1IN";// Единица измерения данных по глубине
        private Single stepBetweenFrame;//Интервал дискретизации файла данных

        private byte depthPresentationCode;

        private List<DataSpec> theDataSpecSet = new List<DataSpec>(); //Все массивы данных
        private List<LRData> theLRDataSet = new List<LRData>(); //Все массивы данных

        private DataSpec theDepthCanal;


        /// <summary>
        /// Only applies when depth is not stored once per record, because then a depth channel is
        /// required. A missing channel raises NotDepthCanal and returns false. Unrecognised channel
        /// units raise UndefineDepthCanalUnits but still return true.
        /// </summary>
        internal bool CheckDepthCanal()
        {
            if (!DepthOneOnRecord)
            {
                if (DepthCanal == null)
                {
                    if (NotDepthCanal != null)
                    {
                        NotDepthCanal(this, new EventArgs());
                    }
                    return false;
                }
                if (LengthUnits.GetUnitBySymbol(DepthCanal.Units) == null)
                {
                    if (UndefineDepthCanalUnits != null)
                    {
                        UndefineDepthCanalUnits(this, new UnitsEventArgs(DepthCanal.Units));
                    }
                }
            }
            return true;
        }

        internal void Write(BinaryWriter writer)
        {
            // Parameter blocks are built first because their byte count decides how many DataSpec
            // entries fit in the first physical record.
            byte[] paramCollection = CreateParametersBlocks();

            // The first record takes as many whole DataSpec entries as fit in what 31994 leaves
            // after the parameter blocks, capped at the channel count. With 40 parameter bytes
            // that is (31994 - 40) / DataSpec.Length entries.
            int dataSpecCountOnFirstRecord = Math.Min(DataSpecSet.Count, (31994 - paramCollection.Length) / DataSpec.Length);

            int lengthFirstRecord = 2 + paramCollection.Length + dataSpecCountOnFirstRecord * DataSpec.Length;// потому что еще два байта получим тип записи данных (0) и остаток

            PHRHeader recordHeader = new PHRHeader(lengthFirstRecord);
            // Next tells the reader that continuation records follow.
            if (dataSpecCountOnFirstRecord < DataSpecSet.Count)
            {
                recordHeader.Next = true;
            }
            recordHeader.Write(writer);

            WriteHeader(writer);//header на все записи, которые образуют блок Specification

            writer.Write(paramCollection);
            for (int i = 0; i < dataSpecCountOnFirstRecord; i++)
            {
                DataSpecSet[i].Write(writer);
            }

            // Continuation records hold only DataSpec entries, at most 799 each. Each is flagged
            // Previous, and also Next while more remain; numberOfDataSpec counts the entries
            // already written.
            int numberOfDataSpec = dataSpecCountOnFirstRecord;
            while (dataSpecCountOnFirstRecord < DataSpecSet.Count)
            {
                dataSpecCountOnFirstRecord = Math.Min(DataSpecSet.Count - numberOfDataSpec, 799);

                recordHeader = new PHRHeader(dataSpecCountOnFirstRecord * DataSpec.Length);
                recordHeader.Previous = true;
                if (dataSpecCountOnFirstRecord + numberOfDataSpec < DataSpecSet.Count)
                {
                    recordHeader.Next = true;
                }
                recordHeader.Write(writer);

                for (int i = numberOfDataSpec; i < numberOfDataSpec + dataSpecCountOnFirstRecord; i++)
                {
                    DataSpecSet[i].Write(writer);
                }
                numberOfDataSpec += dataSpecCountOnFirstRecord;
            }
        }

        internal void WriteData(BinaryWriter writer, Depth depth, IList<double[]> valuesCollection)
        {
            // Exactly one value array per channel is required, in DataSpecSet order.
            if (valuesCollection.Count != DataSpecSet.Count)
            {
                throw new ArgumentException("valuesCollection.Count = " + valuesCollection.Count.ToString(CultureInfo.CurrentCulture) +
                    " ,DataSpecSet.Count = " + DataSpecSet.Count.ToString(CultureInfo.CurrentCulture), "valuesCollection");
            }

            // Only the first record carries the two leading bytes, followed by the once-per-record
            // depth when that mode is used.
            int recordLength = 2;//dataBlockType + fill

            if (DepthOneOnRecord)
            {
                recordLength += DataConverter.DataSize((PresentationCode)DepthPresentationCode);
            }

            int i = 0;
            // Adds whole channels while the total stays below PHRHeader.MaxSize, and i ends at the
            // first channel left for a continuation record. With three channels where the third
            // would reach the limit, i is 2, Next is set, and the third goes into a continuation
            // record. This loop has no at-least-one rule, so an oversized first channel leaves the
            // first record without channels.
            for (; i < DataSpecSet.Count && recordLength + DataSpecSet[i].Size < PHRHeader.MaxSize; recordLength += DataSpecSet[i].Size, i++)
            {
                ;
            }

            PHRHeader recordHeader = new PHRHeader(recordLength);
            recordHeader.Next = i < DataSpecSet.Count;
            recordHeader.Write(writer);

            // The data record type and the fill byte are both written as zero.
            writer.Write((byte)0);
            writer.Write((byte)0);

            if (DepthOneOnRecord)
            {
                WriteDepth(writer, depth);
            }


            int j = 0;
            for (int k = j; k < i; k++)
            {
                WriteValues(writer, DataSpecSet[k], valuesCollection[k]);
            }

            // Continuation records carry no type or fill bytes, so their length starts at 0. Each
            // takes at least one channel, so a channel of 32000 bytes or more (ExportLis allows up
            // to 32764) gets a record of its own instead of none.
            while (i < DataSpecSet.Count)
            {
                recordLength = 0;

                j = i;
                for (; i < DataSpecSet.Count && (i == j || recordLength + DataSpecSet[i].Size < PHRHeader.MaxSize); recordLength += DataSpecSet[i].Size, i++)
                {
                    ;
                }

                // Previous is set on every continuation record; Next is set only while channels
                // remain.
                recordHeader = new PHRHeader(recordLength);
                recordHeader.Next = i < DataSpecSet.Count;
                recordHeader.Previous = true;
                recordHeader.Write(writer);

                for (int k = j; k < i; k++)
                {
                    WriteValues(writer, DataSpecSet[k], valuesCollection[k]);
                }
            }
        }

        /// <summary>
        /// The parameter blocks are read first, leaving the stream just past the terminator, where
        /// the DataSpec entries begin. The depth channel can only be chosen once the channels are
        /// known.
        /// </summary>
        internal override bool Parse()
        {
            using (MemoryStream stream = CreateStreamBuffer())
            {
                if (!ParseParameterBlock(stream))
                {
                    return false;
                }
                if (!ParseDataSpecificationBlock(stream))
                {
                    return false;
                }
                SetDepthCanal();
            }
            return true;
        }

        private void WriteValues(BinaryWriter writer, DataSpec dataSpec, double[] values)
        {
            // Encoded once in the channel's presentation code and reused for every missing or NaN
            // sample.
            byte[] undefineValue = DataConverter.ToBytes((Single)UndefineValue, (PresentationCode)dataSpec.PresentationCode);
            // Writes exactly dataSpec.Count samples, dropping surplus values and padding missing
            // ones. Count 3 with values {1.5, NaN} writes 1.5, undefined, undefined.
            int minCount = Math.Min(values.Length, dataSpec.Count);

            for (int i = 0; i < minCount; i++)
            {
                if (!Double.IsNaN(values[i]))
                {
                    writer.Write(DataConverter.ToBytes(Convert.ToSingle(values[i], CultureInfo.InvariantCulture), (PresentationCode)dataSpec.PresentationCode));
                }
                else
                {
                    writer.Write(undefineValue);
                }
            }

            for (int i = minCount; i < dataSpec.Count; i++)
            {
                writer.Write(undefineValue);
            }
        }

        private void WriteDepth(BinaryWriter writer, Depth depth)
        {
            // The depth is converted to DepthUnit and encoded with the depth presentation code,
            // matching what the parameter blocks announce.
            Single depthValue = Convert.ToSingle(depth.GetValue(DepthUnit));
            writer.Write(DataConverter.ToBytes(depthValue, (PresentationCode)DepthPresentationCode));
        }

        /// <summary>
        /// Blocks are emitted in a fixed order ending with the terminator. The undefined-value
        /// block is left out while UndefineValue is NaN, and the three depth blocks appear only
        /// when depth is recorded once per record.
        /// </summary>
        private byte[] CreateParametersBlocks()
        {
            using (BinaryWriter writer = new BinaryWriter(new MemoryStream()))
            {
                WriteBlock(writer, ParameterBlockType.DataBlockType);
                WriteBlock(writer, ParameterBlockType.Direction);
                WriteBlock(writer, ParameterBlockType.StepBetweenFrame);
                WriteBlock(writer, ParameterBlockType.StepBetweenFrameUnit);

                if (!Single.IsNaN(UndefineValue))
                {
                    WriteBlock(writer, ParameterBlockType.UndefineValue);
                }

                if (DepthOneOnRecord)
                {
                    WriteBlock(writer, ParameterBlockType.DepthRecordModeFlag);
                    WriteBlock(writer, ParameterBlockType.DepthUnit);
                    WriteBlock(writer, ParameterBlockType.DepthPresentationCode);
                }

                WriteBlock(writer, ParameterBlockType.Terminator);

                return (writer.BaseStream as MemoryStream).ToArray();
            }
        }

        private void WriteBlock(BinaryWriter writer, ParameterBlockType parameter)
        {
            // Each block is its type byte followed by what the helper writes: a length byte, a
            // presentation code, then the data.
            writer.Write((byte)parameter);
            switch (parameter)
            {
                case ParameterBlockType.DataBlockType:
                    WriteDataBlockType(writer);
                    break;
                case ParameterBlockType.DepthPresentationCode:
                    WriteDepthPresentationCode(writer);
                    break;
                case ParameterBlockType.DepthRecordModeFlag:
                    WriteDepthRecordModeFlag(writer);
                    break;
                case ParameterBlockType.DepthUnit:
                    WriteDepthUnit(writer);
                    break;
                case ParameterBlockType.Direction:
                    WriteDirection(writer);
                    break;
                case ParameterBlockType.StepBetweenFrame:
                    WriteStepBetweenFrame(writer);
                    break;
                case ParameterBlockType.StepBetweenFrameUnit:
                    WriteStepBetweenFrameUnit(writer);
                    break;
                case ParameterBlockType.Terminator:
                    WriteTerminator(writer);
                    break;
                case ParameterBlockType.UndefineValue:
                    WriteUndefineValue(writer);
                    break;
            }
        }

        private static void WriteTerminator(BinaryWriter writer)
        {
            // The terminator's type byte already counts in the length here. An odd running length
            // gets a body of one byte holding 1; an even one gets length 0 and no body. With a
            // one-byte length field the collection then ends at an even length: 5 bytes so far
            // becomes 8, and 6 becomes 8.
            bool isNeedFillByte = (writer.BaseStream.Length % 2) != 0;
            if (isNeedFillByte)
            {
                writer.Write(DataConverter.DataSize(PresentationCode.Byte));
            }
            else
            {
                writer.Write((byte)0);//Byte Count или fill byte
            }
            writer.Write((byte)PresentationCode.Byte);
            if (isNeedFillByte)
            {
                writer.Write((byte)1);
            }
        }

        private void WriteUndefineValue(BinaryWriter writer)
        {
            if (!Single.IsNaN(UndefineValue))
            {
                writer.Write(DataConverter.DataSize(PresentationCode.Float32HighResolution));
                writer.Write((byte)PresentationCode.Float32HighResolution);
                writer.Write(DataConverter.ToBytes(UndefineValue, (PresentationCode)(byte)PresentationCode.Float32HighResolution));
            }
        }

        private void WriteStepBetweenFrameUnit(BinaryWriter writer)
        {
            // The length byte is taken from the encoded string, so a symbol longer than four
            // characters is written whole rather than cut. WriteDepthUnit does the same.
            String temp = stepBetweenFrameUnit.PadRight(UnitStringLength);
            Byte[] temp2 = DataConverter.ToBytes(temp);
            writer.Write(Convert.ToByte(temp2.Length));
            writer.Write((byte)PresentationCode.Characters);
            writer.Write(temp2);
        }

        private void WriteStepBetweenFrame(BinaryWriter writer)
        {
            writer.Write(DataConverter.DataSize(PresentationCode.FixedPoint32));
            writer.Write((byte)PresentationCode.FixedPoint32);
            // The step is written as 32-bit fixed point, while the undefined value uses the
            // high-resolution float code.
            writer.Write(DataConverter.ToBytes(stepBetweenFrame, (PresentationCode)(byte)PresentationCode.FixedPoint32));
        }

        private void WriteDirection(BinaryWriter writer)
        {
            writer.Write(DataConverter.DataSize(PresentationCode.Byte));
            writer.Write((byte)PresentationCode.Byte);
            writer.Write((byte)Direction);
        }

        private void WriteDepthUnit(BinaryWriter writer)
        {
            String temp = DepthUnitString.PadRight(UnitStringLength);
            Byte[] temp2 = DataConverter.ToBytes(temp);
            writer.Write(Convert.ToByte(temp2.Length));
            writer.Write((byte)PresentationCode.Characters);
            writer.Write(temp2);
        }

        private void WriteDepthRecordModeFlag(BinaryWriter writer)
        {
            writer.Write(DataConverter.DataSize(PresentationCode.Byte));
            writer.Write((byte)PresentationCode.Byte);

            Byte depthRecordModeFlag = 0;
            if (DepthOneOnRecord)
            {
                depthRecordModeFlag = 1;
            }
            writer.Write(depthRecordModeFlag);
        }

        private void WriteDepthPresentationCode(BinaryWriter writer)
        {
            writer.Write(DataConverter.DataSize(PresentationCode.Byte));
            writer.Write((byte)PresentationCode.Byte);
            writer.Write(DepthPresentationCode);
        }

        private void WriteDataBlockType(BinaryWriter writer)
        {
            writer.Write(DataConverter.DataSize(PresentationCode.Byte));
            writer.Write((byte)PresentationCode.Byte);
            writer.Write(DataBlockType);
        }

        private void SetDepthCanal()
        {
            // With depth carried once per record no channel is needed; otherwise the first channel
            // is taken as depth.
            if (!DepthOneOnRecord && theDataSpecSet.Count > 0)
            {
                DepthCanal = theDataSpecSet[0];
            }
        }

        private bool ParseDataSpecificationBlock(Stream stream)
        {
            theDataSpecSet.Clear();

            try
            {
                // Reads whole DataSpec.Length chunks while one still fits, ignoring a shorter
                // tail. Each chunk is parsed from its own MemoryStream, so one DataSpec cannot
                // read into the next entry.
                while (stream.Position + DataSpec.Length <= stream.Length)
                {
                    DataSpec dataSpec = new DataSpec();
                    Byte[] dataSpecSource = new byte[DataSpec.Length];
                    if (stream.Read(dataSpecSource, 0, dataSpecSource.Length) != dataSpecSource.Length)
                    {
                        break;
                    }
                    using (MemoryStream dataSpecStream = new MemoryStream(dataSpecSource))
                    {
                        dataSpec.Parse(dataSpecStream);
                    }
                    // Entries with Size 0 are dropped, so they never count as channels or become
                    // the default depth channel.
                    if (dataSpec.Size != 0)
                    {
                        theDataSpecSet.Add(dataSpec);
                    }
                }
            }
            catch (IOException)
            { }
            catch (DataConverterException)
            {
                return false;
            }
            // An IOException ends the loop but keeps the entries read so far, whereas a
            // DataConverterException fails the parse. Success needs at least one channel.
            return theDataSpecSet.Count > 0;
        }

        private bool ParseParameterBlock(Stream stream)
        {
            try
            {
                BinaryReader reader = new BinaryReader(stream);

                //default
                Direction = RecordDirection.Up;
                // Only Direction and the two unit symbols are reset. Other settings keep their
                // earlier values when the blocks omit them.
                stepBetweenFrameUnit = ".1IN";
                depthUnit = ".1IN";

                while (stream.Position < stream.Length)
                {
                    byte mnemonic = reader.ReadByte();
                    byte length = reader.ReadByte();
                    byte presentationCode = reader.ReadByte();
                    byte[] data = reader.ReadBytes(length);
                    ParseParameter(mnemonic, presentationCode, data);
                    // The terminator's own body has been read before returning, leaving the stream
                    // at the first DataSpec entry. Running out of data without a terminator
                    // returns false.
                    if (mnemonic == (byte)ParameterBlockType.Terminator)
                    {
                        return CheckParameters();
                    }
                }
            }
            catch (IOException)
            {
                return false;
            }
            catch (DataConverterException)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Depth settings are checked only when depth is stored once per record. There, an unknown
        /// depth presentation code is fatal, an unknown depth unit is replaced by .1IN, and a
        /// non-positive step is only reported. An unknown step unit is replaced by .1IN in every
        /// case, with one event before each replacement and another after it.
        /// </summary>
        private bool CheckParameters()
        {
            if (DepthOneOnRecord)
            {
                try
                {
                    DataConverter.DataSize((PresentationCode)depthPresentationCode);
                }
                catch (DataConverterException)
                {
                    if (NotDepthPresentationCode != null)
                    {
                        NotDepthPresentationCode(this, new EventArgs());
                    }
                    return false;
                }
                if (DepthUnit == null)
                {
                    if (UndefineDepthUnit != null)
                    {
                        UndefineDepthUnit(this, new EventArgs());
                    }
                    depthUnit = ".1IN";
                    if (DepthUnitWillChanged != null)
                    {
                        DepthUnitWillChanged(this, new EventArgs());
                    }
                }
                if (stepBetweenFrame <= 0)
                {
                    if (IncorrectStepBetweenFrame != null)
                    {
                        IncorrectStepBetweenFrame(this, new EventArgs());
                    }
                }
            }
            if (LengthUnits.GetUnitBySymbol(stepBetweenFrameUnit) == null)
            {
                if (UndefineStepBetweenFrameUnit != null)
                {
                    UndefineStepBetweenFrameUnit(this, new EventArgs());
                }
                stepBetweenFrameUnit = ".1IN";
                if (StepBetweenFrameUnitWillChanged != null)
                {
                    StepBetweenFrameUnitWillChanged(this, new EventArgs());
                }
            }
            return true;
        }

        private void ParseParameter(byte type, byte code, byte[] data)
        {
            // Unknown block types are ignored, the terminator among them. Each known type is
            // decoded with the presentation code its block declared.
            switch (type)
            {
                case (byte)ParameterBlockType.Direction:
                    Direction = (RecordDirection)DataConverter.ToByte(code, data);
                    break;
                case (byte)ParameterBlockType.StepBetweenFrame:
                    stepBetweenFrame = DataConverter.ToFloat(code, data);
                    break;
                case (byte)ParameterBlockType.StepBetweenFrameUnit:
                    stepBetweenFrameUnit = DataConverter.ToString(code, data);
                    break;
                case (byte)ParameterBlockType.UndefineValue:
                    UndefineValue = DataConverter.ToFloat(code, data);
                    break;
                case (byte)ParameterBlockType.DepthRecordModeFlag:
                    DepthOneOnRecord = DataConverter.ToBoolean(code, data);
                    break;
                case (byte)ParameterBlockType.DepthUnit:
                    depthUnit = DataConverter.ToString(code, data);
                    break;
                case (byte)ParameterBlockType.DepthPresentationCode:
                    depthPresentationCode = DataConverter.ToByte(code, data);
                    break;
                case (byte)ParameterBlockType.DataBlockType:
                    DataBlockType = DataConverter.ToByte(code, data);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Channel lists are cleared on explicit disposal only; the base class owns the Disposed
        /// flag.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (!Disposed)
            {
                if (disposing)
                {
                    theDataSpecSet.Clear();
                    theLRDataSet.Clear();
                }
            }
            base.Dispose(disposing);
        }

        internal event EventHandler NotDepthCanal;

        internal event EventHandler<UnitsEventArgs> UndefineDepthCanalUnits;

        internal event EventHandler NotDepthPresentationCode;

        internal event EventHandler UndefineDepthUnit;

        internal event EventHandler DepthUnitWillChanged;

        internal event EventHandler IncorrectStepBetweenFrame;

        internal event EventHandler UndefineStepBetweenFrameUnit;

        internal event EventHandler StepBetweenFrameUnitWillChanged;

        /// <summary>
        /// Counts a channel as two-dimensional when it is loadable and has more than one value per
        /// frame; Select2DCanals returns the same set.
        /// </summary>
        internal bool ExistLoadable2DCanals()
        {
            return DataSpecSet.Any(dataSpec => dataSpec.Loadable && dataSpec.Count > 1);
        }

        internal IEnumerable<DataSpec> Select2DCanals()
        {
            return DataSpecSet.Where(dataSpec => dataSpec.Loadable && dataSpec.Count > 1);
        }

        /// <summary>
        /// Hands this record to the logical file's specification-specific add method.
        /// </summary>
        internal override void AddToFile(LogicalFile logicalFile)
        {
            logicalFile.AddSpecification(this);
        }

        protected internal override LRHeaderType HeaderType
        {
            get
            {
                return LRHeaderType.Specification;
            }
        }

        public override String ToString()
        {
            return LISResources.SpecificationBlock;
        }
    }
}
