/*
 * Reads and writes LIS logical records. Reading begins with CreateLogicalRecord choosing a
 * subclass by the record's first header byte; Load is then called once per physical-record piece,
 * each call appending to a shared byte buffer; Parse decodes that buffer; AddToFile hands the
 * result to the LogicalFile. LRFileHeader has a fixed layout of fields and spaces written in a
 * single physical record, while LRInformation holds loose information components plus tables
 * grouped from them, and on writing turns tables back into components and splits them across as
 * many linked physical records as needed. Dispose releases the buffer and collections once the
 * record has been used.
 */
namespace TALBERO.Files.LIS
{
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;

using TALBERO.Base;

/// <summary>
/// Класс логической записи
/// </summary>
/// <remarks>
/// Определяет формат и структуру данных в записи
/// Обеспечивает загрузку записи из потока
/// </remarks>
internal abstract class LogicalRecord : IDisposable
{
    /// <summary>
    /// Values of the first logical-record header byte. The three information types share
    /// LRInformation but keep their own value for writing; FileTail is recognised only by
    /// IsFileTail, and CreateLogicalRecord returns null for it.
    /// </summary>
    internal enum LRHeaderType : byte
    {
        FileHeader = 128,
        InformationWell = 34,
        Specification = 64,
        Data = 0,
        InformationJob = 32,
		InformationTool = 39, 
        FileTail = 129
    }

    /// <summary>
    /// Length of the logical-record header written by WriteHeader: the type byte, then a zero byte.
    /// </summary>
    protected internal const int HeaderSize = 2;

    private byte[] theBuffer;
    private bool theDisposed;

    #region methods

    /// <summary>
    /// Each call appends recordSize bytes to the buffer, so a record spread over several physical
    /// records is joined in order. For example, loads of 100 and then 50 bytes give a 150-byte
    /// buffer, with the second chunk copied at offset 150 - 50 = 100.
    /// </summary>
    internal virtual void Load(Stream stream, uint recordSize)
    {
        BinaryReader reader = new BinaryReader(stream);
        byte[] newbytes = reader.ReadBytes((int)recordSize);

        if (theBuffer == null)
        {
            theBuffer = new byte[recordSize];
        }
        else
        {
            Array.Resize(ref theBuffer, theBuffer.Length + (int)recordSize);
        }

        Array.Copy(newbytes, 0, theBuffer, theBuffer.Length - recordSize, recordSize);
    }

    internal abstract void AddToFile(LogicalFile logicalFile);

    /// <summary>
    /// Returns null for any header byte not listed, FileTail included, so callers must check the
    /// result.
    /// </summary>
    internal static LogicalRecord CreateLogicalRecord(byte header)
    {
        if (IsFileHeader(header))
        {
            return new LRFileHeader();
        }
        else if (IsInformation(header))
        {
            return new LRInformation((LRHeaderType)header);
        }
        else if (IsSpecification(header))
        {
            return new LRSpecification();
        }
        else if (IsDataRecord(header))
        {
            return new LRData();
        }
        
        return null;
    }

    internal static bool IsDataRecord(byte header)
    {
        return header == (byte)LRHeaderType.Data;
    }

    protected internal void WriteHeader(BinaryWriter writer)
    {
        writer.Write((byte)HeaderType);
        writer.Write((byte)0);
    }

    /// <summary>
    /// Wraps the loaded buffer for Parse; MemoryStream over an array reads that array in place, so
    /// Load must be called first.
    /// </summary>
    protected MemoryStream CreateStreamBuffer()
    {
        return new MemoryStream(theBuffer);
    }

    internal abstract bool Parse();

    protected internal abstract LRHeaderType HeaderType { get; }

    private static bool IsSpecification(byte lrHeader)
    {
        return lrHeader == (byte)LRHeaderType.Specification;
    }

