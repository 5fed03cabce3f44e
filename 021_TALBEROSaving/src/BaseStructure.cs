/*
 * Holds the descriptors of the types met while saving or loading, together with the object items,
 * and looks descriptors up by Type or by full name. GetTypeDescriptor creates and registers a
 * descriptor on first use. Registration also walks each descriptor's internal types (generic
 * arguments, array element) so those are registered as well. ClearStructure must run before any
 * lookup, because both lists start out null.
 */
using System;
using System.Collections.Generic;

namespace TALBERO.Saving
{
  public class BaseStructure
  {
    protected List<TypeDescriptor> types;
    protected List<BaseObjectDataItem> items;
    protected TypeProvider typeProvider;

    protected virtual void ClearStructure()
    {
      types = new List<TypeDescriptor>();
      items = new List<BaseObjectDataItem>();
    }

    protected TypeDescriptor FindTypeDescriptor(Type type)
    {
      TypeDescriptor result = null;

      for (int i = 0; i < types.Count; i++) {
        if (types[i].TargetType == type) {
          return types[i];
        }
      }

      return result;
    }

    /// <summary>
    /// Compares FullName, which builds each descriptor's data record as a side effect of the scan.
    /// </summary>
    protected TypeDescriptor FindTypeDescriptor(String type)
    {
      TypeDescriptor result = null;

      for (int i = 0; i < types.Count; i++) {
        if (types[i].FullName == type) {
          return types[i];
        }
      }

      return result;
    }

    /// <summary>
    /// The descriptor itself is appended with no duplicate check. Only its internal types are
    /// skipped when one with the same TargetType is already present, and new ones are added
    /// recursively in the same way.
    /// </summary>
    protected void AddTypeDescriptor(TypeDescriptor type)
    {
      types.Add(type);

      if(type.HasInternalTypes()) {
        List<TypeDescriptor> internals = type.GetInternalTypes();

        if(internals != null && internals.Count > 0) {
          for (int i = 0; i < internals.Count; i++ ) {
            TypeDescriptor exist = FindTypeDescriptor(internals[i].TargetType);
            if (exist == null) {
              AddTypeDescriptor(internals[i]);
            }
          }
        }
      }

    }

    protected TypeDescriptor GetTypeDescriptor(Type type)
    {
      TypeDescriptor result = FindTypeDescriptor(type);

      if (result == null) {
        result = TypeDescriptor.CreateTypeDescriptor(type);
        AddTypeDescriptor(result);
      }

      return result;

    }

    public ulong TypeCount { get { return types == null ? 0 : (ulong)types.Count; } }
    public ulong ItemCount { get { return items == null ? 0 : (ulong)items.Count; } }

    public List<TypeDescriptor> Types { get { return types; } }
    public List<BaseObjectDataItem> Items { get { return items; } }

    /// <summary>
    /// Returns null, not an empty list, when nothing has errors. Error items are returned as they
    /// are; an object with error fields is represented by a new item with its ID and type, carrying
    /// only those fields.
    /// </summary>
    public List<BaseObjectDataItem> GetErrorItems()
    {
      List<BaseObjectDataItem> result = null;

      if(items != null) {
        for(int i = 0, tot = items.Count; i < tot; i++) {
          BaseObjectDataItem io = null;

          if(items[i] is ErrorObjectDataItem) {
            io = items[i];
          } else {
            ObjectDataItem objItem = items[i] as ObjectDataItem;

            if(objItem != null && objItem.HasErrorFields) {
              List<FieldDataItem> errFlds = objItem.GetErrorFields();

              ObjectDataItem tmp = new ObjectDataItem(objItem.ID64, objItem.Type);
              tmp.Fields.AddRange(errFlds);

              io = tmp;
            }
          }

          if(io != null) {
            if(result == null) result = new List<BaseObjectDataItem>();

            result.Add(io);
          }
        }
      }

      return result;
    }
  }
}
