/*
 * Member record for a field; its header line starts with the tag FIELD.
 */
using System;

namespace TALBERO.Saving
{
  public class FieldDataRecord : MemberDataRecord
  {
    protected override String GetMemeberID()
    {
      return "FIELD";
    }

    public FieldDataRecord(String name, TypeDataRecord type, MemberValueDataRecord r) : base (name, type, r)
    {
    }
  }
}
