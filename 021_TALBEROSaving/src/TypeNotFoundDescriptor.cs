/*
 * Error descriptor with no Type, holding only a name and a storage type. It has no error text, so
 * ToString shows no parenthesized part.
 */
using System;

namespace TALBERO.Saving
{
  public class TypeNotFoundDescriptor : ErrorTypeDescriptor
  {
    public TypeNotFoundDescriptor(String t, StorageType st) : base (null, null)
    {
      name = t;
      storageType = st;
    }
                       
    protected override String GetPrefix()
    {
      return "Type not found";
    }
  }
}
