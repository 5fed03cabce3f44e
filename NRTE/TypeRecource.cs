using System;
using System.Globalization;
using System.Resources;

namespace NRTE
{
	/// <summary>
	/// Reads a type's resource value stored under the key "TypeName_Key".
	/// </summary>
	public static class TypeRecource
	{
		public static bool GetTypeValueResource(ResourceManager manager, CultureInfo culture, Type aType, string key, out string value)
		{
			value = null;
			if (manager == null || aType == null)
				return false;
			value = manager.GetString(aType.Name + "_" + key, culture ?? CultureInfo.CurrentUICulture);
			return !string.IsNullOrEmpty(value);
		}
	}
}
