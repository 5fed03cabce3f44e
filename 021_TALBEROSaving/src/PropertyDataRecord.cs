/*
 * Member record for a property; its header line starts with the tag PROPERTY.
 */
using System;

namespace TALBERO.Saving
{
  public class PropertyDataRecord : MemberDataRecord
  {
    protected override String GetMemeberID()
    {
      return "PROPERTY";
    }

    public PropertyDataRecord(String name, TypeDataRecord type, MemberValueDataRecord r) : base (name, type, r)
    {
    }
  }
}
