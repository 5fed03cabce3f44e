/*
 * Writes one named member: a header made of tag, name and type record, then the wrapped value
 * record between parenthesis lines.
 */
using System;
using System.IO;

namespace TALBERO.Saving
{
  public abstract class MemberDataRecord : SimpleStructuredDataRecord
  {
    protected String memberName;
    protected TypeDataRecord typeData;

    protected abstract String GetMemeberID();

    protected virtual String GetMemberName()
    {
      return memberName;
    }

    /// <summary>
    /// For a field named count the first line reads "FIELD count:" followed by the type record's
    /// text, then comes a line holding only an opening parenthesis.
    /// </summary>
    protected override void BeginWrite(System.IO.StreamWriter target)
    {
      target.Write(GetMemeberID() + ' ' + GetMemberName() + ':');
      typeData.Write(target);
      target.WriteLine();
      target.WriteLine('(');
    }

    protected override void EndWrite(System.IO.StreamWriter target)
    {
      target.WriteLine(')');
    }

    public MemberDataRecord(String name, TypeDataRecord type, MemberValueDataRecord r) : base (r)
    {
      memberName = name;
      typeData = type;
    }
  }
}
