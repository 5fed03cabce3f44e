/*
 * Items of the save model that pair a type descriptor with a data record built on demand. A member
 * value item turns its held value into a MemberValueDataValue record.
 */
using System;

namespace TALBERO.Saving
{
  public abstract class DataItem
  {
    protected TypeDescriptor type;
    protected BaseDataRecord dataRecord;
    protected abstract BaseDataRecord GetDataRecord();

    public DataItem(TypeDescriptor t)
    {
      type = t;
    }

    /// <summary>
    /// Builds only once: the type's record is created first, then this item's, and later calls keep
    /// the first record.
    /// </summary>
    public void CreateDataRecord()
    {
      if (dataRecord == null)
      {
        type.CreateDataRecord();
        dataRecord = GetDataRecord();
      }
    }
    public BaseDataRecord ItemDataRecord { get { return dataRecord; } }
    public TypeDescriptor Type { get { return type; } }
    public override string ToString()
    {
      string result;
      if (type != null)
      {
        result = '{' + type.ToString() + '}';
      }
      else
      {
        result = string.Empty;
      }
      return result;
    }
  }

  public abstract class MemberValueDataItem : DataItem
  {

    public MemberValueDataItem(TypeDescriptor t)
      : base(t)
    {
    }
  }

  public class MemberValueValue : MemberValueDataItem
  {
    protected object value;
    public MemberValueValue(TypeDescriptor t, object x)
      : base(t)
    {
      value = x;
    }

    protected override BaseDataRecord GetDataRecord()
    {
      MemberValueDataValue result = new MemberValueDataValue(value);
      return result;
    }

    public object MemberValue { get { return value; } }

    /// <summary>
    /// Shows NULL for a null value, otherwise the value's own text.
    /// </summary>
    public override string ToString()
    {
      string result;
      if (value != null)
      {
        result = value.ToString();
      }
      else
      {
        result = "NULL";
      }
      return result;
    }
  }
}
