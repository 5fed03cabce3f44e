/*
 * Text records that write the saved format. A value record emits a format tag, optional
 * angle-bracketed parameters and '=', then its value. A structured record emits a header, its
 * child records in list order, then a footer. An object record heads its block with its id and
 * type record and puts its children between braces, each brace on its own line.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TALBERO.Saving
{
  public abstract class BaseDataRecord
  {
    public abstract void Write(StreamWriter target);
  }

  public abstract class MemberValueDataRecord : BaseDataRecord
  {
    protected abstract string GetFormatID();
    protected abstract void WriteValue(StreamWriter target);

    /// <summary>
    /// For example, the string "abc" writes VALUE&lt;3&gt;= and then the value on the next line.
    /// </summary>
    public override void Write(StreamWriter target)
    {
      target.Write(GetFormatID() + Parameters + '=');
      WriteValue(target);
    }
    protected virtual string GetParameters() { return string.Empty; }
    /// <summary>
    /// Wraps non-empty parameters in angle brackets; an empty result writes no brackets at all.
    /// </summary>
    public string Parameters
    {
      get
      {
        string s = GetParameters();
        if (!string.IsNullOrEmpty(s))
        {
          s = '<' + s + '>';
        }
        return s;
      }
    }
  }

  public abstract class ObjectValueDataRecord : MemberValueDataRecord
  {
    protected override string GetFormatID()
    {
      return "VALUE";
    }
  }

  public class StringValueDataRecord : ObjectValueDataRecord
  {
    protected string value;
    public StringValueDataRecord(string x) : base() { value = x; }

    /// <summary>
    /// The parameter is the character count, 0 for a null or empty string, so a string record
    /// always carries one, such as &lt;0&gt;.
    /// </summary>
    protected override string GetParameters()
    {
      int length;
      if (string.IsNullOrEmpty(value))
      {
        length = 0;
      }
      else
      {
        length = value.Length;
      }
      return length.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    protected override void WriteValue(StreamWriter target)
    {
      // Null and empty strings write only the line break after '=', so a reader sees length 0 and
      // no value line.
      if (!string.IsNullOrEmpty(value))
      {
        target.WriteLine();
        Utilities.WriteStringValue(value, target);
      }
      target.WriteLine();
    }
  }
  public abstract class StructuredDataRecord : BaseDataRecord
  {
    protected abstract void BeginWrite(StreamWriter target);
    protected abstract void EndWrite(StreamWriter target);
    protected abstract void WriteData(StreamWriter target);
    public override void Write(StreamWriter target)
    {      
      BeginWrite(target);
      WriteData(target);
      EndWrite(target);
    }
  }

  public abstract class ListDataRecord : StructuredDataRecord
  {
    protected List<BaseDataRecord> records;
    protected override void WriteData(StreamWriter target)
    {
      if (records != null)
      {
        for (int index = 0; index < records.Count; index++)
        {
          records[index].Write(target);
        }
      }
    }
    /// <summary>
    /// Created on first access, so subclass constructors can add children straight away.
    /// </summary>
    public List<BaseDataRecord> Records
    {
      get
      {
        if (records == null)
        {
          records = new List<BaseDataRecord>();
        }
        return records;
      }
    }
  }

  public class BaseObjectDataRecord : ListDataRecord
  {
    protected UInt64 id64;
    protected TypeDataRecord typeData;
    protected override void BeginWrite(StreamWriter target)
    {
      // For example, id 42 writes OBJECT#42: followed by the type record.
      target.Write("OBJECT" + '#' + id64.ToString(System.Globalization.CultureInfo.InvariantCulture) + ':');
      typeData.Write(target);
      target.WriteLine();
      target.WriteLine('{');
    }
    protected override void EndWrite(StreamWriter target)
    {
      target.WriteLine('}');
    }
    public BaseObjectDataRecord(TypeDataRecord t, UInt64 id)
      : base()
    {
      typeData = t;
      id64 = id;
    }
  }

  public class ObjectDataRecord : BaseObjectDataRecord
  {
    public ObjectDataRecord(TypeDataRecord t, UInt64 id)
      : base(t, id)
    { }
  }

  public class StringDataRecord : BaseObjectDataRecord
  {
    public StringDataRecord(TypeDataRecord t, UInt64 id, string x)
      : base(t, id)
    {
      Records.Add(new StringValueDataRecord(x));
    }
  }

  public class PrimitiveObjectDataRecord : BaseObjectDataRecord
  {
    public PrimitiveObjectDataRecord(TypeDataRecord t, UInt64 id, object x)
      : base(t, id)
    {
      Records.Add(new MemberValueDataValue(x));
    }
  }

}
