/*
 * Descriptor for primitive types; its name and generic arguments come from the base parsing.
 */
using System;

namespace TALBERO.Saving
{
  public class PrimitiveTypeDescriptor : TypeDescriptor
  {
    public PrimitiveTypeDescriptor(Type t)
      : base (t)
    {}

    public override StorageType StorageType { get { return StorageType.Primitive; } }
  }
}
