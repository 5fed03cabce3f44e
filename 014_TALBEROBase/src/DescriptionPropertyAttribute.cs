/*
 * Supplies a description that, on each read, is taken from a static string property on the given
 * type, named by the constructor's description argument. If that type has no such property, the
 * base description is returned.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace TALBERO.Base
{
  [AttributeUsage(AttributeTargets.All)]
  public sealed class DescriptionPropertyAttribute : DescriptionAttribute
  {
    private Type theResource;
    private string theDescription;

    public DescriptionPropertyAttribute(Type resource, string description)
    {
      theResource = resource;
      theDescription = description;
    }

    public override string Description
    {
      get
      {
        // Nothing is cached, so every read repeats this reflection lookup.
        if (theResource.GetProperty(theDescription, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.GetProperty) != null)
          return (string)theResource.InvokeMember(theDescription, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.GetProperty, null, null, null, CultureInfo.CurrentCulture);
        else
          return base.Description;
      }
    }
  }
}
