/*
 * Structured record that wraps one inner record and writes it as its data; a null inner record
 * writes nothing.
 */
using System.IO;

namespace TALBERO.Saving
{
  public abstract class SimpleStructuredDataRecord : StructuredDataRecord
  {
    protected BaseDataRecord record;

    protected override void WriteData(StreamWriter target)
    {
      if(record != null) {
        record.Write(target);
      }
    }

    public SimpleStructuredDataRecord(BaseDataRecord r)
    {
      record = r;
    }
  }
}