    private static bool IsInformation(byte lrHeader)
    {
        return 
            lrHeader == (byte)LRHeaderType.InformationWell ||
            lrHeader == (byte)LRHeaderType.InformationJob ||
			lrHeader == (byte)LRHeaderType.InformationTool;
    }

    private static bool IsFileHeader(byte lrHeader)
    {
        return lrHeader == (byte)LRHeaderType.FileHeader;
    }

    #endregion

    #region IDisposable Members

    protected bool Disposed
    {
        get { return theDisposed; }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Releases the buffer only when called from Dispose, but marks the record disposed in both
    /// cases, so a second call does nothing.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!Disposed)
        {
            if (disposing)
            {
                theBuffer = null;
            }
        }

        theDisposed = true;
    }

    ~LogicalRecord()
    {
        Dispose(false);
    }
    #endregion

    #region IsFileTail

    internal static bool IsFileTail(byte lrHeader)
    {
        return lrHeader == (byte)LRHeaderType.FileTail;
    }

    #endregion
}

/// <summary>
/// Класс заголовка файла
/// </summary>
internal class LRFileHeader : LogicalRecord
{

    private const string space1 = "  ";
    private const string space2 = " ";
    private const string space3 = "  ";
    private const string space4 = "  ";

    /// <summary>
    /// Field widths of the header body; they add up to 56 bytes, and with the 2-byte logical-record
    /// header they give Size, 58.
    /// </summary>
    private const int fileNameSize = 10;
    private const int space1Size = 2;
    private const int measurementSublevelNameSize = 6;
    private const int versionNameSize = 8;
    private const int dateSize = 8;
    private const int space2Size = 1;
    private const int maxPhysicalRecordSizeLength = 5;
    private const int space3Size = 2;
    private const int fileTypeSize = 2;
    private const int space4Size = 2;
    private const int predFileNameSize = 10;

    internal const int Size = 58;

    /// <summary>
    /// Defaults used when a header is written without being parsed. The date is the current day as
    /// yy/MM/dd, eight characters to fill its field.
    /// </summary>
    private string fileName = LisIdentifierResource.HeaderFileName;
    private string measurementSublevelName = new string(' ', measurementSublevelNameSize);
    private string versionName = new string(' ', versionNameSize);
    private string date = DateTime.Today.ToString("yy'/'MM'/'dd", CultureInfo.InvariantCulture);
    /// <summary>
    /// Written as its decimal text; its length has to match the five-byte field, or the written
    /// record no longer matches Size.
    /// </summary>
    private string maxPhysicalRecordSize = PHRHeader.MaxSize.ToString(CultureInfo.InvariantCulture);
    private string fileType = "LO";
    private string predFileName = new string(' ', predFileNameSize);

    internal LRFileHeader() { }

    internal string FileName
    {
        get { return fileName; }
    }

    internal string Date
    {
        get { return date; }
    }

    internal string FileType
    {
        get { return fileType; }
    }

    internal string MaxPhysicalRecordSize
    {
        get { return maxPhysicalRecordSize; }
    }

