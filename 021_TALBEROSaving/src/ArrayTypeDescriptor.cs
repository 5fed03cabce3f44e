/*
 * Describes an array type for saving by splitting it into element type, rank and array kind, and
 * building a descriptor for the element type. The element descriptor is returned as the single
 * internal type, so registries add it too. The array's name is the element's full name followed by
 * an index suffix.
 */
using System;
using System.Collections.Generic;

namespace TALBERO.Saving
{
  public class ArrayTypeDescriptor : TypeDescriptor
  {
    protected TypeDescriptor elementType;
    protected ArrayType atype;
    protected ArrayElementType aetype;
    protected int rank;

    public ArrayTypeDescriptor(Type t) : base(t)
    {

    }

    /// <summary>
    /// Runs from the base constructor, so only target is set at this point. The element
    /// descriptor's record is created first because its full string forms the start of name.
    /// </summary>
    protected override void ParseType()
    {
      if(target != null) {
        Type elType;

        Utilities.GetArrayType(target, out elType, out rank, out atype);

        elementType = TypeDescriptor.CreateTypeDescriptor(elType);
        elementType.CreateDataRecord();

        aetype = Utilities.StorageToArrayElementType(elementType.StorageType);

        name = elementType.TypeRecord.GetFullString() + Utilities.GetArrayIndexes(rank, atype);
      }
    }

    public TypeDescriptor ElementTypeDescriptor { get { return elementType; } }
    public ArrayType ArrayType { get { return atype; } }
    public ArrayElementType ElementType { get { return aetype; } }
    public int ArrayRank { get { return rank; } }

    public override Boolean HasInternalTypes()
    {
      return true;
    }

    public override List<TypeDescriptor> GetInternalTypes()
    {
      List<TypeDescriptor> result = base.GetInternalTypes();

      if(result == null) {
        result = new List<TypeDescriptor>();
      }

      result.Add(elementType);

      return result;
    }

    public override StorageType StorageType { get { return StorageType.Array; } }

    protected override TypeDataRecord GetDataRecord()
    {
      elementType.CreateDataRecord();

      TypeDataRecord record = new TypeDataRecord(name, null);
      return record;
    }
  }
}
