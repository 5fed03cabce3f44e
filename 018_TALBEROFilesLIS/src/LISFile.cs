/*
 * Reads an LIS file into a list of logical files, each a sequence of parsed logical records, and
 * reports progress and failures through internal events. Init checks the file and detects whether
 * physical records are wrapped in TIF blocks. It then walks the stream one physical record at a
 * time with PHRHeader. A header whose Previous flag is clear starts a new logical record;
 * otherwise the data goes to the current record's Load. A record is parsed and filed when the next
 * one begins; a file header or file tail opens a new logical file. PossibleLisFile runs a short
 * form of the same walk as a format probe.
 */
namespace TALBERO.Files.LIS {
    using System;
    using System.IO;
    using System.Text;
    using TALBERO.Base;
    using TALBERO.Reading;

    /// <summary>
    /// LIS-файл
    /// </summary>
    public class LISFile : DataFile {
        /// <summary>
        /// Set by Init. When true, LoadLogicalRecords and ComputeLogRecordSize follow TIF block
        /// links instead of adding physical record lengths.
        /// </summary>
        bool theTifBlock;
        /// <summary>
        /// Refilled by each LoadLogicalRecords. The last entry is the logical file that new records
        /// go into.
        /// </summary>
        ObjectCollection<LogicalFile> theLogicalFileSet;

        /// <summary>
        /// Файл не найден
        /// </summary>
        internal event EventHandler FileNotExist;

        /// <summary>
        /// Файл недоступен на чтение
        /// </summary>
        internal event EventHandler FileCanNotOpenForRead;

        /// <summary>
        /// Имеется блок TIF
        /// </summary>
        internal event EventHandler TifBlockExist;

        /// <summary>
        /// Чтение логических записей
        /// </summary>
        internal event EventHandler ReadLogicalRecords;

        /// <summary>
        /// Окончание чтения логических записей
        /// </summary>
        internal event EventHandler ReadLogicalRecordsEnded;

        /// <summary>
        /// Нечего загружать
        /// </summary>
        internal event EventHandler NotDataForLoad;

        /// <summary>
        /// Ошибка при чтении логической записи
        /// </summary>
        internal event EventHandler ErrorReadLogicalRecord;

        /// <summary>
        /// Ошибка в блоке TIF
        /// </summary>
        internal event EventHandler ErrorInTifBlock;

        /// <summary>
        /// Ошибка в заголовке PHR
        /// </summary>
        internal event EventHandler ErrorInPHRHeader;

        /// <summary>
        /// Ошибка при разборе логической записи
        /// </summary>
        internal event EventHandler<LogicalRecordEventArgs> ErrorParseLogicalRecord;

        /// <summary>
        /// Создана логическая запись
        /// </summary>
        internal event EventHandler<LogicalRecordEventArgs> LogicalRecordCreated;

        /// <summary>
        /// Создаёт LIS-файл
        /// </summary>
        /// <param name="fileName">Путь к файлу</param>
        public LISFile(string fileName) : base(fileName) {
            this.theLogicalFileSet = new ObjectCollection<LogicalFile>(true);
            this.Encoding = DataConverter.Cp866; // cyrillic
        }

        /// <summary>
        /// Логические файлы
        /// </summary>
        internal ObjectCollection<LogicalFile> LogicalFileSet {
            get { return this.theLogicalFileSet; }
        }