    /// <summary>
    /// Reads the fields in the same order Write emits them. Any short read means the buffer ended
    /// early and makes the record invalid; the space fields are read only to move past them.
    /// </summary>
    internal override bool Parse()
    {
        MemoryStream stream = CreateStreamBuffer();
        BinaryReader reader = new BinaryReader(stream);
        try
        {
            byte[] bytes = reader.ReadBytes(fileNameSize);
            if (bytes.Length < fileNameSize) 
                return false;
            fileName = DataConverter.ToString( bytes );

            bytes = reader.ReadBytes(space1Size);
            if (bytes.Length < space1Size) return false;

            bytes = reader.ReadBytes(measurementSublevelNameSize);
            if (bytes.Length < measurementSublevelNameSize)
                return false;
            measurementSublevelName = DataConverter.ToString(bytes);

            bytes = reader.ReadBytes(versionNameSize);
            if (bytes.Length < versionNameSize)
                return false;
            versionName = DataConverter.ToString(bytes);

            bytes = reader.ReadBytes(dateSize);
            if (bytes.Length < dateSize)
                return false;
            date = DataConverter.ToString(bytes);

            bytes = reader.ReadBytes(space2Size);
            if (bytes.Length < space2Size) return false;

            bytes = reader.ReadBytes(maxPhysicalRecordSizeLength);
            if (bytes.Length < maxPhysicalRecordSize.Length) return false;
            maxPhysicalRecordSize = DataConverter.ToString(bytes);

            bytes = reader.ReadBytes(space3Size);
            if (bytes.Length < space3Size) return false;

            bytes = reader.ReadBytes(fileTypeSize);
            if (bytes.Length < fileTypeSize)
                return false;
            fileType = DataConverter.ToString(bytes);

            bytes = reader.ReadBytes(space4Size);
            if (bytes.Length < space4Size) return false;

            bytes = reader.ReadBytes(predFileNameSize);
            if (bytes.Length < predFileNameSize)
                return false;
            predFileName = DataConverter.ToString(bytes);
        }
        catch (IOException)
        { return false; }

        return true;
    }

    internal void Write(BinaryWriter writer)
    {
        // The whole header fits in one physical record whose length is Size, the logical-record
        // header included.
        PHRHeader phrh = new PHRHeader(Size);

        phrh.Write(writer);
        WriteHeader(writer);

        // Field widths come from the string lengths, so the layout stays at 58 bytes only while
        // each string keeps its field's width, as both the defaults and parsed values do.
        writer.Write(DataConverter.ToBytes(fileName));
        writer.Write(DataConverter.ToBytes(space1));
        writer.Write(DataConverter.ToBytes(measurementSublevelName));
        writer.Write(DataConverter.ToBytes(versionName));
        writer.Write(DataConverter.ToBytes(date));
        writer.Write(DataConverter.ToBytes(space2));
        writer.Write(DataConverter.ToBytes(maxPhysicalRecordSize));
        writer.Write(DataConverter.ToBytes(space3));
        writer.Write(DataConverter.ToBytes(fileType));
        writer.Write(DataConverter.ToBytes(space4));
        writer.Write(DataConverter.ToBytes(predFileName));
    }

    #region LogicalRecord Members

    internal override void AddToFile(LogicalFile logicalFile)
    {
        // Replaces any header set earlier on the same logical file.
        logicalFile.Header = this;
    }

    protected internal override LRHeaderType HeaderType
    {
        get { return LRHeaderType.FileHeader; }
    }

    public override string ToString()
    {
        return LISResources.FileHeader;
    }

    #endregion
}

/// <summary>
/// Класс логической записи информации
/// </summary>
internal class LRInformation : LogicalRecord
{
    /// <summary>
    /// Keeps the actual header byte so Write reproduces the same information type.
    /// </summary>
    private readonly LRHeaderType type;
    /// <summary>
    /// After Parse this holds only the components that CreateTables did not take into a table.
    /// </summary>
    private readonly List<InformationComponent> componentSet;
    private readonly ObjectCollection<InformationTable> tableSet; 

    internal LRInformation(LRHeaderType headerType)
    {
        type = headerType;
        componentSet = new List<InformationComponent>();
        tableSet = new ObjectCollection<InformationTable>(true);
    }

    internal List<InformationComponent> ComponentSet
    {
        get { return componentSet; }
    }

    internal ObjectCollection<InformationTable> TableSet
    {
        get { return tableSet; }
    }

    /// <summary>
    /// Mnemonic given to table header components on writing; Parse recognises them by type, not by
    /// this text.
    /// </summary>
    private const string defaultHeaderTableMnemonics = "TYPE";

