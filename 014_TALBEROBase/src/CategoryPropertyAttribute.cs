/*
 * Supplies a category name that, when localized, is read from a static string property on the
 * given type, named by the category text. If that type has no such property, the base category
 * lookup is used.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace TALBERO.Base
{
  [AttributeUsage(AttributeTargets.All)]
  public sealed class CategoryPropertyAttribute : CategoryAttribute
  {
    private Type theResource;

    public CategoryPropertyAttribute(Type resource, string category)
      : base(category)
    {
      theResource = resource;
    }

    protected override string GetLocalizedString(string value)
    {
      // The lookup accepts public and non-public properties, and the property's getter runs under
      // the current culture.
      if (theResource.GetProperty(value, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.GetProperty) != null)
        return (string)theResource.InvokeMember(value, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.GetProperty, null, null, null, CultureInfo.CurrentCulture);
      else
        return base.GetLocalizedString(value);
    }
  }
}
