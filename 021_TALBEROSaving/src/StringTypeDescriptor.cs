/*
 * Describes String, using its plain Type.Name as the name, with no generic parameters or internal
 * types. The data record is built from the name alone.
 */
using System;

namespace TALBERO.Saving
{
  public class StringTypeDescriptor : TypeDescriptor
  {
    public StringTypeDescriptor()
      : base (typeof(String))
    {}

    protected override void ParseType()
    {
      if(target != null) {
        name = target.Name;
      }
    }

    public override Boolean HasInternalTypes()
    {
      return false;
    }

    public override StorageType StorageType { get { return StorageType.String; } }

    protected override TypeDataRecord GetDataRecord()
    {
      TypeDataRecord record = typeRecord = new TypeDataRecord(name, null);
      return record;
    }
  }
}
