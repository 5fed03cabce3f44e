using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace TALBERO.Base
{
  /// <summary>
  /// This attribute need to set name attribute from Resources
  /// </summary>
  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property)]
  public sealed class NameAttribute : DisplayNameAttribute
  {
    private Type theResource;
    private string theProperty;

    /// <summary>
    /// Need to set name attribute from Resources
    /// </summary>
    /// <param name="resource">Resource name</param>
    /// <param name="property">Property name</param>
    public NameAttribute(Type resource, string property)
    {
      theResource = resource;
      theProperty = property;
    }

    public override string DisplayName
    {
      get
      {
        // When the resource type has no static property with this name, the base display name is
        // returned, which is empty because no name is passed to the base constructor.
        if (theResource.GetProperty(theProperty, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.GetProperty) != null)
          return (string)theResource.InvokeMember(theProperty, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.GetProperty, null, null, null, CultureInfo.CurrentCulture);
        else
          return base.DisplayName;
      }
    }
  }
}
