/*
 * Parses a DLIS file into logical files. The constructor reads the storage unit label from the
 * start of the stream and cuts the rest into visible records. It then joins their segments into
 * logical records, parses the component sets of unencrypted EFLR records, and groups the records
 * into logical files at each FILE-HEADER record. Problems are collected in err rather than thrown,
 * and are exposed through ErrorCount and Errors. Nextdepth must be called with a frame data record
 * before ReadCanalValue or MissCanalValue, because both work on the ReadBody cursor it sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace TALBERO.Files.DLIS.Core.Input
{
    public class DlisReader : IDisposable
    {
        /// <summary>
        /// Null until the first Nextdepth call with a non-null record; ReadCanalValue and
        /// MissCanalValue each move its position forward, so channels must be read or skipped in
        /// the order they sit in the record.
        /// </summary>
        private ReadFromBytes ReadBody;     // Reads specific data from Logical records body
        /// <summary>
        /// Kept open for the life of the reader and closed by Dispose or the finalizer.
        /// </summary>
        private Stream Reader;              // Base stream of file to read
        private IList<LogicalFile> _LogicalFiles = new List<LogicalFile>();
        /// <summary>
        /// Replaced in the constructor by a label read from the file; the property getters below
        /// forward its fields.
        /// </summary>
        private SUL sul = new SUL();
        /// <summary>
        /// Shared by every parsing step of the constructor; each step appends to it instead of
        /// throwing.
        /// </summary>
        private IList<Dliserror> err = new List<Dliserror>();
        /// <summary>
        /// The three steps depend on each other in order: visible records feed the logical records,
        /// which feed the logical files. Any problems found along the way end up in err, not in
        /// exceptions.
        /// </summary>
        public DlisReader(string fileName)
        {
            FileName = fileName;
            // Only the BaseStream of the StreamReader is used, so reads below are raw bytes with
            // no text decoding.
            Reader = new StreamReader(FileName).BaseStream;
            Reader.Position = 0;
            // The SUL read starts at position 0 and leaves the stream just past the label, which
            // is where ReadVisibleRecords begins.
            sul = new SUL(Reader);
            
            IList<VisibleRecord> vr = ReadVisibleRecords(Reader, err);      //read body of Visible records
            IList<LogicalRecord> lr = Convert_LR(vr);                       //read bodies of Logical records
            Convert_LF(lr);                                                 //read bodies of Logical files
        }
        /// <summary>
        /// Builds a new cursor over the record body and consumes its leading OBNAME and UVARI, so
        /// that the next read lands on the first channel value. A null record leaves the previous
        /// cursor in place.
        /// </summary>
        public void Nextdepth(LogicalRecord LR)
        {
            if (LR != null)
            {
                ReadBody = new ReadFromBytes(LR.GetBody());
                ReadBody.OBNAME();
                ReadBody.UVARI();
            }
        }
        /// <summary>
        /// Reads valueCount values of the channel's representation code from the current cursor
        /// position, using the absent values of LF to turn matches into NaN.
        /// </summary>
        public double[] ReadCanalValue(CHANNL canal, int valueCount, LogicalFile LF)
        {
            byte Code = canal.REPRESENTATIONCODE;
            return ReadOneValue(valueCount, Code, ReadBody, LF);
        }
        /// <summary>
        /// Advances the cursor past a channel without decoding it; a null channel leaves the cursor
        /// where it is.
        /// </summary>
        public void MissCanalValue(CHANNL canal, int valueCount)
        {
            if (canal != null)
            {
                // For example, if Types.Size gives 4 for the channel's code and valueCount is 3,
                // the cursor moves forward 12 bytes.
                int MissedBytes = Types.Size((Dlistype)canal.REPRESENTATIONCODE);//Type Size
                MissedBytes *= valueCount;                                      //values count
                ReadBody.Position += MissedBytes;                               // Position is shifting to MissedBytes
            }
            else
            {
                return;
            }

        }
        /// <summary>
        /// Checks only the start of a file: the label, the first logical record's segments and its
        /// file header. It opens its own read-only stream, which the using block disposes on every
        /// return path.
        /// </summary>
        public static bool IsReadeable(string fileName)
        {
            using (FileStream iDispose = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))//stream to read only file
            {
                if (iDispose == null)
                {
                    return false;
                }

                #region PART_1. Reading control information about physical sections.
                SUL sul1 = new SUL(iDispose);            //Storage Unit Label (SUL)
                if (!sul1.Checked())
                {
                    return false;
                }
                iDispose.Position += 4L;                     //Visible Record Length (VRL) и Visible Record Version (VRV)

                IList<Dliserror> err = new List<Dliserror>();

                //Reading segments
                IList<Segment> boundary = new List<Segment>();// Border segments for Logical Record
                // The first segment is always read; more are read only while the last one read has
                // its not-last flag set, and all of them together make up the first logical
                // record.
                Segment S = new Segment(iDispose, err);
                boundary.Add(S);

                // counter is still 0 while the second segment is read, so the body length check
                // applies from the third segment onward.
                int counter = 0;

                while (S.Attributes.b3_not_last)
                {
                    S = new Segment(iDispose, err);
                    boundary.Add(S);

                    //In this file can not be segment body > 124 except first Logical Record
                    if (counter > 0 && S.BodyLength > 124)
                    {
                        return false;
                    }
                    counter++;
                }
                //Reading first logical record
                LogicalRecord LR1 = new LogicalRecord(boundary);
                // The set, template and objects are parsed into LR1 before the FileHeader is built
                // from it; any parse errors go to a local list and are dropped.
                CreateComponents(LR1, err);
                //Create File header
                FileHeader fh1 = new FileHeader(LR1);

                iDispose.Position = 0;
                if (!sul1.Checked() || !fh1.Checked())
                {
                    return false;
                }
                #endregion
                return true;
            }
        }
        public string MaxRecordLength { get { return sul.MaxRecordLength; } }
        public string SetIdentifier { get { return sul.SetIdentifier; } }
        public string SequenceNumber { get { return sul.SequenceNumber; } }
        public string Version { get { return sul.Version; } }
        public string StorageUnitStructure { get { return sul.StorageUnitStructure; } }
        public IList<LogicalFile> LogicalFiles { get { return _LogicalFiles; } }
        public string FileName { get; set; }
        /// <summary>
        /// Sum of the lengths of all frames not explicitly unchecked; the loader uses it as the
        /// total for its progress reporting.
        /// </summary>
        public long StepCount { get { return GetCheckedFramesLength(); } }
        public int ErrorCount { get { return err.Count; } }
        /// <summary>
        /// An index at or past the error count yields an empty string instead of throwing.
        /// </summary>
        public string Errors(int index)
        {
            if (err != null && err.Count > index) { return err[index].Description; }
            else return "";
        }
        /// <summary>
        /// The representation code is turned into a Dlistype for each value and picks the matching
        /// decode call on r.
        /// </summary>
        private static double[] ReadOneValue(int count, byte Code, ReadFromBytes r, LogicalFile LF)
        {
            double[] values = new double[count];

            for (int i = 0; i < count; i++)
            {
                Dlistype type = (Dlistype)Code;
                if (type == Dlistype.SNORM) { values[i] = r.SNORM_value(); }
                else if (type == Dlistype.VSINGL)
                {
                    values[i] = r.VSINGL_value();
                }
                else if (type == Dlistype.SLONG)
                {
                    values[i] = r.SLONG_value();
                }
                else if (type == Dlistype.FSINGL)
                {
                    values[i] = r.FSINGL_value();
                }
                else if (type == Dlistype.FSHORT)
                {
                    values[i] = r.FSHORT_value();
                }
                else if (type == Dlistype.ISINGL)
                {
                    values[i] = r.ISINGL_value();
                }
                else if (type == Dlistype.FDOUBL)
                {
                    values[i] = r.FDOUBL_value();
                }
                else if (type == Dlistype.SSHORT)
                {
                    values[i] = r.SSHORT_value();
                }
                else if (type == Dlistype.USHORT)
                {
                    values[i] = r.USHORT_value();
                }
                else if (type == Dlistype.UNORM)
                {
                    values[i] = r.UNORM_value();
                }
                else if (type == Dlistype.ULONG)
                {
                    values[i] = r.ULONG_value();
                }
                else if (type == Dlistype.UVARI)
                {
                    values[i] = Convert.ToDouble(r.UVARI().Value);
                }
                else if (type == Dlistype.STATUS)
                {
                    values[i] = Convert.ToDouble(r.STATUS().Value);
                }
                else if (type == Dlistype.FSING1)
                {
                    // For this and the following types the reader only advances past the value;
                    // values[i] keeps its default of 0.0.
                    r.FSING1();
                }
                else if (type == Dlistype.FSING2)
                {
                    r.FSING2();
                }
                else if (type == Dlistype.FDOUB1)
                {
                    r.FDOUB1();
                }
                else if (type == Dlistype.FDOUB2)
                {
                    r.FDOUB2();
                }
                else if (type == Dlistype.CSINGL)
                {
                    r.CSINGL();
                }
                else if (type == Dlistype.CDOUBL)
                {
                    r.CDOUBL();
                }
                else if (type == Dlistype.IDENT)
                {
                    r.IDENT();
                }
                else if (type == Dlistype.ASCII)
                {
                    r.ASCII();
                }
                else if (type == Dlistype.DTIME)
                {
                    r.DTIME();
                }
                else if (type == Dlistype.UNITS)
                {
                    r.UNITS();
                }
                #region Replace AbsentValues
                // Any value equal to one of the logical file's absent values becomes NaN. With a
                // null value of -999.25, a read of -999.25 is stored as NaN. A 0.0 left by the
                // skip-only types above is also replaced if 0 is listed.
                for (int av = 0; av < LF.AbsentValues.Count; av++)
                {
                    if (LF.AbsentValues[av].NullValue == values[i])
                    {
                        values[i] = double.NaN;
                    }
                }
                #endregion
            }
            return values;
        }
        /// <summary>
        /// A null IsChecked counts as checked; only frames explicitly set to false are left out of
        /// the sum.
        /// </summary>
        private long GetCheckedFramesLength()
        {
            long result = 0L;
            foreach (LogicalFile lf in LogicalFiles)
            {
                foreach (FRAME f in lf.Frames)
                {                    
                    if (f.IsChecked != null)
                    {
                        if (!f.IsChecked.Value)
                        {
                            continue;
                        }
                    }
                    result += f.Length;
                }
            }
            return result;
        }
        /// <summary>
        /// Joins segments into logical records by their first and last flags. Only visible records
        /// marked IsCorrect take part.
        /// </summary>
        private IList<LogicalRecord> Convert_LR(IList<VisibleRecord> VR)
        {
            IList<LogicalRecord> LR = new List<LogicalRecord>();
            LogicalRecord lr = new LogicalRecord();
            IList<Segment> boundary = new List<Segment>();// Border segments for Logical Record

            // boundary is not reset between visible records, so a logical record may span several
            // of them. Segments still pending after the last visible record form no record.
            for (int i = 0; i < VR.Count; i++)
            {
                if (VR[i].IsCorrect)
                {
                    for (int j = 0; j < VR[i].Segments.Count; j++)
                    {
                        Segment S = VR[i].Segments[j];                      //exemplare of segment
                        #region boundary control
                        if (!S.Attributes.b2_not_first)                     //if segment is First
                        {
                            // A new first segment while segments are still pending records error
                            // 7, but the segment is still appended to the same pending list.
                            if (boundary.Count > 0)                         // logical() = on - this is first problem
                            {
                                err.Add(new Dliserror(7));
                            }
                            boundary.Add(S);
                        }
                        else
                        {
                            // A continuation segment with nothing pending records error 8 and then
                            // starts a record anyway.
                            if (boundary.Count == 0)
                            {
                                err.Add(new Dliserror(8));  //Before first segment must be new Logical Record
                            }
                            boundary.Add(S);
                        }
                        // The last segment closes the record, and a fresh list is started for the
                        // next one.
                        if (!S.Attributes.b3_not_last)
                        {
                            lr = new LogicalRecord(boundary);
                            // Only unencrypted EFLR records are parsed into set, template and
                            // objects; other records keep just their body.
                            if (!lr.Encrypt && lr.FormatLR == Format.EFLR)
                            {
                                CreateComponents(lr, err);
                            }
                            LR.Add(lr);
                            boundary = new List<Segment>();
                        }
                        #endregion
                    }
                }
            }
            return LR;
        }
        /// <summary>
        /// Parses an EFLR body in three stages: the set component, then template attributes up to
        /// the first object, then each object with one attribute read per template slot. The
        /// template is shared by reference with every object. The SET component stays on LR even
        /// when its role is rejected.
        /// </summary>
        internal static void CreateComponents(LogicalRecord LR, IList<Dliserror> Errors)
        {
            ReadFromBytes rfb = new ReadFromBytes(LR.GetBody());
            #region Create SET
            Component component = rfb.COMPONENT();
            LR.SET = component;
            // Any role other than the three set roles stops parsing, leaving the template and
            // objects empty.
            if (component.Descriptor.role != Role.RDSET && component.Descriptor.role != Role.RSET && component.Descriptor.role != Role.SET)
            {
                Errors.Add(new Dliserror(9));//Invalid set component
                return;
            }
            #endregion
            #region Create Template
            // When this loop ends, component holds the first OBJECT component, or the last
            // component read if the body ran out first.
            for (int i = 1; component.Descriptor.role != Role.OBJECT && !rfb.isEnd; i++)
            {
                component = rfb.COMPONENT();
                if (component.Descriptor.role == Role.ATTRIB | component.Descriptor.role == Role.INVATR)
                {
                    Component_ATTRIBUTE ATTR = new Component_ATTRIBUTE(component);
                    LR.TEMPLATE.Add(ATTR);
                }
            }
            #endregion

            #region Create OBJECTS
            // At the top of each pass component is the object being built. The inner loop stops on
            // the next OBJECT, which becomes the object of the next pass.
            while (!rfb.isEnd)
            {
                Component_OBJECT O = new Component_OBJECT(component);
                O.TEMPLATE = LR.TEMPLATE;
                O.Attributes = new List<Component_ATTRIBUTE>();
                // The first template entry is passed so that the reader can decode the attribute
                // by that slot's definition.
                if (LR.TEMPLATE.Count > 0)
                {
                    component = rfb.COMPONENT(LR.TEMPLATE[0]);
                }
                else
                {
                    component = rfb.COMPONENT();
                }

                // If the first read after an object already hits another object or the end of the
                // body, that component is stored as this object's only attribute.
                if (component.Descriptor.role == Role.OBJECT || rfb.isEnd)
                {
                    O.Attributes.Add(new Component_ATTRIBUTE(component));
                }
                int attrcount = 0;
                // The first pass uses the component already read; later passes read a new one.
                // Template slot attrcount guides both the read and whether the result is kept.
                while (component.Descriptor.role != Role.OBJECT && !rfb.isEnd)
                {
                    if (attrcount != 0)
                    {// get component acording to semplate if it has nessesura OBJECTS Number and Template has this attribute
                        if (attrcount < LR.TEMPLATE.Count)
                        {
                            component = rfb.COMPONENT(LR.TEMPLATE[attrcount]);
                        }
                        else
                        {
                            component = rfb.COMPONENT();
                        }
                    }
                    //Other reading
                    if (attrcount < LR.TEMPLATE.Count)
                    {
                        // For an INVATR slot a component is still read, but the object gets a copy
                        // of the template attribute instead. Components past the template length
                        // are read and not kept.
                        if (LR.TEMPLATE[attrcount].Descriptor.role == Role.INVATR)
                        {
                            Component_ATTRIBUTE attr = new Component_ATTRIBUTE(LR.TEMPLATE[attrcount]);
                            O.Attributes.Add(attr);
                        }
                        else if (component.Descriptor.role == Role.ATTRIB || component.Descriptor.role == 0)
                        {
                            Component_ATTRIBUTE attr = new Component_ATTRIBUTE(component);
                            O.Attributes.Add(attr);
                        }
                    }
                    attrcount++;
                }
                LR.OBJECTS.Add(O);
            }
            // An object component read just before the end of the body has not been added yet.
            if (component.Descriptor.role == Role.OBJECT)
            {
                Component_OBJECT last = new Component_OBJECT(component);
                last.TEMPLATE = LR.TEMPLATE;
                last.Attributes = new List<Component_ATTRIBUTE>();
                LR.OBJECTS.Add(last);
            }
            #endregion

        }
        /// <summary>
        /// Splits logical records into logical files. A FILE-HEADER record starts a
        /// new file. With only one record, it is dropped and no logical file is made.
        /// </summary>
        private void Convert_LF(IList<LogicalRecord> LogicalRecords)
        {
            LogicalFile LogFile = new LogicalFile();
            IList<LogicalRecord> LRs = new List<LogicalRecord>();

            if (LogicalRecords.Count > 1)
            {
                LRs.Add(LogicalRecords[0]);//first logical record = FileHeader <=> logical file - First Logical file creation
            }
            // For records [FH1, A, B, FH2, C] the loop yields the files [FH1, A, B] and [FH2, C].
            // The first record always opens the first file, whatever its type.
            for (int i = 1; i < LogicalRecords.Count; i++)
            {
                if (LogicalRecords[i].LRType == LRType.FILE_HEADER)
                {
                    LogFile = new LogicalFile(LRs, FileName);//Add Logical file<=> File Header+FILE-TYPE FHLR
                    LogicalFiles.Add(LogFile);
                    LRs.Clear();
                    LRs.Add(LogicalRecords[i]);
                }
                else//EXTENDED DATA DESIGNATOR not implemented - used support of all requered logical records
                {
                    LRs.Add(LogicalRecords[i]);
                }
            }
            if (LRs.Count > 0)
            {
                LogicalFiles.Add(new LogicalFile(LRs, FileName));    //last Logical file creation
            }
        }
        /// <summary>
        /// Reads visible records back to back until the position reaches the stream length. It then
        /// checks the lengths against the file size, adding error 1 for each mismatch found.
        /// </summary>
        private static IList<VisibleRecord> ReadVisibleRecords(System.IO.Stream reader, IList<Dliserror> errors)
        {
            IList<VisibleRecord> VR = new List<VisibleRecord>();
            int counter = 0;
            while (reader.Position < reader.Length)
            {
                VR.Add(new VisibleRecord(reader, errors));
                counter++;
            }
            // The sum starts at 80 so that the bytes read by the label before the first visible
            // record are counted along with the record lengths.
            int totalLength = 80;
            for (int i = 0; i < VR.Count; i++)
            {
                totalLength += VR[i].Length;
            }
            if (totalLength != reader.Length)
            {
                errors.Add(new Dliserror(1));
            }
            // The loop only stops once position is at or past the length, so this flags a last
            // record that ran beyond the end of the stream.
            if (reader.Position != reader.Length)
            {
                errors.Add(new Dliserror(1));
            }
            return VR;
        }
        #region IDisposable Members

        /// <summary>
        /// Releases the stream and the parsed data; the finalizer is suppressed because the stream
        /// is closed here.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Implement Dispose.. 
        private bool disposed = false;
        /// <summary>
        /// The disposed flag makes repeated calls do nothing; managed lists and the stream are
        /// touched only on the explicit path.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {// освобождаем управляемые ресурсы
                    err.Clear();
                    this.LogicalFiles.Clear();
                    Reader.Close();
                }
            }
            disposed = true;
        }
        /// <summary>
        /// Closes the stream even when Dispose was never called.
        /// </summary>
        ~DlisReader()
        {
            if (Reader != null)
            {
                Reader.Close();
            }
            Dispose(false);
        }
        #endregion
    }
}
