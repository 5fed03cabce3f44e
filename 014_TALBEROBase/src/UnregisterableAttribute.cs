using System;

namespace TALBERO.Base
{
  /// <summary>
  /// Properties with this attribute are not registered on scripts
  /// </summary>
  public sealed class UnregisterableAttribute : Attribute
  {
    /// <summary>
    /// A marker attribute only; it carries no data.
    /// </summary>
    public UnregisterableAttribute()
    {
    }
  }
}
