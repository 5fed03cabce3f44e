/*
 * Base for descriptors that record a type that failed. Storage type defaults to Unknown, and
 * ToString gives the prefix, the name and, when set, the error in parentheses, e.g. "Type not
 * found: X".
 */
using System;

namespace TALBERO.Saving
{
  public abstract class ErrorTypeDescriptor : TypeDescriptor
  {
    protected StorageType storageType;
    protected String error;

    protected abstract String GetPrefix();

    public ErrorTypeDescriptor(Type t, String description) : base (t)
    {
      storageType = StorageType.Unknown;
      error = description;
    }

    public override StorageType StorageType { get { return storageType; } }

    public override String ToString()
    {
      String ex = String.Empty;

      if(!String.IsNullOrEmpty(error)) {
        ex = " (" + error + ")";
      }

      return GetPrefix() + ": " + name + ex;
    }
  }
}