        /// <summary>
        /// Never throws: any exception gives false. Valid TIF blocks are accepted at once.
        /// Otherwise at most three physical records are checked. The probe rejects on a set
        /// Previous flag or an LR header byte other than 132, 130 or 128, and accepts as soon as
        /// 128 appears. Example: 132, 130, 128 gives true on the third record, while 132, 132, 132
        /// gives false after the loop.
        /// </summary>
        internal static bool PossibleLisFile(string filePath) {
            uint position = 0;
            PHRHeader phrHeader = new PHRHeader();
            try {
                using (FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                    if (stream == null) {
                        return false;
                    }

                    if (ExistTIFBlocks(stream)) {
                        return true;
                    }

                    for (int i = 0; i < 3; i++) {
                        if (stream.Position == stream.Length) {
                            break;
                        }

                        // The next record starts at the previous start plus the Length of the
                        // header last read. This also moves the stream off where ExistTIFBlocks
                        // left it.
                        stream.Position = position + phrHeader.Length;
                        position = (uint)stream.Position;
                        if (stream.Position == stream.Length) {
                            break;
                        }

                        phrHeader.Read(stream);
                        if (phrHeader.Previous) {
                            return false;
                        }

                        byte lrHeader = ReadLRHeader(stream);
                        if (lrHeader != 132 && lrHeader != 130 && lrHeader != 128) {
                            return false;
                        }

                        if (lrHeader == 128) {
                            return true;
                        }
                    }
                    return false;
                }
            } catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Returns false when the file is missing, cannot be opened or yields no logical file,
        /// raising the matching event first. A read error inside LoadLogicalRecords only raises its
        /// event; what was read before it is kept.
        /// </summary>
        public override bool Init() {
            if (!File.Exists(this.Name)) {
                if (this.FileNotExist != null) {
                    this.FileNotExist(this, new EventArgs());
                }

                return false;
            }

            using (FileStream stream = File.Open(this.Name, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                if (stream == null) {
                    if (this.FileCanNotOpenForRead != null) {
                        this.FileCanNotOpenForRead(this, new EventArgs());
                    }

                    return false;
                }

                // TIF detection must come before LoadLogicalRecords, because the walk depends on
                // theTifBlock.
                this.theTifBlock = ExistTIFBlocks(stream);
                if (this.theTifBlock && this.TifBlockExist != null) {
                    this.TifBlockExist(this, new EventArgs());
                }

                if (this.ReadLogicalRecords != null) {
                    this.ReadLogicalRecords(this, new EventArgs());
                }

                this.LoadLogicalRecords(stream);
                if (this.ReadLogicalRecordsEnded != null) {
                    this.ReadLogicalRecordsEnded(this, new EventArgs());
                }

                // Empty specifications are removed before empty logical files, so a file emptied
                // by the first step is dropped by the second.
                this.RemoveLRSpecificationsWithoutData();
                this.theLogicalFileSet.RemoveAll(EmptyLogicalFile);
            }

            if (this.theLogicalFileSet.Count == 0) {
                if (this.NotDataForLoad != null) {
                    this.NotDataForLoad(this, new EventArgs());
                }

                return false;
            }

            return true;
        }

        static bool EmptyLogicalFile(LogicalFile logicalFile) {
            return logicalFile.Empty;
        }

        void RemoveLRSpecificationsWithoutData() {
            foreach (LogicalFile logFile in LogicalFileSet) {
                logFile.RemoveLRSpecificationsWithoutData();
            }
        }

        /// <summary>
        /// Reads the block at offset 0 and follows its link once. The file counts as TIF-blocked
        /// only if both blocks pass Read's checks. The stream is left moved, so callers set the
        /// position afterwards.
        /// </summary>
        static bool ExistTIFBlocks(Stream stream) {
            stream.Position = 0;
            TIFBlockStruct tifBlock;
            try {
                tifBlock = new TIFBlockStruct();
                tifBlock.Read(stream);
                tifBlock.ReadNextBlock(stream);
            } catch (IOException) {
                return false;
            } catch (TIFBlockException) {
                return false;
            }

            return true;
        }

        void LoadLogicalRecords(Stream stream) {
            LogicalRecord logRecord = null;
            TIFBlockStruct tifBlock = new TIFBlockStruct();
            uint begCurRecord = 0;
            PHRHeader phrHeader = new PHRHeader();

            this.theLogicalFileSet.Clear();
            stream.Position = 0;
            try {
                while (stream.Position != stream.Length) {
                    if (this.theTifBlock) {
                        // In TIF mode the current record starts at the previous block's NextBlock.
                        // If the new block's NextBlock equals the position just past its header,
                        // the block holds no data and is skipped.
                        begCurRecord = tifBlock.NextBlock;
                        tifBlock.ReadNextBlock(stream);
                        if (tifBlock.NextBlock == stream.Position) {
                            continue;
                        }
                    } else {
                        // Without TIF blocks the records lie back to back, so the next starts at
                        // the previous start plus its header's Length.
                        stream.Position = begCurRecord + phrHeader.Length;
                        begCurRecord = (uint)stream.Position;
                    }

                    if (stream.Position == stream.Length) {
                        break;
                    }

                    phrHeader.Read(stream);
                    if (!phrHeader.Previous) {
                        byte lrHeader = ReadLRHeader(stream);

                        // A new header means the pending record is complete, so it is parsed and
                        // filed now. The last record is flushed after the loop.
                        if (logRecord != null) {
                            this.AddLogicalRecord(logRecord);
                            logRecord = null;
                        }

                        // A null result has two cases. A file tail byte still opens a new logical
                        // file, and a byte equal to the last specification's DataBlockType becomes
                        // an LRData. Any other byte leaves logRecord null, so the fragments that
                        // follow are skipped. LRData raises no LogicalRecordCreated.
                        logRecord = LogicalRecord.CreateLogicalRecord(lrHeader);
                        if (logRecord == null) {
                            if (LogicalRecord.IsFileTail(lrHeader)) {
                                this.AddLogicalFile(new LogicalFile());
                            }

                            if (this.CheckDataBlockType(lrHeader)) {
                                logRecord = new LRData();
                            }
                        } else if (this.LogicalRecordCreated != null) {
                            this.LogicalRecordCreated(this, new LogicalRecordEventArgs(logRecord));
                        }
                    }

                    // Continuation fragments, with Previous set, are appended to the record in
                    // progress.
                    if (logRecord != null) {
                        uint recordSize = this.ComputeLogRecordSize((uint)stream.Position, tifBlock, begCurRecord, phrHeader);
                        logRecord.Load(stream, recordSize);
                    }
                }
            } catch (IOException) {
                if (this.ErrorReadLogicalRecord != null) {
                    this.ErrorReadLogicalRecord(this, new EventArgs());
                }
            } catch (TIFBlockException) {
                if (this.ErrorInTifBlock != null) {
                    this.ErrorInTifBlock(this, new EventArgs());
                }
            } catch (PHRHeaderException) {
                if (this.ErrorInPHRHeader != null) {
                    this.ErrorInPHRHeader(this, new EventArgs());
                }
            }

            if (logRecord != null) {
                this.AddLogicalRecord(logRecord);
            }
        }

        /// <summary>
        /// Data records are recognised only through the last specification of the current logical
        /// file; before any specification this is false.
        /// </summary>
        bool CheckDataBlockType(byte lrHeader) {
            LogicalFile curFile = this.GetLastLogicalFile();
            if (curFile != null) {
                LRSpecification curSpec = curFile.LastSpecification;
                if (curSpec != null) {
                    return curSpec.DataBlockType == lrHeader;
                }
            }

            return false;
        }

        /// <summary>
        /// The size is the end of the physical record minus the current position minus the header's
        /// Tail. Example: begCurRecord 1000, Length 200, streamPos 1006 and Tail 4 give 190.
        /// </summary>
        uint ComputeLogRecordSize(uint streamPos, TIFBlockStruct tif, uint begCurRecord, PHRHeader phrHeader) {
            uint nextBegPos = begCurRecord + phrHeader.Length;
            if (this.theTifBlock) {
                nextBegPos = tif.NextBlock;
            }

            return nextBegPos - streamPos - phrHeader.Tail;
        }

        /// <summary>
        /// Records that fail Parse are reported and dropped. A file header, or any record when no
        /// logical file exists yet, opens a new logical file.
        /// </summary>
        void AddLogicalRecord(LogicalRecord logicalRecord) {
            if (!logicalRecord.Parse()) {
                if (this.ErrorParseLogicalRecord != null) {
                    this.ErrorParseLogicalRecord(this, new LogicalRecordEventArgs(logicalRecord));
                }

                return;
            }

            LogicalFile curFile = this.GetLastLogicalFile();
            if (curFile == null || logicalRecord is LRFileHeader) {
                curFile = new LogicalFile();
                this.AddLogicalFile(curFile);
            }

            curFile.AddRecord(logicalRecord);
        }

        void AddLogicalFile(LogicalFile logicalFile) {
            this.theLogicalFileSet.Add(logicalFile);
        }

        static byte ReadLRHeader(Stream stream) {
            // Disposing a BinaryReader closes its stream, so this reader is not wrapped in using.
            // The first byte is returned and the second byte of the header is skipped.
            var reader = new BinaryReader(stream);
            var result = reader.ReadByte();
            stream.Seek(1, SeekOrigin.Current);
            return result;
        }

        LogicalFile GetLastLogicalFile() {
            if (this.theLogicalFileSet.Count > 0) {
                return this.theLogicalFileSet[this.theLogicalFileSet.Count - 1];
            }

            return null;
        }

        /// <summary>
        /// Clears and drops the logical file list before the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (this.theLogicalFileSet != null) {
                    this.theLogicalFileSet.Clear();
                    this.theLogicalFileSet = null;
                }
            }

