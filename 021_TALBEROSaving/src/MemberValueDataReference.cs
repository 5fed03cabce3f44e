/*
 * Wraps object identifiers as ID64 and writes a single reference as its number, or NULL when there
 * is none. StringConverter reads that text back and maps NULL to null.
 */
using System;
using System.IO;

namespace TALBERO.Saving
{
  public class ID64
  {
    protected ulong id;

    public ID64(ulong x)
    {
      id = x;
    }

    public ulong ID { get {return id; } }

    /// <summary>
    /// ulong.Parse throws on text that is not a non-negative integer within range.
    /// </summary>
    public static object StringConverter(String value, Type type)
    {
      if(value == "NULL") return null;
      ulong x = ulong.Parse(value);
      return new ID64(x);
    }
  }

  public class MemberValueDataReference : MemberValueDataRecord
  {
    protected ID64 id;

    protected override String GetFormatID()
    {
      return "REFERENCE";
    }

    protected override void WriteValue(StreamWriter target)
    {
      if(id == null) {
        target.WriteLine("NULL");
      } else {
        target.WriteLine(Utilities.PrimitiveToString(id.ID));
      }
    }

    public MemberValueDataReference(ID64 x)
    {
      id = x;
    }
  }
}
