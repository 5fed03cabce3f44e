/*
 * Describes a type that is saved field by field. It collects the type's fields keyed by member
 * name after the base constructor has parsed the name and generic arguments.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

namespace TALBERO.Saving
{
  public class StructuredTypeDescriptor : TypeDescriptor
  {
    protected Dictionary<String, FieldInfo> fields;

    /// <summary>
    /// When two fields map to the same member name, the first in the order returned by
    /// Utilities.GetAllFields is kept. fields stays null for a null target, and FieldCount then
    /// reports 0.
    /// </summary>
    protected virtual void ExtractDataMembers()
    {
      fields = null;
      if(target != null) {
        fields = new Dictionary<String, FieldInfo>();
        List<FieldInfo> allFields;

        int fieldCount = Utilities.GetAllFields(target, out allFields);
        if(fieldCount > 0) {
          for(int i = 0; i < fieldCount; i++) {
            String fieldName = Utilities.GetMemberName(allFields[i]);
            if(!fields.ContainsKey(fieldName)) {
              fields.Add(fieldName, allFields[i]);
            }
          }
        }

      }
    }

    public StructuredTypeDescriptor(Type t) : base (t)
    {
      ExtractDataMembers();
    }

    public override StorageType StorageType { get { return StorageType.Structured; } }

    public Dictionary<String, FieldInfo> Fields { get { return fields; } }
    public int FieldCount { get { return fields == null ? 0 : fields.Count; } }
  }
}
