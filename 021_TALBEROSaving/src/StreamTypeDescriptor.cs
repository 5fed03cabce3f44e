/*
 * Descriptor for stream types, stored with the Stream storage type.
 */
using System;

namespace TALBERO.Saving
{
  public class StreamTypeDescriptor : TypeDescriptor
  {
    public StreamTypeDescriptor(Type t) : base (t)
    {

    }

    public override StorageType StorageType { get { return StorageType.Stream; } }
  }
}
