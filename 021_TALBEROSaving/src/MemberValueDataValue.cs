/*
 * Writes one primitive value as a single line, formatted by Utilities.PrimitiveToString, under the
 * format tag VALUE.
 */
using System;
using System.IO;

namespace TALBERO.Saving
{
  public class MemberValueDataValue : MemberValueDataRecord
  {
    protected Object value;

    protected override String GetFormatID()
    {
      return "VALUE";
    }

    protected override void WriteValue(System.IO.StreamWriter target)
    {
      String valueStr = Utilities.PrimitiveToString(value);

      target.WriteLine(valueStr);
    }

    public MemberValueDataValue(Object v)
    {
      value = v;
    }
  }
}