    internal void Write(BinaryWriter writer)
    {
        List<InformationComponent> allComponents = new List<InformationComponent>(ComponentSet);
        // Loose components come first, followed by every table turned back into components, all in
        // one run that is then split.
        allComponents.AddRange(CreateInformationComponentsFromTables());

        IList<List<InformationComponent>> splittedComponents =
            DivideComponentsByPhysicalRecords(allComponents);

        for (int i = 0; i < splittedComponents.Count; i++)
        {
            int recordSize = ComputeRecordSize(splittedComponents[i]);
            
            // Only the first piece carries the logical-record header, so only its length grows by
            // HeaderSize and only it writes that header.
            if (i == 0)
            {
                recordSize += HeaderSize;
            }
            
            PHRHeader phrh = new PHRHeader(recordSize);
            // Pieces are chained by flags: with three pieces the first has Next, the middle one
            // both, the last only Previous; a single piece has neither.
            if (i < splittedComponents.Count - 1)
            {
                phrh.Next = true;
            }
            if (i > 0)
            {
                phrh.Previous = true;
            }
            
            phrh.Write(writer);
            
            if (i == 0)
            {
                WriteHeader(writer);
            }

            foreach (InformationComponent component in splittedComponents[i])
            {
                component.Write(writer);
            }
        }        
    }

    internal void AddComponent(string mnem, string unit, string data)
    {
        InformationComponent component = new InformationComponent();

        // Mnemonic and units are cut to 4 characters and data to 255, keeping each within its
        // field size.
        if (unit.Length <= 4)
            component.Units = unit;
        else 
            component.Units = unit.Substring(0, 4);
        
        if (mnem.Length <= 4)
            component.Mnemonics = mnem;
        else 
            component.Mnemonics = mnem.Substring(0, 4);
        
        if (data.Length <= 255)
            component.Data = data;
        else 
            component.Data = data.Substring(0, 255);

        // Called after Data is set, so the stored length matches the data actually kept.
        component.SetDataLength();
        component.Type = InformationComponentType.BeginBlock;

        ComponentSet.Add(component);
    }

    #region LogicalRecord Members

    internal override bool Parse()
    {
        // Emptied first, so parsing again does not duplicate components or tables.
        componentSet.Clear();
        tableSet.Clear();

        MemoryStream stream = CreateStreamBuffer();

        // Components are read until the buffer ends; the first one that fails to read stops
        // parsing, and those read before it are kept.
        while (stream.Position < stream.Length)
        {
            try
            {
                InformationComponent component = new InformationComponent();
                component.Read(stream);
                componentSet.Add(component);
            }
            catch (IOException)
            { break; }
            catch (DataConverterException)
            { break; }
        }

        CreateTables();

        // A record counts as valid if it produced at least one table or one loose component.
        return tableSet.Count > 0 || componentSet.Count > 0;
    }

    internal override void AddToFile(LogicalFile logicalFile)
    {
        logicalFile.AddInformation(this);
    }

    protected internal override LRHeaderType HeaderType
    {
        get { return type; }
    }

    #endregion

    public override string ToString()
    {
        return LISResources.InformationBlock;
    }

    #region private methods

    /// <summary>
    /// Groups components into tables: a HeaderTable component starts a new table, each BeginBlock
    /// starts a new row, and BeginBlock and Parameter components add values to the current row. For
    /// example, header T, then BeginBlock A=1, Parameter B=2, BeginBlock A=3 gives table T with two
    /// rows and columns A and B. Components before the first header, and other types inside a
    /// table, stay loose.
    /// </summary>
    private void CreateTables()
    {
        InformationTable table = null;

        // The loop runs over a copy because grouped components are removed from componentSet as
        // they are used.
        List<InformationComponent> listComponentSet =
            new List<InformationComponent>(componentSet);

        foreach (InformationComponent component in listComponentSet)
        {
            if (component.Type == InformationComponentType.HeaderTable)
            {
                if (table != null)
                {
                    // A table with no columns is dropped, although its header component has
                    // already been taken out of the loose set.
                    if (table.ColumnCount > 0)
                        tableSet.Add(table);
                }
                table = new InformationTable();
                table.Header = component.Data;
                this.componentSet.Remove(component);
            }
            else
            {
                if (table != null)
                {
                    if (component.Type == (byte)InformationComponentType.BeginBlock)
                    {
                        table.CreateRow();
                    }

                    if (component.Type == (byte)InformationComponentType.BeginBlock ||
                        (byte)component.Type == (byte)InformationComponentType.Parameter)
                    {
                        table.AddParameter(component.Mnemonics, component.Data);
                        this.componentSet.Remove(component);
                    }
                }
            }
        }
        
        if (table != null)
        {
            if (table.ColumnCount > 0)
                tableSet.Add(table);
        }
    }

