/*
 * Writes a stream's contents as a value record whose parameters give the stream length and
 * position separated by a colon. A null stream writes NULL and has no parameters.
 */
using System;
using System.IO;

namespace TALBERO.Saving
{
  public class MemberValueDataBinary : MemberValueDataRecord
  {
    protected Stream source;

    protected override String GetFormatID()
    {
      return "BINARY";
    }

    protected override String GetParameters()
    {
      String result;

      if(source == null) {
        result = String.Empty;
      } else {
        ulong len = (ulong) source.Length;
        ulong pos = (ulong) source.Position;

        result = Utilities.PrimitiveToString(len) + ':' + Utilities.PrimitiveToString(pos);
      }

      return result;
    }

    /// <summary>
    /// The line break before the data is written only for a non-empty stream, so an empty stream
    /// produces just the closing line break.
    /// </summary>
    protected override void WriteValue(StreamWriter target)
    {
      if(source == null) {
        target.Write("NULL");
        target.WriteLine();
      } else {
        if(source.Length > 0) {
          target.WriteLine();
        }

        Utilities.CopyStreamValue(source, target);

        target.WriteLine();
      }
    }

    public MemberValueDataBinary(Stream s)
    {
      source = s;
    }
  }
}
