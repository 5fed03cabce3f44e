/*
 * Error descriptor that pairs a type name with an exception. ex must be non-null, because its
 * ToString text becomes the error.
 */
using System;

namespace TALBERO.Saving
{
  public class TypeExceptionDescriptor : ErrorTypeDescriptor
  {
    public TypeExceptionDescriptor(String t, Exception ex) : base (null, ex.ToString())
    {
      name = t;
    }
                                  
    protected override String GetPrefix()
    {
      return "Exception";
    }
  }
}
