using System;
using System.Collections.Generic;
using System.Reflection;

namespace NRTE
{
	/// <summary>
	/// Finds classes in the loaded assemblies and creates their instances.
	/// </summary>
	public static class ClassFinder
	{
		/// <summary>
		/// Creates an instance of the class through its parameterless constructor.
		/// </summary>
		public static object InstantiateClass(Type aClass)
		{
			return Activator.CreateInstance(aClass, true);
		}

		/// <summary>
		/// Finds the non-abstract descendants of the class in the loaded assemblies and returns their count.
		/// </summary>
		public static int FindAllDescendants(Type BaseClass, out List<Type> classes)
		{
			classes = new List<Type>();
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = a.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
					if (t != null && t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && t.IsSubclassOf(BaseClass))
						classes.Add(t);
			}
			return classes.Count;
		}
	}
}
