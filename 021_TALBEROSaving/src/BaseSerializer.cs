/*
 * Writes an object graph as text in three sections (version attributes, data attributes, then the
 * object records) and reads that text back into an object. Call PrepareSerialization before
 * Serialize: it builds the write structure and the data attributes from the root. Call
 * PrepareDeserialization before Deserialize: it opens the input, reads the version and attribute
 * sections, and keeps the reader in currentReader. Deserialize then reads the data section from
 * where that reader stopped and rebuilds the root. Subclasses supply only the streams, and
 * FileSerializer opens one named file for both directions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Reflection;

namespace TALBERO.Saving
{
  public abstract class BaseSerializer
  {
    /// <summary>
    /// Holds the graph to write, or the one rebuilt by ReconstructData; PrepareDeserialization
    /// clears it.
    /// </summary>
    protected object root;
    protected VersionAttributes versionAttributes;
    protected DataAttributes dataAttributes;
    protected WriteStructure writeStructure;
    protected ReadStructure readStructure;
    /// <summary>
    /// Opened by PrepareDeserialization and left positioned after the attribute section, so
    /// Deserialize continues from there; Deserialize disposes it.
    /// </summary>
    protected StreamReader currentReader;
    protected abstract StreamWriter GetOutStream();
    protected abstract StreamReader GetInStream();

    protected BaseSerializer(object data, VersionAttributes v)
    {
      root = data;
      versionAttributes = v;
    }
    /// <summary>
    /// Leaves root null, so PrepareSerialization returns false; this form suits reading only.
    /// </summary>
    protected BaseSerializer( VersionAttributes v)
    {
      versionAttributes = v;
    }

    /// <summary>
    /// The sections go out in the order the reader consumes them: version, attributes, data.
    /// Changing the order breaks ReadVersion and ReadDataAttributes. Needs writeStructure and
    /// dataAttributes from PrepareSerialization.
    /// </summary>
    protected virtual bool DoSerialize(StreamWriter w)
    {
      writeStructure.CreateDataRecords();
      List<BaseObjectDataRecord> records = writeStructure.GetRecords();
      SimpleSectionDataRecord versiondata;
      {
        AttributeItem version = new AttributeItem(versionAttributes);
        versiondata = new VersionDataRecord(version.PropertyRecords);
      }
      SimpleSectionDataRecord attndata;
      {
        AttributeItem attrs = new AttributeItem(dataAttributes);
        attndata = new AttributesDataRecord(attrs.PropertyRecords);
      }
      DataDataRecord datarecord = new DataDataRecord(records);
      versiondata.Write(w);
      attndata.Write(w);
      datarecord.Write(w);
      w.Flush();
      return true;
    }
    protected virtual bool DoDeserialize(StreamReader r)
    {
      bool result = ReadDataSection(r);
      return result;
    }
    /// <summary>
    /// Any exception gives false, including the null reference raised when PrepareSerialization was
    /// not run. The writer is disposed either way.
    /// </summary>
    public bool Serialize()
    {
      bool result = false;
      try
      {
        using (StreamWriter w = GetOutStream())
        {
          result = DoSerialize(w);
        }
      }
      catch (Exception E)
      {
        result = false;
      }
      return result;
    }
    /// <summary>
    /// True only when the data section was read and reconstruction succeeded; ReconstructData runs
    /// even after a failed read. The reader is disposed here, so a second call needs a new
    /// PrepareDeserialization.
    /// </summary>
    public bool Deserialize()
    {
      bool result = false;
      try
      {
        using (StreamReader r = currentReader)
        {
          bool dorec = DoDeserialize(r);
          bool data = ReconstructData();
          result = (dorec == true && data == true);
        }
      }
      catch (Exception E)
      {
        result = false;
      }
      return result;
    }
    public virtual bool PrepareSerialization()
    {
      writeStructure = null;
      dataAttributes = null;
      bool result = false; ;
     
      if (root != null)
      {
        writeStructure = new WriteStructure();
        // Refreshes the global type repository before the structure looks up any types.
        TypeRepository.Global.UpdateDomainTypes();

        // The three lookups are passed as delegates to the overridable GetType, GetGeneric and
        // GetWrapper, so subclasses can change type resolution for both writing and reading.
        TypeProvider provider = new TypeProvider(GetType, GetGeneric, GetWrapper);    
        writeStructure.CreateStructure(root, provider);
        // The attributes record the root type name, item count and type count of the structure
        // just built.
        dataAttributes = new DataAttributes(writeStructure.RootTypeName, writeStructure.ItemCount, writeStructure.TypeCount);
        result = true;
      }
      return result;
    }
    public virtual bool PrepareDeserialization()
    {
      bool result = false;
      root = null;
      try
      {
        currentReader = GetInStream();
        if (currentReader != null)
        {
          result = ReadVersion(currentReader);
          if (result)
          {
            result = ReadDataAttributes(currentReader);
          }
        }
      }
      catch (Exception E)
      {
        // On failure the reader is closed here; on success it stays open for Deserialize.
        if (currentReader != null)
        {
          currentReader.Close();
        }
        result = false;
      }
      return result;
    }

    /// <summary>
    /// Copies each simple property record onto the stored property of section with the same name;
    /// unknown names and non-simple records are skipped. Returns true if at least one value was
    /// set, and false for a null or empty record list.
    /// </summary>
    protected virtual bool SetSectionAttributeValues(SimpleSectionDataRecord sectiondata, Attributes section)
    {
      bool result = false;
      if (sectiondata != null && sectiondata.Records != null && sectiondata.Records.Count > 0)
      {
        List<PropertyInfo> props;
        Utilities.GetStoredProperties(section, out props);
        for (int ind = sectiondata.Records.Count, jj = 0; jj < ind; jj++)
        {
          SimplePropertyDataRecord item = sectiondata.Records[jj] as SimplePropertyDataRecord;
          if (item != null)
          {
            PropertyInfo prop = Utilities.FindProperty(props, item.Name);
            if (prop != null)
            {
              bool iscopy = Utilities.SetPrimitivePropertyValue(section, prop, item.Value);
              if (iscopy)
              {
                result = true;
              }
            }
          }
        }

      }
      return result;
    }
    /// <summary>
    /// Three steps, each needing the one before: locate the section in the stream, read its
    /// property values, copy them onto section. An exception gives false.
    /// </summary>
    protected virtual bool ReadSectionAttributes(StreamReader reader, SimpleSectionDataRecord sectiondata, Attributes section)
    {
      bool result = false;
      try
      {
        result = sectiondata.Find(reader);
        if (result)
        {
          result = sectiondata.ReadPropertyValues(reader);
          if (result)
          {
            result = SetSectionAttributeValues(sectiondata, section);
          }
        }
      }
      catch (Exception E)
      {
        result = false;
      }
      return result;
    }
    protected virtual bool ReadVersion(StreamReader reader)
    {
      VersionDataRecord record = new VersionDataRecord();
      bool result = ReadSectionAttributes(reader, record, versionAttributes);
      return result;
    }
    protected virtual bool ReadDataAttributes(StreamReader reader)
    {
      AttributesDataRecord record = new AttributesDataRecord();
      // A fresh DataAttributes receives the values read, replacing anything PrepareSerialization
      // built.
      dataAttributes = new DataAttributes();
      bool result = ReadSectionAttributes(reader, record, dataAttributes);
      return result;
    }
    protected virtual bool GetType(string name, out Type type)
    {
      type = TypeRepository.Global.FindType(name);
      bool result = type != null;
      return result;
    }
    protected virtual bool GetGeneric(string name, out Type type)
    {
      type = TypeRepository.Global.FindGenericType(name);
      bool result = type != null;
      return result;
    }
    /// <summary>
    /// Maps a type to the data class of its registered wrapper; wrapper stays null when no wrapper
    /// is found.
    /// </summary>
    protected virtual bool GetWrapper(Type target, out Type  wrapper)
    {
      wrapper = null;
      Wrappers.WrapperClass wrapclass = TypeRepository.Global.FindWrapper(target);
      bool result = wrapclass != null;
      if (result)
      {
        wrapper = wrapclass.DataClass;
      }
      return result;
    }
    protected virtual bool ReadDataSection(StreamReader reader)
    {
      readStructure = new ReadStructure();
      TypeRepository.Global.UpdateDomainTypes();
      TypeProvider provider = new TypeProvider(GetType, GetGeneric, GetWrapper);
      bool result = readStructure.Read(reader, provider, Instantiatializer.Global);
      return result;
    }
    protected virtual bool ReconstructData()
    {
      bool result = readStructure.Reconstruct();
      root = readStructure.RootObject;
      return result;
    }
    public WriteStructure WriteStructure { get { return writeStructure; } }
    public ReadStructure ReadStructure { get { return readStructure; } }
    public object Root { get { return root; } }
    /// <summary>
    /// The read structure takes precedence when both exist; returns null when neither has been
    /// built.
    /// </summary>
    public List<BaseObjectDataItem> GetErrorInformation()
    {
      List<BaseObjectDataItem> result = null;
      if (readStructure != null)
      {
        result = readStructure.GetErrorItems();
      }
      else if (writeStructure != null)
      {
        result = writeStructure.GetErrorItems();
      }
      return result;
    }

  }

  public class FileSerializer : BaseSerializer
  {
    protected string currentFileName;
    protected override StreamWriter GetOutStream()
    {
      // Writes UTF-16 and overwrites any existing file. File.OpenText in GetInStream defaults to
      // UTF-8 but detects the byte order mark this writer emits.
      StreamWriter result = new StreamWriter(currentFileName, false, System.Text.Encoding.Unicode);
      return result;
    }
    protected override StreamReader GetInStream()
    {
      StreamReader result = File.OpenText(currentFileName);
      return result;
    }
    public FileSerializer(object data, VersionAttributes v, string fileName)
      : base(data, v)
    {
      currentFileName = fileName;
    }
    public FileSerializer(VersionAttributes v, string fileName)
      : base(v)
    {
      currentFileName = fileName;
    }
  }
}
