/*
 * Holds one shared, mutable list of types, which starts empty.
 */
using System;
using System.Collections.Generic;

namespace TALBERO.Saving
{
  public static class Types
  {
    public static readonly List<Type> Primitives = new List<Type>();
  }
}