            base.Dispose(disposing);
        }
    }
    /// <summary>
    /// Carries the record for ErrorParseLogicalRecord and LogicalRecordCreated.
    /// </summary>
    internal class LogicalRecordEventArgs : EventArgs {
        LogicalRecord logicalRecord;

        internal LogicalRecordEventArgs(LogicalRecord lr) {
            this.logicalRecord = lr;
        }

        /// <summary>
        /// Логическая запись
        /// </summary>
        internal LogicalRecord LogicalRecord {
            get { return this.logicalRecord; }
        }
    }

    /// <summary>
    /// Twelve-byte block header read by BinaryReader as three little-endian uint32 values in the
    /// order Header, PredBlock, NextBlock.
    /// </summary>
    struct TIFBlockStruct {
        internal uint Header,
        NextBlock,
        PredBlock;

        internal void Read(Stream stream) {
            try {
                BinaryReader brdr = new BinaryReader(stream);
                this.Header = brdr.ReadUInt32();
                this.PredBlock = brdr.ReadUInt32();
                this.NextBlock = brdr.ReadUInt32();
            } catch (IOException) {
                throw new TIFBlockException();
            }

            // Header must be 0 or 1, and NextBlock may not lie before PredBlock, before the end of
            // this header, or past the file end. Failed checks and short reads both become
            // TIFBlockException.
            if (this.Header > 1 || this.NextBlock < this.PredBlock || this.NextBlock < stream.Position || this.NextBlock > stream.Length) {
                throw new TIFBlockException();
            }
        }

        /// <summary>
        /// Follows the link stored by the last Read, so Read must have run first.
        /// </summary>
        internal void ReadNextBlock(Stream stream) {
            stream.Position = NextBlock;
            this.Read(stream);
        }
    }
}