    /// <summary>
    /// Reverses CreateTables: one header component per table, then for each row its first column as
    /// BeginBlock and the others as Parameter, so parsing the written record rebuilds the same
    /// rows.
    /// </summary>
    private IEnumerable<InformationComponent> CreateInformationComponentsFromTables()
    {
        List<InformationComponent> informationComponents = new List<InformationComponent>();

        foreach (InformationTable table in tableSet)
        {
            InformationComponent header = new InformationComponent();
            header.Data = table.Header;
            header.SetDataLength();
            header.Mnemonics = defaultHeaderTableMnemonics;
            header.Type = InformationComponentType.HeaderTable;
            informationComponents.Add(header);

            for (int i = 0; i < table.RowCount; i++)
            {
                bool firstMnemonics = true;
                foreach (string mnemonics in table.MnemonicsSet)
                {
                    InformationComponent ic = new InformationComponent();
                    ic.Data = table[mnemonics][i];
                    ic.SetDataLength();
                    ic.Mnemonics = mnemonics;
                    if (firstMnemonics)
                    {
                        ic.Type = InformationComponentType.BeginBlock;
                    }
                    else
                    {
                        ic.Type = InformationComponentType.Parameter;
                    }

                    informationComponents.Add(ic);
                    firstMnemonics = false;
                }
            }
        }

        return informationComponents;
    }

    /// <summary>
    /// Starts a new piece when adding the next component would push the piece past
    /// PHRHeader.MaxSize, counting both the physical and logical header in every piece. An empty
    /// input still yields one empty list, so Write emits one physical record holding just the
    /// logical-record header.
    /// </summary>
    private static IList<List<InformationComponent>> DivideComponentsByPhysicalRecords(IEnumerable<InformationComponent> allComponents)
    {
        Collection<List<InformationComponent>> splittedComponents = new Collection<List<InformationComponent>>();
        int currentRecordSize = 0;
        List<InformationComponent> list = new List<InformationComponent>();
        foreach (InformationComponent component in allComponents)
        {
            if (currentRecordSize + component.Size + PHRHeader.Size + HeaderSize > PHRHeader.MaxSize)
            {
                splittedComponents.Add(list);
                list = new List<InformationComponent>();
                currentRecordSize = 0;
            }
            currentRecordSize += component.Size;
            list.Add(component);
        }
        splittedComponents.Add(list);
        return splittedComponents;
    }

    /// <summary>
    /// Sum of component sizes only; Write adds HeaderSize for the first piece, while the physical
    /// header's own size is not included.
    /// </summary>
    private static int ComputeRecordSize(List<InformationComponent> list)
    {
        int recordSize = 0;
        foreach (InformationComponent component in list)
        {
            recordSize += component.Size;
        }
        return recordSize;
    }

    #endregion

    protected override void Dispose(bool disposing)
    {
        if (!Disposed)
        {
            if (disposing)
            {
                // The collections are emptied before the base class releases the byte buffer and
                // sets the disposed flag.
                componentSet.Clear();
                tableSet.Clear();
            }
        }

        base.Dispose(disposing);
    }
}
}
