/*
 * Error descriptor for a known Type that cannot be saved. It keeps the type's real storage type
 * and its parsed name.
 */
using System;

namespace TALBERO.Saving
{
  public class UnsupportedTypeDescriptor : ErrorTypeDescriptor
  {

    public UnsupportedTypeDescriptor(Type t, String description) : base (t, description)
    {
      storageType = Utilities.GetStorageType(t);
    }
                  
    protected override String GetPrefix()
    {
      return "Unsupported Type";
    }
  }
}
